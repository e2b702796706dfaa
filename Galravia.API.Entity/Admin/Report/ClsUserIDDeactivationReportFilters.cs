/*
 * User ID deactivation report filters, declared standalone. They repeat DomainID and the search,
 * master-data, audience and report fields instead of inheriting them, and add an attrition or LWD
 * date and an attrition reason.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserIDDeactivationReportFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string DateOfAttritionORLWD { get; set; }
        public string ReasonAttrition { get; set; }
        public string ReportName { get; set; }
        public string ReportBasedOn { get; set; }
        public string ReportType { get; set; }
    }
}
