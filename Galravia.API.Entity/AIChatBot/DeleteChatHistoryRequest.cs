/*
 * Holds the session, user, domain and assistant config that a chat history deletion applies to.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class DeleteChatHistoryRequest
    {
        public string sessionID { get; set; }
        public long userid { get; set; }
        public long domain_id { get; set; }
        /// <summary>
        /// This id is nullable, so null stays distinct from 0, and a null value sent through
        /// DBParameter becomes DBNull.Value.
        /// </summary>
        public long? ChatHistory_ID { get; set; }
        public long Ref_Assistant_Key_Config_Id { get; set; }
        public string deleteFlag { get; set; }
    }
}
