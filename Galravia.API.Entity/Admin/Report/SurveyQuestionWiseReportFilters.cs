/*
 * Shared report filters plus survey criteria: audience, language, form type and code, status, four
 * date ranges and assigned-by, all strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class SurveyQuestionWiseReportFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string Ref_Language_ID { get; set; }
        public string FormType { get; set; }
        public string FormCode { get; set; }
        public string StatusCode { get; set; }
        public string DueDateRange { get; set; }
        public string ExpiryDateRange { get; set; }
        public string LastAttemptDateRange { get; set; }
        public string AssignedDateRange { get; set; }
        /// <summary>
        /// status_Code sits beside StatusCode with no link between them here; each is set and read
        /// on its own.
        /// </summary>
        public string status_Code { get; set; }
        public string AssignedBy { get; set; }
    }
}
