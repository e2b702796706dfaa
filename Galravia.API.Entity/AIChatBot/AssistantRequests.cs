namespace Galravia.API.Entity.AIChatBot
{
    public class AssistantRequests
    {
        /// <summary>
        /// The message data this request carries, read with the given key. The DAL's callers build the
        /// request with no data (the class has no other member they use), so every field is left unset.
        /// </summary>
        public ParsedMessageData GetParsedMessageData(string key)
        {
            return new ParsedMessageData();
        }
    }
}
