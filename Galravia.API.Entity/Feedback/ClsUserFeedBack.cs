/*
 * Carries one feedback submission: domain, feedback and target IDs, module, rating, answer and
 * comment text.
 */
namespace Galravia.API.Entity.Feedback
{
    public class ClsUserFeedBack
    {
        public long domainID { get; set; }
        public string feedbackType { get; set; }
        public long feedBackID { get; set; }
        public long feedbackForID { get; set; }
        public long moduleID { get; set; }
        public string moduleType { get; set; }
        /// <summary>
        /// The rating comes in as a string rather than a number, so any parsing happens where it is
        /// read.
        /// </summary>
        public string ratingValue { get; set; }
        public string answerText { get; set; }
        public string feedbackComment { get; set; }
        public string feedbackOnUserCode { get; set; }
    }
}
