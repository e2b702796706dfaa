namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserBadgeReportFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string AudienceIDs { get; set; }
        public string BadgeIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string BadgeTypeIDs { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public int BadgeFrom { get; set; }
        public int BadgeTo { get; set; }
        public string BadgeDateRange { get; set; }
        public string ReportType { get; set; }
    }
}
