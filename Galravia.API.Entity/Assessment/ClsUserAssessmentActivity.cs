/*
 * Stores one activity JSON string against a domain, assignment and assessment id.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsUserAssessmentActivity
    {
        public long domainId { get; set; }
        public long assignmentId { get; set; }
        public long assessmentId { get; set; }
        public string activityjson { get; set; }
    }
}
