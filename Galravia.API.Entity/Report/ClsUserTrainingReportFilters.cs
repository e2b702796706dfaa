/*
 * Filters a user training report by domain, batch, training, category, level, language, trainer,
 * venue, status, date and range windows, mandatory flag, batch type and acceptance status.
 */
namespace Galravia.API.Entity.Report
{
    public class ClsUserTrainingReportFilters
    {
        public long DomainID { get; set; }
        public string BatchIds { get; set; }
        public string BatchName { get; set; }
        public string TrainingName { get; set; }
        public string TrainingCategory { get; set; }
        public string BatchLevel { get; set; }
        public string Language { get; set; }
        public string TrainerName { get; set; }
        public string TrainerCode { get; set; }
        public string VenueDetails { get; set; }
        public string TrainingStatus { get; set; }
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        /// <summary>
        /// The three range fields are strings, and the code that builds and reads them decides how
        /// a range is written.
        /// </summary>
        public string UserAcceptanceRange { get; set; }
        public string EnrolRange { get; set; }
        public string NominationRange { get; set; }
        public string TrainingMandatory { get; set; }
        public string TrainingBatchType { get; set; }
        public string TrainingAcceptanceStatus { get; set; }
        public string TrainingRequestedDateTime { get; set; }
    }
}
