/*
 * Survey detail summary filters: audience, user field code, report basis, form type name, form
 * code and form version code.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsSurveyDetailSummeryFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string ReportBasedOn { get; set; }
        public string FormTypeName { get; set; }
        public string FormCode { get; set; }
        public string FormVersionCode { get; set; }
    }
}
