/*
 * Organisation-level authoring report filters: audience, user field code, report basis and
 * reference course type, on top of the shared report filters.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAuthoringOrganizationalFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string ReportBasedOn { get; set; }
        public string RefCourseTypeId { get; set; }
    }
}
