/*
 * Shared report filters plus a subject text and a ticket date range string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserSupportTicketsFilters : ClsCommonReportFilters
    {
        public string Subject { get; set; }
        public string TicketDateRange { get; set; }
    }
}
