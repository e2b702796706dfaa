/*
 * Shared report filters plus one AudienceIDs string for the user dump.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class UserDumpDataFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
    }
}
