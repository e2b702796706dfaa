/*
 * User data review filters: MasterID held as a string, plus audience IDs.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserDataReviewReportFilters : ClsCommonReportFilters
    {
        public string MasterID { get; set; }
        public string AudienceIDs { get; set; }
    }
}
