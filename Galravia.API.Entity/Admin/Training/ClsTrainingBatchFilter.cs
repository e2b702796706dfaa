/*
 * Filter criteria for listing training batches in a domain. Most criteria are strings, including
 * ID lists, dates and ranges, so their format is set by whoever fills them; only DomainID and the
 * two session bounds are numeric.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchFilter
    {
        public long DomainID { get; set; }
        public string TrainingIDs { get; set; }
        public string TrainingType { get; set; }
        public string BatchName { get; set; }
        public string BatchIds { get; set; }
        public string CategoryIDs { get; set; }
        public string Level { get; set; }
        public string LanguageIDs { get; set; }
        public string TrainerName { get; set; }
        public string VenueIDs { get; set; }
        public string TrainingStatus { get; set; }
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        public string UserAcceptanceRange { get; set; }
        public string EnrolRange { get; set; }
        public string NominationRange { get; set; }
        /// <summary>
        /// TrainingSessionFrom and TrainingSessionTo are ints that default to 0, so an unset bound
        /// cannot be told apart from an explicit 0.
        /// </summary>
        public int TrainingSessionFrom { get; set; }
        public int TrainingSessionTo { get; set; }
        public string IsMandatory { get; set; }
        public string TrainingBatchtype { get; set; }
        public string TrainingAcceptanceStatus { get; set; }
        public string TrainingRequestedDateTime { get; set; }
        public string BatchType { get; set; }
    }
}
