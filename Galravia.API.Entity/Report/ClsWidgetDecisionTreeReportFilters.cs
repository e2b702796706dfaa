/*
 * Filters a decision tree widget report by master data IDs and by one filter key with its values.
 */
namespace Galravia.API.Entity.Report
{
    public class ClsWidgetDecisionTreeReportFilters
    {
        public long DomainID { get; set; }
        public string MasterDataIDs { get; set; }
        public string FilterKey { get; set; }
        public string FilterKeyValues { get; set; }
    }
}
