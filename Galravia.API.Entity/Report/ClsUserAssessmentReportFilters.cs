/*
 * Filters a user assessment report by domain, topics, assessments, score display, certificate,
 * mandatory flag, several dates and status, and also names the report type and report name.
 */
namespace Galravia.API.Entity.Report
{
    public class ClsUserAssessmentReportFilters
    {
        public long DomainID { get; set; }
        public string TopicIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string ScoreDisplayType { get; set; }
        public string CertificateAvailable { get; set; }
        public string AssessmentMandatory { get; set; }
        /// <summary>
        /// Every date filter here is a string, so the code that builds and reads them must agree on
        /// ranges and formats.
        /// </summary>
        public string AssignedDate { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string AccessDate { get; set; }
        public string UserAssessmentStatus { get; set; }
        public string ReportType { get; set; }
        public string ReportName { get; set; }
    }
}
