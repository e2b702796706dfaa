namespace Galravia.API.Entity.Admin.Report
{
    public class ClsFileUploadLogFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string ModuleType { get; set; }
        public string UploadDate { get; set; }
    }
}
