namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLinkReportFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public long Ref_LA_ID { get; set; }
        public long Ref_LAUM_ID { get; set; }
    }
}
