/*
 * Holds one saved report filter: domain and filter IDs, the module, report and filter names, the
 * filters as one string, a default flag and a request type.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserReportFilters
    {
        public long DomainID { get; set; }
        public long ReportFilterID { get; set; }
        public string ModuleName { get; set; }
        public string ReportName { get; set; }
        public string FilterName { get; set; }
        public string ReportFilters { get; set; }
        public bool IsDefault { get; set; }
        public string RequestType { get; set; }
    }
}
