/*
 * Coupon report filters: user field, audience, start and end date-times, expiry days, audience
 * count, one-time and active flags, and object type.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsCouponReportFilter : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        /// <summary>
        /// ExpireInDays and AudienceCount are strings, so this class does no number parsing or
        /// range check on them.
        /// </summary>
        public string ExpireInDays { get; set; }
        public string AudienceCount { get; set; }
        public string OneTime { get; set; }
        public string ActiveFlag { get; set; }
        public string ObjectType { get; set; }
    }
}
