/*
 * Object feedback report filters: feedback type, course, learning path and batch IDs, venue
 * details and trainer code, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsObjectFeedbackReportFilters : ClsCommonReportFilters
    {
        public string FeedbackType { get; set; }
        public string RefCourseIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string BatchIds { get; set; }
        public string VenueDetails { get; set; }
        public string TrainerCode { get; set; }
    }
}
