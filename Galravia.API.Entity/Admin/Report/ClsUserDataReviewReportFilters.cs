namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserDataReviewReportFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterID { get; set; }
        public string AudienceIDs { get; set; }
    }
}
