/*
 * Splash report filters: audience, user field code and value, splash name, type, upload type and
 * status, and frequency type, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsSplashFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string SplashName { get; set; }
        public string SplashType { get; set; }
        public string SplashUploadType { get; set; }
        public string SplashStatus { get; set; }
        public string FrequencyType { get; set; }
    }
}
