/*
 * Fields for a detailed user import report: date range, domain ID and name, status, report type,
 * current checkpoint, analysis table, stack trace and create date.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserImportDetailedReport
    {
        public string DateRange { get; set; }
        public long DomainID { get; set; }
        public string Status { get; set; }
        public string ReportType { get; set; }
        public string DomainName { get; set; }
        public string CurrentCheckpoint { get; set; }
        public string AnalysisTable { get; set; }
        public string StackTrace { get; set; }
        public string CreateDate { get; set; }
    }
}
