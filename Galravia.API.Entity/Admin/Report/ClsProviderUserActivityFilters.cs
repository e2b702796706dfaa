namespace Galravia.API.Entity.Admin.Report
{
    public class ClsProviderUserActivityFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string UserEmailOrCode { get; set; }
        public string ModuleName { get; set; }
        public string SyncStatus { get; set; }
        public string SyncDate { get; set; }
    }
}
