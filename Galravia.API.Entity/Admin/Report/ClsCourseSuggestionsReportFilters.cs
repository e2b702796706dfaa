/*
 * Course-suggestion report filters that do not inherit ClsCommonReportFilters. DomainID and the
 * search, master-data and report fields are declared here directly, so an instance cannot be
 * passed where the shared base type is expected.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsCourseSuggestionsReportFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string Suggestion { get; set; }
        public string SuggestionDateTime { get; set; }
        public string ReportName { get; set; }
        public string ReportBasedOn { get; set; }
        public string ReportType { get; set; }
    }
}
