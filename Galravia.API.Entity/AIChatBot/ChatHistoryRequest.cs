/*
 * Groups the user, domain and assistant config ids of one chat history, and each id defaults to 0.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class ChatHistoryRequest
    {
        public long RefUserId { get; set; }
        public long RefDomainId { get; set; }
        public long RefAssistantKeyConfigId { get; set; }
    }
}
