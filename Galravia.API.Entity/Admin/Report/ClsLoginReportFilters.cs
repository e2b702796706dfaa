namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLoginReportFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string LastActionDate { get; set; }
        public string FirstLoginDate { get; set; }
        public string LastLoginDate { get; set; }
        public int LoginHitsFrom { get; set; }
        public int LoginHitsTo { get; set; }
        public int DurationFrom { get; set; }
        public int DurationTo { get; set; }
        public int DaysFrom { get; set; }
        public int DaysTo { get; set; }
        public string LoginStatus { get; set; }
        public string Browser { get; set; }
        public string ReportType { get; set; }
    }
}
