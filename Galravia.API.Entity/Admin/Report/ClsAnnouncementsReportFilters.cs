/*
 * Filters for an announcements report on top of ClsCommonReportFilters, each held as a string,
 * including the read date-time.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAnnouncementsReportFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string AnnouncementType { get; set; }
        public string ReadDateTime { get; set; }
        public string AnnouncementStatus { get; set; }
        public string ReportBasedOn { get; set; }
    }
}
