/*
 * One linked report: its name, API URL, on-click column, request column and an int sequence.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsReportLinkReports
    {
        public string ReportName { get; set; }
        public string ReportApiUrl { get; set; }
        public string OnClickColumn { get; set; }
        public string RequestColumn { get; set; }
        public int Sequence { get; set; }
    }
}
