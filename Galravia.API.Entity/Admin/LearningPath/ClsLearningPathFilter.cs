/*
 * Carries a domain ID with learning path name and topic search text.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathFilter
    {
        public long DomainID { get; set; }
        public string LPName { get; set; }
        public string LPTopic { get; set; }
    }
}
