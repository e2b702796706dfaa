/*
 * Packs learning path IDs into one string, with an action, a long AssignmentCount and a Response
 * string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsManageLearningPath
    {
        public long Ref_Domain_ID { get; set; }
        public string LearningPathIDs { get; set; }
        public string Action { get; set; }
        public long AssignmentCount { get; set; }
        public string Response { get; set; }
    }
}
