/*
 * Audit-log report filters: audience, object, action, action type, log type, log date range and
 * server name, all strings, added to the shared report filter fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAuditLogReportFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public string Action { get; set; }
        public string ActionType { get; set; }
        public string LogType { get; set; }
        public string LogDateRange { get; set; }
        public string ServerName { get; set; }
    }
}
