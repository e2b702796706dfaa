/*
 * Info report filters adding topic IDs and info IDs to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsInfoReportFilters : ClsCommonReportFilters
    {
        public string TopicIDs { get; set; }
        public string InfoIDs { get; set; }
    }
}
