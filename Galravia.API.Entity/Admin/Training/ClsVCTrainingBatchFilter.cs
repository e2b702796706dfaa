/*
 * Filter criteria for listing training batches: a numeric domain plus text filters. Fields named
 * with plural IDs are single strings, so several values travel in one string whose format this
 * class does not fix. The dates are strings too.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsVCTrainingBatchFilter
    {
        public long DomainID { get; set; }
        public string TrainingIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string BatchName { get; set; }
        public string BatchIds { get; set; }
        public string Level { get; set; }
        public string LanguageIDs { get; set; }
        public string TrainerName { get; set; }
        public string TrainerCode { get; set; }
        public string VenueIDs { get; set; }
        public string ProviderIDs { get; set; }
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        public string TrainingClosureDate { get; set; }
    }
}
