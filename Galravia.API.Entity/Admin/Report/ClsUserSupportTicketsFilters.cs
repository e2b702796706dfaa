namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserSupportTicketsFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string Subject { get; set; }
        public string TicketDateRange { get; set; }
    }
}
