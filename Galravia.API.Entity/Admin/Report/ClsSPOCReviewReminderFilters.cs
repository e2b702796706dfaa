/*
 * SPOC review reminder filters over category, training, topic, document topic and language IDs,
 * object type, course and document IDs, user email, reviewer code and user status. They also hold
 * mail send and user update dates and a review-resolved value.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsSPOCReviewReminderFilters : ClsCommonReportFilters
    {
        public string CategoryIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string TopicIDs { get; set; }
        public string DocumentTopicIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string ObjectType { get; set; }
        public string RefCourseIDs { get; set; }
        public string DocumentIDs { get; set; }
        public string UserEmailID { get; set; }
        public string ReviewerCode { get; set; }
        public string UserStatus { get; set; }
        public string MailSendDate { get; set; }
        public string UserUpdateDate { get; set; }
        /// <summary>
        /// IsReviewResolved is a string, not a bool.
        /// </summary>
        public string IsReviewResolved { get; set; }
    }
}
