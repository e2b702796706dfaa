/*
 * Communication-log report filters: user field code and value, audience IDs and a send date-time,
 * added to the shared report filters.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsCommunicationLogReport : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string SendDateTime { get; set; }
    }
}
