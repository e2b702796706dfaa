/*
 * Reports one attempt's outcome for a domain, assignment and assessment: attempt log id, then
 * status, score, out-of mark, duration, category cut-off, type and submit status as strings, plus
 * the given answers and match-the-column picks.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsUserAssessmentStatus
    {
        public long domainId { get; set; }
        public long assignmentId { get; set; }
        public long assessmentId { get; set; }
        public long attemptLogId { get; set; }
        public string status { get; set; }
        public string score { get; set; }
        public string outOfMark { get; set; }
        public string totalDuration { get; set; }
        public string categoryCutOff { get; set; }
        public string assessmenttype { get; set; }
        public string submitStatus { get; set; }
        public List<Answer> answers { get; set; }
        public List<MatchTheColumn> matchTheColumn { get; set; }
    }
}
