/*
 * Drives both chat data-access classes and the chat service through the HTTP route. Each step sets
 * a canned procedure answer, posts JSON, and then checks the returned JSON and the parameters the
 * procedure received.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Chat.ChatStandIn;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Chat
{
    public class ChatRouteTests
    {
        [Fact]
        public async Task EachChatClassAnswersThroughTheRoute()
        {
            _ = OpenAI;
            Answer("chatbot.ManageChatBotTheme", Table("Ref_ChatBotTheme_Id:bigint, themeImages:nvarchar, themeName:nvarchar, thumbnailImage:nvarchar, isActive:bit, ThemeClassName:nvarchar",
                new object[] { 8L, null, "Night", null, true, "dark" }));
            var themes = await Post("Admin/AIChatBot/AIChatBotDataAccessLayer/GetChatTheme", "{\"DomainID\":3,\"UserCode\":\"u1\"}");
            Assert.Equal("Night", (string)themes[0]["themeName"]);
            Assert.Equal("u1", Sent("chatbot.ManageChatBotTheme")["@UserCode"]);

            Answer("chatbot.ManageChatAssistatntKeyConfig", Table("ProviderName:nvarchar", new object[] { "OpenAI" }));
            var providers = await Post("AIChatBot/AIChatBotDataAccessLayer/RetrieveProviderNames", "{\"Ref_Assistant_Key_Config_Id\":5}");
            Assert.Equal(new[] { "OpenAI" }, providers.ToObject<string[]>());
            Assert.Equal(5L, Sent("chatbot.ManageChatAssistatntKeyConfig")["@Ref_Assistant_Key_Config_Id"]);

            string threadId = (string)await Post("Communication/ChatGptService/EnsureThreadAsync", "{}");
            Assert.NotNull(OpenAI.Messages(threadId));
        }
    }
}
