/*
 * Decision-tree report filters adding topic, training and category IDs, a decision tree name and
 * an access date to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsDecisionTreeReportFilters : ClsCommonReportFilters
    {
        public string TopicIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string DecisionTreeName { get; set; }
        public string AccessDate { get; set; }
    }
}
