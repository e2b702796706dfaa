namespace Galravia.API.Entity.Admin.Report
{
    public class ClsInfoReportFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string TopicIDs { get; set; }
        public string InfoIDs { get; set; }
    }
}
