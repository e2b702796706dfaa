/*
 * Training request filters: training IDs and a requested date range string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTrainingRequestFilters : ClsCommonReportFilters
    {
        public string TrainingIDs { get; set; }
        public string TrainingRequestedDateRange { get; set; }
    }
}
