/*
 * Records one past attempt: attempt id and number, score as text, a lock flag, status, review
 * status, attempt time and total duration as text.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentAttemptHistory
    {
        public long attemptId { get; set; }
        public string score { get; set; }
        public bool Lock { get; set; }
        public int attempt { get; set; }
        public string status { get; set; }
        public string attemptDatetime { get; set; }
        public string ReviewStatus { get; set; }
        public string TotalDuration { get; set; }
    }
}
