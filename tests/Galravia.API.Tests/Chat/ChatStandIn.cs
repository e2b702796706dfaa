using OpenAIStub;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Chat
{
    /// <summary>
    /// The OpenAI / assistant-service stand-in, started in this process once for the whole run at the
    /// configured address (AssistantServiceUrl); if that port is taken, on a free port, the test settings
    /// then pointing OpenAIBaseUrl and AssistantServiceUrl at it. Plus the key-config rows both chat DALs read.
    /// </summary>
    public static class ChatStandIn
    {
        public static OpenAIStubServer OpenAI { get; } = Start();

        private static OpenAIStubServer Start()
        {
            OpenAIStubServer server = new OpenAIStubServer(new Uri(Configuration["AssistantServiceUrl"]).Port) { Log = null };
            try
            {
                server.Start();
            }
            catch (Exception)
            {
                server = new OpenAIStubServer { Log = null };
                server.Start();
                Configuration["OpenAIBaseUrl"] = server.BaseUrl + "/v1";
                Configuration["AssistantServiceUrl"] = server.BaseUrl;
            }
            return server;
        }

        /// <summary>
        /// [chatbot].[ManageChatAssistatntKeyConfig]'s two result sets: config 5 of domain 3 with one
        /// attachment, and an attachment of another config.
        /// </summary>
        public static StubResultSet[] KeyConfigSets() => new[]
        {
            Table("Ref_Assistant_Key_Config_Id:bigint, Ref_AssistantID:nvarchar, BotFearures:nvarchar, BotImageUrl:nvarchar, BotName:nvarchar, is_deleted:bit, CreatedDate:datetime, UpdatedDate:datetime, IsActive:bit, "
                + "BotProfilePhoto:nvarchar, BotLogo:nvarchar, BotAnimation:nvarchar, Suggestion:nvarchar, Menu:nvarchar, Ref_Domain_ID:bigint, DomainIDs:nvarchar, Ref_ChatBotProvider_Id:bigint, Ref_ChatBotTheme_Id:bigint, "
                + "ProviderName:nvarchar, ThemeClassName:nvarchar, MediaAccess:nvarchar, SystemInstruction:nvarchar, IsAssignmentBased:bit, TotalToken:decimal, TotalCreditBalance:decimal, Version:nvarchar, PromptStrategy:nvarchar, "
                + "AccessTypes:nvarchar, Is_AI_Fallback_Data:bit, ReportNames:nvarchar, enableFor:nvarchar, filterReportBy:nvarchar, daemonFeatures:nvarchar, elevenLabsVoiceAgents:nvarchar",
                new object[] { 5L, "asst_5", "chat", "bot.png", "Helper", false, new DateTime(2024, 1, 2), new DateTime(2024, 2, 3), true,
                    null, "logo.png", null, "Ask me", null, 3L, "3,4", 2L, 8L,
                    "OpenAI", "dark", "image", "Be brief", true, 1000.5m, 20.25m, "v2", null,
                    "learner", true, null, "all", null, null, null }),
            Table("Ref_Assistant_Key_Config_Id:bigint, Attachment:nvarchar, DomainName:nvarchar, Ref_Domain_ID:bigint",
                new object[] { 5L, "guide.pdf", "acme", 3L }, new object[] { 6L, "other.pdf", "acme", 3L }),
        };
    }
}
