namespace Galravia.API.Entity.Admin.Report
{
    public class ClsConsentFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string ReportType { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string ConsentIDs { get; set; }
        public string ConsentVersionIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string UserActionDate { get; set; }
        public string RequireToUseSite { get; set; }
        public string ReportName { get; set; }
    }
}
