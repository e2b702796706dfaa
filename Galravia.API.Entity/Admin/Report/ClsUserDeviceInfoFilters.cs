/*
 * User device info filters: audience, object type, course and assessment IDs, OS version, browser
 * and a log date range, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserDeviceInfoFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string ObjectType { get; set; }
        public string CourseIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string OSVersion { get; set; }
        public string Browser { get; set; }
        public string LogDateRange { get; set; }
    }
}
