/*
 * Drives the admin chat data access layer for assistant key configs, providers, themes, model
 * pricing and sales transactions. Each test sets procedure answers, calls the layer, and checks
 * the parameters sent through Sent or the ordered Db.Calls list. Saves that own child rows write
 * the parent first and then pass the returned id to one call per child. Bulk actions send a list
 * of codes and an action key, but each entity maps that key to a different operation.
 */
using Galravia.API.DataAccessLayer.Admin.AIChatBot;
using Galravia.API.Entity.Admin.AIChatBot;
using static Galravia.API.Tests.Chat.ChatStandIn;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Chat
{
    public class AdminAIChatBotTests
    {
        private readonly AIChatBotDataAccessLayer dal = Create<AIChatBotDataAccessLayer>();

        private const string KeyConfigProc = "chatbot.ManageChatAssistatntKeyConfig";
        /// <summary>
        /// Key config attachments are written by this separate procedure, with one call per
        /// attachment.
        /// </summary>
        private const string AttachmentProc = "chatbot.ManageAssistantKeyConfigAttachement";

        [Fact]
        public async Task KeyConfigsAreListedWithTheirAttachmentsSavedAndActedOn()
        {
            Answer(KeyConfigProc, KeyConfigSets());
            var config = Assert.Single(await dal.ChatAssistatntKeyConfig(3, "u1"));
            // Unlike the user-side method, this one is awaited, and it also exposes the provider,
            // token total, access types and fallback flag.
            Assert.Equal((5L, "asst_5", "OpenAI", 1000.5m, "learner", true), (config.Ref_Assistant_Key_Config_Id, config.Ref_AssistantID, config.ProviderName, config.TotalToken, config.accessTypes, config.Is_AI_Fallback_Data));
            Assert.Equal(new DateTime(2024, 1, 2), config.CreatedDate);
            Assert.Equal("guide.pdf", Assert.Single(config.AssistantKeyConfigAttachement).Attachment);
            // The domain id reaches this procedure as the string "3".
            Assert.Equal("3", Sent(KeyConfigProc)["@Ref_Domain_ID"]);

            Answer(KeyConfigProc, Table("Id:bigint", new object[] { 41L }));
            var request = new adminChatAssistatntKeyConfigRequest
            {
                Ref_AssistantID = "asst_9", BotName = "Tutor", Ref_Domain_ID = 3, UserCode = "u1", IsAssignmentBased = true, accessTypes = "admin",
                AssistantKeyConfigAttachement = new List<adminclsAssistantKeyConfigAttachement>
                {
                    new adminclsAssistantKeyConfigAttachement { Attachment = "a.pdf", Ref_Domain_ID = 3 },
                    new adminclsAssistantKeyConfigAttachement { Attachment = "b.pdf", Ref_Domain_ID = 4 },
                },
            };
            // The attachment procedure gets an answer with no result, since the save uses only the
            // header's returned id.
            Db.SetAnswer(AttachmentProc, new SqlServerStub.StubAnswer());
            // The header save returns 41. That id is set as @Ref_Assistant_Key_Config_Id on each
            // attachment write, and the writes go in list order with the same operation I.
            Assert.Equal(41L, await dal.SaveChatAssistatntKeyConfig(request, "I"));
            // Because attachments are present, @IsDeleteOldAttachment is true, so the old ones are
            // replaced. accessTypes is sent as @AccessTypes.
            Assert.Equal(("asst_9", "I", true, "admin"), ((string)Sent(KeyConfigProc)["@Ref_AssistantID"], (string)Sent(KeyConfigProc)["@dbOperation"], (bool)Sent(KeyConfigProc)["@IsDeleteOldAttachment"], (string)Sent(KeyConfigProc)["@AccessTypes"]));
            var attachments = Db.Calls.Where(c => c.Procedure == AttachmentProc).Select(c => c.Parameters).ToList();
            Assert.Equal(new object[] { "a.pdf", "b.pdf" }, attachments.Select(p => p["@Attachment"]));
            Assert.All(attachments, p => Assert.Equal((41L, "I"), ((long)p["@Ref_Assistant_Key_Config_Id"], (string)p["@dbOperation"])));

            Answer(KeyConfigProc);
            // With an answer that holds no table, the method returns -1.
            Assert.Equal(-1, await dal.ManageChatAssistatntKeyConfig(new adminManageChatAssistatntKeyConfig { selectedCodes = "5,6", actionKey = "ACTIVE", Ref_Domain_ID = "3" }));
            // Any action key other than an exact DELETE maps to operation A, so ACTIVE is sent as
            // A.
            Assert.Equal(("5,6", "A"), ((string)Sent(KeyConfigProc)["@selectedCodes"], (string)Sent(KeyConfigProc)["@dbOperation"]));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task ASaveWithoutAttachmentsKeepsTheOldOnesAndWritesNone(bool nullList)
        {
            Answer(KeyConfigProc, Table("Id:bigint", new object[] { 42L }));
            var request = new adminChatAssistatntKeyConfigRequest { Ref_Assistant_Key_Config_Id = 42, UserCode = "u1", AssistantKeyConfigAttachement = nullList ? null : new List<adminclsAssistantKeyConfigAttachement>() };
            Assert.Equal(42L, await dal.SaveChatAssistatntKeyConfig(request, "U"));
            Assert.Equal(false, Sent(KeyConfigProc)["@IsDeleteOldAttachment"]);
            Assert.Equal(42L, Sent(KeyConfigProc)["@Ref_Assistant_Key_Config_Id"]);
            // A single recorded call proves that no attachment procedure was called.
            Assert.Single(Db.Calls);
        }

        [Theory]
        [InlineData("DELETE", "D")]
        [InlineData("delete", "A")]
        [InlineData("INACTIVE", "A")]
        public async Task OnlyAnExactDeleteKeyDeletesKeyConfigs(string actionKey, string operation)
        {
            Answer(KeyConfigProc);
            await dal.ManageChatAssistatntKeyConfig(new adminManageChatAssistatntKeyConfig { selectedCodes = "5", actionKey = actionKey, Ref_Domain_ID = "3" });
            Assert.Equal((actionKey, operation), ((string)Sent(KeyConfigProc)["@actionKey"], (string)Sent(KeyConfigProc)["@dbOperation"]));
        }

        [Fact]
        public async Task ProvidersAreListedSavedAndActedOn()
        {
            const string proc = "chatbot.ManageChatBotProvider";
            Answer(proc, Table("Ref_ChatBotProvider_Id:bigint, ProviderName:nvarchar, AIKey:nvarchar, IsActive:bit, TotalCreditBalance:decimal, TotalToken:decimal",
                new object[] { 2L, "OpenAI", "sk-x", true, 12.5m, 900m }));
            var provider = Assert.Single(await dal.GetChatBotProvider(3, "u1"));
            Assert.Equal((2L, "OpenAI", "sk-x", 12.5m), (provider.Ref_ChatBotProvider_Id, provider.ProviderName, provider.AIKey, provider.TotalCreditBalance));
            // This procedure takes the domain id as a long, unlike the key config procedure, which
            // takes a string.
            Assert.Equal(3L, Sent(proc)["@Ref_Domain_ID"]);

            Answer(proc);
            // The operation U comes from the caller, and the save returns -1 when the answer has
            // no table.
            Assert.Equal(-1, await dal.SaveChatBotProvider(new adminChatBotProvider { Ref_ChatBotProvider_Id = 2, ProviderName = "Gemini", AIKey = "g-1", IsActive = true, TotalToken = 50m }, "U", "u1"));
            Assert.Equal(("Gemini", "U", 50m), ((string)Sent(proc)["@ProviderName"], (string)Sent(proc)["@dbOperation"], (decimal)Sent(proc)["@TotalToken"]));

            Answer(proc);
            // Unlike key configs, providers always use operation A, even for DELETE. The action
            // itself travels only in @actionKey.
            Assert.Equal(-1, await dal.ManageChatBotProvider(new adminManageChatBotProvider { selectedCodes = "2,3", ActionKey = "DELETE" }, "u1"));
            Assert.Equal(("2,3", "DELETE", "A"), ((string)Sent(proc)["@selectedCodes"], (string)Sent(proc)["@actionKey"], (string)Sent(proc)["@dbOperation"]));
        }

        [Fact]
        public async Task ThemesAreListedByUserOnlySavedAndActedOnAlwaysAsAnAction()
        {
            const string proc = "chatbot.ManageChatBotTheme";
            Answer(proc, Table("Ref_ChatBotTheme_Id:bigint, themeImages:nvarchar, themeName:nvarchar, thumbnailImage:nvarchar, isActive:bit, ThemeClassName:nvarchar",
                new object[] { 8L, "a.png,b.png", "Night", "n.png", true, "dark" }));
            var theme = Assert.Single(await dal.GetChatTheme(3, "u1"));
            Assert.Equal((8L, "Night", "dark", true), (theme.Ref_ChatBotTheme_Id, theme.themeName, theme.ThemeClassName, theme.isActive));
            // Only @UserCode is sent, so the domain id 3 passed to GetChatTheme never reaches the
            // procedure.
            Assert.Equal(new[] { "@UserCode" }, Sent(proc).Keys);

            Answer(proc);
            Assert.Equal(-1, await dal.SaveChatTheme(new adminChatBotTheme { Ref_ChatBotTheme_Id = 0, themeName = "Day", ThemeClassName = "light", isActive = true }, "I", "u1"));
            Assert.Equal(("Day", "light", "I", true), ((string)Sent(proc)["@themeName"], (string)Sent(proc)["@ThemeClassName"], (string)Sent(proc)["@dbOperation"], (bool)Sent(proc)["@isActive"]));

            Answer(proc);
            // Theme actions take the provider action request type and, like providers, always send
            // operation A.
            await dal.ManageChatBottheme(new adminManageChatBotProvider { selectedCodes = "8", ActionKey = "DELETE" }, "u1");
            Assert.Equal(("8", "DELETE", "A"), ((string)Sent(proc)["@selectedCodes"], (string)Sent(proc)["@actionKey"], (string)Sent(proc)["@dbOperation"]));
        }

        [Fact]
        public async Task PricingIsSavedPerModelUnderTheRequestProviderAndListedGroupedByProvider()
        {
            const string proc = "chatbot.ManageChatbotModulePricingDetails";
            Answer(proc, Table("Id:bigint", new object[] { 77L }));
            var request = new adminChatbotModulePricingDetailsRequest
            {
                Ref_ChatBotProvider_Id = 2,
                objChatbotModulePricingDetails = new List<adminChatbotModulePricingDetails>
                {
                    new adminChatbotModulePricingDetails { Ref_AKMPD_ID = 0, Model = "gpt-4o", Inputcost = "2.5", Outputcost = "10" },
                    new adminChatbotModulePricingDetails { Ref_AKMPD_ID = 4, Model = "gpt-4o-mini", Inputcost = "0.15", Outputcost = "0.6" },
                },
            };
            // Each model is saved in its own call under the request's provider id 2, all with
            // operation I, including the row whose Ref_AKMPD_ID is 4. The method returns 77, the
            // id in the answer.
            Assert.Equal(77L, await dal.SaveChatbotModulePricingDetails(request, "u1"));
            Assert.Equal(new object[] { "gpt-4o", "gpt-4o-mini" }, Db.Calls.Select(c => c.Parameters["@Model"]));
            Assert.All(Db.Calls, c => Assert.Equal((2L, "I"), ((long)c.Parameters["@Ref_ChatBotProvider_Id"], (string)c.Parameters["@dbOperation"])));
            // Sent reads the last call, so this is the second model's input cost, and costs stay
            // strings.
            Assert.Equal("0.15", Sent(proc)["@Inputcost"]);

            Answer(proc);
            // With no pricing list, no call is made and 0 is returned.
            Assert.Equal(0L, await dal.SaveChatbotModulePricingDetails(new adminChatbotModulePricingDetailsRequest { Ref_ChatBotProvider_Id = 2 }, "u1"));
            Assert.Empty(Db.Calls);

            Answer(proc, Table("Ref_ChatBotProvider_Id:bigint, Ref_AKMPD_ID:bigint, Model:nvarchar, Inputcost:nvarchar, Outputcost:nvarchar",
                new object[] { 7L, 1L, "gemini", "1", "2" }, new object[] { 2L, 4L, "gpt-4o", "2.5", "10" }, new object[] { 7L, 3L, "gemini-pro", "3", "6" }));
            var grouped = await dal.GetChatbotModulePricingDetails("u1");
            // Groups follow the order in which each provider first appears, 7 then 2. Within
            // provider 7, rows keep their order, gemini before gemini-pro.
            Assert.Equal(new[] { 7L, 2L }, grouped.Select(g => g.Ref_ChatBotProvider_Id));
            Assert.Equal(new[] { "gemini", "gemini-pro" }, grouped[0].objChatbotModulePricingDetails.Select(m => m.Model));
            Assert.Equal("u1", Sent(proc)["@UserCode"]);
        }

        [Fact]
        public async Task ASalesTransactionIsReadAndAMissingOneComesBackEmpty()
        {
            const string proc = "chatbot.GetSalesTransactionsDtls";
            const string columns = "TransactionID:nvarchar, SalesID:nvarchar, UserID:nvarchar, ItemID:nvarchar, Status:nvarchar, Stage:nvarchar, OrderDate:nvarchar, ProcessedDate:nvarchar, ShippedDate:nvarchar, OutForDeliveryDate:nvarchar, DeliveredDate:nvarchar";
            Answer(proc, Table(columns, new object[] { "T1", "S1", "U1", "I1", "Open", "Processed", "2024-01-01", "2024-01-02", null, null, null }));
            var sale = await dal.SalesTransactionsDtls("T1");
            // Null date columns come back as empty strings, not null.
            Assert.Equal(("S1", "Processed", "2024-01-02", ""), (sale.SalesID, sale.Stage, sale.ProcessedDate, sale.ShippedDate));
            Assert.Equal("T1", Sent(proc)["@TransactionID"]);

            Answer(proc, Table(columns));
            // When no row comes back, the method returns an object whose fields are null rather
            // than returning null.
            Assert.Null((await dal.SalesTransactionsDtls("T2")).TransactionID);
        }
    }
}
