/*
 * Holds one chat exchange to store: both messages, media links, the session, owner ids, the model,
 * and token and credit use.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class InsertChatHistoryRequestInfo
    {
        public string userMessage { get; set; }
        public string assistantMessage { get; set; }
        public DateTime UserMessageDate { get; set; }
        /// <summary>
        /// Token counts are long, but the remaining tokens and all credit amounts are strings, so
        /// arithmetic on those values needs parsing first.
        /// </summary>
        public long UsedInputToken { get; set; }
        public long UsedOutputToken { get; set; }
        /// <summary>
        /// The class does not compute TotalTokenUsed from the input and output counts, so whoever
        /// fills the class must set it.
        /// </summary>
        public long TotalTokenUsed { get; set; }
        public string Sessionid { get; set; }
        public string imageUrl { get; set; }
        public string audioFileUrl { get; set; }
        public string RemainingToken { get; set; }
        public string UsedInputCredit { get; set; }
        public string UsedOutputCredit { get; set; }
        public string TotalCreditUsed { get; set; }
        public string RemainingCreditBalance { get; set; }
        public long AssistantKeyConfigId { get; set; }
        public string IsHistoryShow { get; set; }
        public long UserId { get; set; }
        public long DomainId { get; set; }
        public string ModuleURL { get; set; }
        public string GPTModel { get; set; }
        public bool hasAudioOutputs { get; set; }
    }
}
