/*
 * Shared report filters plus inquiry criteria: language code, form name, status, requested date
 * range, inquiry number and audience IDs, all strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class InquiryDetailedReportFilters : ClsCommonReportFilters
    {
        public string LanguageCode { get; set; }
        public string FormName { get; set; }
        public string InquiryStatus { get; set; }
        public string RequestedDateRange { get; set; }
        public string InquiryNumber { get; set; }
        public string AudienceIDs { get; set; }
    }
}
