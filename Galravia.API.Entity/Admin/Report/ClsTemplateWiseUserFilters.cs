/*
 * Template-wise user filters: audience, user field code, report basis, send date-time, mode, and
 * event and template identifiers, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTemplateWiseUserFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string ReportBasedOn { get; set; }
        public string SendDateTime { get; set; }
        public string Mode { get; set; }
        public string EventIdentifier { get; set; }
        public string TempateIdentifier { get; set; }
    }
}
