/*
 * Shared report filters plus one AudienceIDs string, held as text.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserRecommendedFilter : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
    }
}
