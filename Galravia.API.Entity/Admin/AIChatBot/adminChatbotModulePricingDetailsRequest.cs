/*
 * Groups pricing rows under one provider id, and the list is null unless assigned.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminChatbotModulePricingDetailsRequest
    {
        public List<adminChatbotModulePricingDetails> objChatbotModulePricingDetails { get; set; }
        public long Ref_ChatBotProvider_Id { get; set; }
    }
}
