namespace Galravia.API.Entity.Admin.Report
{
    public class ClsContentImportLogFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string ProviderID { get; set; }
        public string ImportDate { get; set; }
    }
}
