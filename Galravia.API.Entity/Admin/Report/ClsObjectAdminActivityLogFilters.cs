namespace Galravia.API.Entity.Admin.Report
{
    public class ClsObjectAdminActivityLogFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceIDs { get; set; }
        public string CourseIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string LogDateRange { get; set; }
        public string AssignedBy { get; set; }
    }
}
