/*
 * Content-import log filters: a provider ID and an import date, both strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsContentImportLogFilters : ClsCommonReportFilters
    {
        public string ProviderID { get; set; }
        public string ImportDate { get; set; }
    }
}
