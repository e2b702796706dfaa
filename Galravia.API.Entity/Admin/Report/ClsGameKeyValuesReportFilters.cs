/*
 * Game key-values report filters; they add just a reference course IDs string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsGameKeyValuesReportFilters : ClsCommonReportFilters
    {
        public string RefCourseIDs { get; set; }
    }
}
