/*
 * Link report filters keyed by two long IDs, each 0 until set.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLinkReportFilters : ClsCommonReportFilters
    {
        public long Ref_LA_ID { get; set; }
        public long Ref_LAUM_ID { get; set; }
    }
}
