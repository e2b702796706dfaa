/*
 * Extends the shared report filters with audience, course, log date range and assigned-by
 * criteria, each kept as a string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserScormLogFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string CourseIDs { get; set; }
        public string LogDateRange { get; set; }
        public string AssignedBy { get; set; }
    }
}
