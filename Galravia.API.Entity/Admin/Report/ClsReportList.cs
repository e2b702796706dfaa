/*
 * One report entry for a module: report name, type, view, graph and grouping basis, aggregate
 * columns and hidden columns, all held as strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsReportList
    {
        public string ModuleCode { get; set; }
        public string ReportName { get; set; }
        public string ReportType { get; set; }
        public string ReportView { get; set; }
        public string GraphBasedOn { get; set; }
        public string GroupingBasedOn { get; set; }
        public string AggregateColumns { get; set; }
        public string HideColumns { get; set; }
    }
}
