/*
 * LI sales report filters: user field, audience, and IDs for topics, categories, trainings,
 * courses, assessments, learning paths, batches, packages and LI groups. They also hold order
 * number, order date, order status, price range and coupon code.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLISalesReportFilters : ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string CourseIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string TrainingBatchIDs { get; set; }
        public string PackageIDs { get; set; }
        public string LIGroupIDs { get; set; }
        public string OrderNumber { get; set; }
        public string OrderDate { get; set; }
        public string OrderStatus { get; set; }
        /// <summary>
        /// PriceRange is a single string, so both ends of the range travel in one value whose
        /// format this class does not define.
        /// </summary>
        public string PriceRange { get; set; }
        public string CouponCode { get; set; }
    }
}
