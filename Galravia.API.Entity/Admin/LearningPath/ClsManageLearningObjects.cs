/*
 * Packs learning object IDs into one string, with an action, an object type and a Response string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsManageLearningObjects
    {
        public long DomainID { get; set; }
        public string ObjectIDs { get; set; }
        public string Action { get; set; }
        public string ObjectType { get; set; }
        public string Response { get; set; }
    }
}
