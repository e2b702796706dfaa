/*
 * Per-question reviewer score for one attempt, keyed by domain, question, user id and attempt; the
 * score is decimal.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsSaveAssessmentReviewData
    {
        public long Ref_Domain_ID { get; set; }
        public long QuestionID { get; set; }
        public long Ref_User_ID { get; set; }
        public decimal score { get; set; }
        public long AttemptID { get; set; }
    }
}
