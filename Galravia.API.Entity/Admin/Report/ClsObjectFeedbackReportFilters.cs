namespace Galravia.API.Entity.Admin.Report
{
    public class ClsObjectFeedbackReportFilters : ClsCommonReportFilters
    {
        public string executeProcess { get; set; }
        public string ReportFilters { get; set; }
        public long DomainID { get; set; }
        public string FeedbackType { get; set; }
        public string RefCourseIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string BatchIds { get; set; }
        public string VenueDetails { get; set; }
        public string TrainerCode { get; set; }
        public string ReportType { get; set; }
    }
}
