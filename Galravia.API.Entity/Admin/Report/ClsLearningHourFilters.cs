/*
 * Learning-hour filters: learning hours, month and week, each held as a string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLearningHourFilters : ClsCommonReportFilters
    {
        public string LearningHours { get; set; }
        public string Month { get; set; }
        public string Week { get; set; }
    }
}
