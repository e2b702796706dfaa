/*
 * Domain KPI filters: a DomainIDs string next to the inherited single DomainID, plus a from-to
 * date string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsDomainKPIsFilters : ClsCommonReportFilters
    {
        public string DomainIDs { get; set; }
        public string FromToDate { get; set; }
    }
}
