namespace Galravia.API.Entity.Admin.Report
{
    public class SurveyQuestionWiseReportFilters : ClsCommonReportFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string ReportType { get; set; }
        public string Ref_Language_ID { get; set; }
        public string FormType { get; set; }
        public string FormCode { get; set; }
        public string StatusCode { get; set; }
        public string DueDateRange { get; set; }
        public string ExpiryDateRange { get; set; }
        public string LastAttemptDateRange { get; set; }
        public string AssignedDateRange { get; set; }
        public string status_Code { get; set; }
        public string ReportName { get; set; }
        public string procName { get; set; }
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public string AssignedBy { get; set; }
    }
}
