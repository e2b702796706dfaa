/*
 * Request carrying learning path steps for one path in a domain, the target user IDs as one
 * string, and a deep-link flag.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsAssessmentDriven
    {
        public List<ClsLearningPathSteps> steps { get; set; }
        public long DomainID { get; set; }
        public long learningPathID { get; set; }
        public string userIDs { get; set; }
        public bool isDeepLink { get; set; }
    }
}
