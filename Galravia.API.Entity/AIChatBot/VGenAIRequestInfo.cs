/*
 * Carries an object's string id and name, its keywords, and the requesting user and domain ids.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class VGenAIRequestInfo
    {
        public string ObjectID { get; set; }
        public long Ref_User_Id { get; set; }
        public string ObjectName { get; set; }
        public string Keywords { get; set; }
        public long DomainID { get; set; }
    }
}
