/*
 * User attribute report filters adding only audience IDs.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserAttributeFilter : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
    }
}
