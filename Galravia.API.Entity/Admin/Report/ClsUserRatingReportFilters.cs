/*
 * User rating report filters: rating IDs, object type, course and learning path IDs, document
 * name, rating date range and int rating bounds.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserRatingReportFilters : ClsCommonReportFilters
    {
        public string RatingIDs { get; set; }
        public string ObjectType { get; set; }
        public string RefCourseIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string DocumentName { get; set; }
        public string RatingDateRange { get; set; }
        /// <summary>
        /// RatingFrom and RatingTo default to 0 when not set.
        /// </summary>
        public int RatingFrom { get; set; }
        public int RatingTo { get; set; }
    }
}
