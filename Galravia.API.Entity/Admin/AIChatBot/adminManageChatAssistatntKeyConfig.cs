/*
 * Holds selected codes and an action key, with the domain id kept as text.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminManageChatAssistatntKeyConfig
    {
        public string selectedCodes { get; set; }
        public string actionKey { get; set; }
        public string Ref_Domain_ID { get; set; }
    }
}
