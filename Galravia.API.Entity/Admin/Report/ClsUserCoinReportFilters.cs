namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserCoinReportFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public int CoinFrom { get; set; }
        public int CoinTo { get; set; }
        public string UserReportType { get; set; }
        public string CoinIDs { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public string CoinDateRange { get; set; }
    }
}
