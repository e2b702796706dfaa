/*
 * Carries one chat message with the ids of the user and domain it belongs to.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class AssistantRequest
    {
        public string message { get; set; }
        public long Ref_User_Id { get; set; }
        public long Ref_Domain_Id { get; set; }
    }
}
