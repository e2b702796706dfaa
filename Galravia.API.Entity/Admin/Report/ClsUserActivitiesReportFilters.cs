/*
 * User activity report filters: audience, user field code and value, form and page IDs, an
 * activity date-time, page session start, and session start and end date-times. An activity value
 * is added too, all on the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserActivitiesReportFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string FormIDs { get; set; }
        public string PageIDs { get; set; }
        public string ActivityDateTime { get; set; }
        public string PageSessionsStartDateTime { get; set; }
        public string SessionStartDateTime { get; set; }
        public string SessionEndDateTime { get; set; }
        public string Activity { get; set; }
    }
}
