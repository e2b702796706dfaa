/*
 * Holds one chatbot provider: its id, name, key text and active flag, plus decimal token and
 * credit totals.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminChatBotProvider
    {
        public long Ref_ChatBotProvider_Id { get; set; }
        public string ProviderName { get; set; }
        public string AIKey { get; set; }
        public bool IsActive { get; set; }
        public decimal TotalCreditBalance { get; set; }
        public decimal TotalToken { get; set; }
    }
}
