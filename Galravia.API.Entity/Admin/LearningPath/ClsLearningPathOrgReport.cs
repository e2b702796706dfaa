/*
 * One organisation-level report row for a learning path; apart from Ref_LP_ID every value,
 * including user counts and averages, is a string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathOrgReport
    {
        public long Ref_LP_ID { get; set; }
        public string LearningPathName { get; set; }
        public string LPType { get; set; }
        public string NoOfSteps { get; set; }
        public string Level { get; set; }
        public string ExpiryDate { get; set; }
        /// <summary>
        /// Counts arrive as text, so they must be parsed before any sum; nothing here keeps the
        /// status counts adding up to AssignedUser.
        /// </summary>
        public string AssignedUser { get; set; }
        public string NotStartedUser { get; set; }
        public string InProgressUser { get; set; }
        public string CompletedUser { get; set; }
        public string AverageFeedback { get; set; }
        public string FeedbackSubmittedUser { get; set; }
        public string FeedbackNotSubmittedUser { get; set; }
        public string AverageRating { get; set; }
        public string RatingSubmittedUser { get; set; }
        public string RatingNotSubmittedUser { get; set; }
    }
}
