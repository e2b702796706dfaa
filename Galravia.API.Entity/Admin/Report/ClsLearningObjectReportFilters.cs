/*
 * Learning-object report filters; the only added criterion is a completion date.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLearningObjectReportFilters : ClsCommonReportFilters
    {
        public string CompletionDate { get; set; }
    }
}
