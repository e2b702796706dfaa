namespace Galravia.API.Entity.Admin.Report
{
    public class ClsCouponReportFilter : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string ExpireInDays { get; set; }
        public string AudienceCount { get; set; }
        public string OneTime { get; set; }
        public string ActiveFlag { get; set; }
        public string ObjectType { get; set; }
    }
}
