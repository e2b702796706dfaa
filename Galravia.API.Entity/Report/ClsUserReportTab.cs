/*
 * One report tab, given by its ID, display name and report type.
 */
namespace Galravia.API.Entity.Report
{
    public class ClsUserReportTab
    {
        public string TabID { get; set; }
        public string TabName { get; set; }
        public string ReportType { get; set; }
    }
}
