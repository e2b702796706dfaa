/*
 * Holds selected provider codes and an action key, both as text.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminManageChatBotProvider
    {
        public string selectedCodes { get; set; }
        public string ActionKey { get; set; }
    }
}
