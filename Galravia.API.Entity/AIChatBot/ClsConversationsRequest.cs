/*
 * Holds one recorded conversation: its ids, its date and time as separate strings, an audio link,
 * a summary and its Transcript turns.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class ClsConversationsRequest
    {
        public long domain_id { get; set; }
        public string conversation_id { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string agent_id { get; set; }
        public string session_id { get; set; }
        public long user_id { get; set; }
        public string conversation_audio_url { get; set; }
        public string summary { get; set; }
        /// <summary>
        /// This list is null until assigned, and it keeps the turns in the order they were added.
        /// </summary>
        public List<Transcript> transcript { get; set; }
    }
}
