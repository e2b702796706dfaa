/*
 * Filters for an assignment report, adding to ClsCommonReportFilters, with the same string-only
 * layout as ClsAssessmentFilters but keyed on assignments.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAssignmentFilters : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string AssignmentIDs { get; set; }
        public string ScoreDisplayType { get; set; }
        /// <summary>
        /// From/To pairs are two strings each, with no check here that the lower bound is below the
        /// upper.
        /// </summary>
        public string MinimumPassingFrom { get; set; }
        public string MinimumPassingTo { get; set; }
        /// <summary>
        /// LearningInterventionGroupIDs holds several group IDs in one string.
        /// </summary>
        public string LearningInterventionGroupIDs { get; set; }
        public string AssignmentLevel { get; set; }
        public string Catalogue { get; set; }
        public string CertificateAvailable { get; set; }
        public string AssignmentMandatory { get; set; }
        public string AssignmentStatus { get; set; }
        /// <summary>
        /// Date filters are single strings, not ranges.
        /// </summary>
        public string AssignedDate { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string AccessDate { get; set; }
        public string OverdueCountFrom { get; set; }
        public string OverdueCountTo { get; set; }
        public string TimeSpentFrom { get; set; }
        public string TimeSpentTo { get; set; }
        public string ScoreFrom { get; set; }
        public string ScoreTo { get; set; }
        public string AttemptsFrom { get; set; }
        public string AttemptsTo { get; set; }
        public string NumberofAttemptsFrom { get; set; }
        public string NumberofAttemptsTo { get; set; }
        public string UserAssignmentStatus { get; set; }
        public string AssignedBy { get; set; }
    }
}
