/*
 * Provider user activity filters: user email or code, module name, sync status and sync date, all
 * strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsProviderUserActivityFilters : ClsCommonReportFilters
    {
        public string UserEmailOrCode { get; set; }
        public string ModuleName { get; set; }
        public string SyncStatus { get; set; }
        public string SyncDate { get; set; }
    }
}
