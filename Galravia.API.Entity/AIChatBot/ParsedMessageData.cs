/*
 * Holds the fields read from one chat message. AssistantRequests.GetParsedMessageData returns a
 * fresh instance, so every field it returns is null, 0 or false.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class ParsedMessageData
    {
        public string Message { get; set; }
        public string SessionID { get; set; }
        public long AssistantKeyConfigId { get; set; }
        public long UserId { get; set; }
        public long DomainId { get; set; }
        public bool hasAudioOutputs { get; set; }
        public string AssistantId { get; set; }
    }
}
