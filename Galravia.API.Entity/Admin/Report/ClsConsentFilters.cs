/*
 * Consent report filters: audience, user field code and value, consent and consent version IDs,
 * language IDs, user action date and a RequireToUseSite value. All of them are strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsConsentFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string ConsentIDs { get; set; }
        public string ConsentVersionIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string UserActionDate { get; set; }
        public string RequireToUseSite { get; set; }
    }
}
