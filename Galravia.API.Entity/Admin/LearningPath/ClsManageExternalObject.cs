/*
 * Packs external object IDs into one string, with an action and a Response string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsManageExternalObject
    {
        public long DomainID { get; set; }
        public string ExternalObjectIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
