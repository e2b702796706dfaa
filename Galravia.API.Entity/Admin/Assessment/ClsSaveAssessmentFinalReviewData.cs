/*
 * Final review result for one attempt: score and out-of score as decimals, keyed by domain, user
 * code, assessment and attempt, plus the reviewer.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsSaveAssessmentFinalReviewData
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public decimal score { get; set; }
        public decimal OutOfscore { get; set; }
        public long Ref_Assessment_ID { get; set; }
        public string ReviewBy { get; set; }
        public long AttemptID { get; set; }
    }
}
