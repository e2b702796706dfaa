/*
 * Holds one chatbot theme: its id, name, thumbnail, theme images as a single string, active flag
 * and class name text.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminChatBotTheme
    {
        public long Ref_ChatBotTheme_Id { get; set; }
        public string themeName { get; set; }
        public string thumbnailImage { get; set; }
        public string themeImages { get; set; }
        public bool isActive { get; set; }
        public string ThemeClassName { get; set; }
    }
}
