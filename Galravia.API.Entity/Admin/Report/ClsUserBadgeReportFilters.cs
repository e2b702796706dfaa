/*
 * User badge report filters: user field code, audience, badge, category and badge type IDs, object
 * type and IDs, a badge date range, and int bounds on badges.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserBadgeReportFilters : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string AudienceIDs { get; set; }
        public string BadgeIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string BadgeTypeIDs { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        /// <summary>
        /// BadgeFrom and BadgeTo default to 0 when unset.
        /// </summary>
        public int BadgeFrom { get; set; }
        public int BadgeTo { get; set; }
        public string BadgeDateRange { get; set; }
    }
}
