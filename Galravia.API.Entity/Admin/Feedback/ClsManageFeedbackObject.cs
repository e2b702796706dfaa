/*
 * Carries a domain, an object ID string, an action, an object type and a response text.
 */
namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsManageFeedbackObject
    {
        public long DomainID { get; set; }
        public string ObjectIDs { get; set; }
        public string Action { get; set; }
        public string ObjectType { get; set; }
        public string Response { get; set; }
    }
}
