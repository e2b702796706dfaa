namespace Galravia.API.Entity.AIChatBot
{
    public class ParsedMessageData
    {
        public string Message { get; set; }
        public string SessionID { get; set; }
        public string AssistantKeyConfigId { get; set; }
        public string UserId { get; set; }
        public string DomainId { get; set; }
        public string hasAudioOutputs { get; set; }
        public string AssistantId { get; set; }
    }
}
