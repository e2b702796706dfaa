namespace Galravia.API.Entity.Admin.Report
{
    public class InquiryDetailedReportFilters : ClsCommonReportFilters
    {
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string ReportType { get; set; }
        public string LanguageCode { get; set; }
        public string FormName { get; set; }
        public string InquiryStatus { get; set; }
        public string RequestedDateRange { get; set; }
        public string InquiryNumber { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
    }
}
