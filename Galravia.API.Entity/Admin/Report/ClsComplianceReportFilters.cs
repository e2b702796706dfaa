/*
 * Compliance report filters; the only member added to the shared fields is an audit type.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsComplianceReportFilters : ClsCommonReportFilters
    {
        public string AuditType { get; set; }
    }
}
