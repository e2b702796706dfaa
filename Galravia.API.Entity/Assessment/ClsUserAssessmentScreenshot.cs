/*
 * Records one capture, its type and URL, against a domain, assignment and assessment id.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsUserAssessmentScreenshot
    {
        public long domainId { get; set; }
        public long assignmentId { get; set; }
        public long assessmentId { get; set; }
        public string captureType { get; set; }
        public string captureUrl { get; set; }
    }
}
