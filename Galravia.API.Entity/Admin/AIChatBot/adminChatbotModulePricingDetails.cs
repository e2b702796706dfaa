/*
 * Holds one model's pricing row, with input and output costs stored as strings that must be parsed
 * before any arithmetic.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminChatbotModulePricingDetails
    {
        public long Ref_AKMPD_ID { get; set; }
        public string Model { get; set; }
        public string Inputcost { get; set; }
        public string Outputcost { get; set; }
    }
}
