namespace Galravia.API.Entity.Admin.Report
{
    public class ClsSplashFilters : ClsCommonReportFilters
    {
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string ReportType { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string SplashName { get; set; }
        public string SplashType { get; set; }
        public string SplashUploadType { get; set; }
        public string SplashStatus { get; set; }
        public string FrequencyType { get; set; }
    }
}
