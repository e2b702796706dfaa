/*
 * Filters for a classroom training report, adding to the members of ClsCommonReportFilters; every
 * filter here is a string, including IDs, dates and ranges.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClassroomTrainingBO : ClsCommonReportFilters
    {
        /// <summary>
        /// Fields ending in IDs or Ids each hold several IDs in one string.
        /// </summary>
        public string TrainingIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string BatchIds { get; set; }
        public string BatchName { get; set; }
        public string CategoryIDs { get; set; }
        public string TopicIDs { get; set; }
        public string Level { get; set; }
        public string TrainerName { get; set; }
        public string TrainerCode { get; set; }
        public string VenueIDs { get; set; }
        public string TrainingStatus { get; set; }
        public string TrainingType { get; set; }
        /// <summary>
        /// Start and end dates and the Range fields are strings, so they need parsing before use as
        /// dates or numbers.
        /// </summary>
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        public string UserAcceptanceRange { get; set; }
        public string EnrolRange { get; set; }
        public string NominationRange { get; set; }
        public string IsMandetory { get; set; }
        public string TrainingBatchType { get; set; }
        public string TrainingAcceptanceStatus { get; set; }
        public string ModeOfAttendance { get; set; }
        public string ReportBasedOn { get; set; }
        public string AssignedBy { get; set; }
    }
}
