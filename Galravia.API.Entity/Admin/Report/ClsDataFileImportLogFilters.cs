namespace Galravia.API.Entity.Admin.Report
{
    public class ClsDataFileImportLogFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string FileName { get; set; }
        public string ImportDate { get; set; }
        public string ImportStatus { get; set; }
    }
}
