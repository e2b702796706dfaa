/*
 * Describes one training batch: venue, language, trainer, session count and schedule. Dates and
 * times are separate strings and IsEnrolled is text, so sorting on these fields compares
 * characters, not chronology or truth values.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsTrainingBatchCatalogue
    {
        public long TrainingBatchID { get; set; }
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string VenueName { get; set; }
        public string Language { get; set; }
        public string TrainerName { get; set; }
        public int NoOfSession { get; set; }
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public string EndDate { get; set; }
        public string EndTime { get; set; }
        public string IsEnrolled { get; set; }
        public string SelfNominationRange { get; set; }
    }
}
