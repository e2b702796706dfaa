/*
 * User coin report filters: int CoinFrom and CoinTo bounds, user report type, coin IDs, object
 * type and IDs, and a coin date range.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserCoinReportFilters : ClsCommonReportFilters
    {
        public int CoinFrom { get; set; }
        public int CoinTo { get; set; }
        public string UserReportType { get; set; }
        public string CoinIDs { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public string CoinDateRange { get; set; }
    }
}
