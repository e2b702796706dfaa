namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserRatingReportFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string RatingIDs { get; set; }
        public string ObjectType { get; set; }
        public string RefCourseIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string DocumentName { get; set; }
        public string RatingDateRange { get; set; }
        public int RatingFrom { get; set; }
        public int RatingTo { get; set; }
    }
}
