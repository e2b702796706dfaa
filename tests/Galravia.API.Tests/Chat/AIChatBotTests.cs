/*
 * Drives the user-side chat data access layer against a procedure-level database double and a
 * recorded OpenAI endpoint. Each test sets what a named procedure returns with Answer, calls the
 * layer, then reads back the parameters it sent through Sent or the ordered Db.Calls list. The
 * tests cover how request fields are renamed into procedure parameters, how results are turned
 * into ids, JSON, strings or tables, and how failures surface. Thread creation and message sending
 * are checked through the thread count, requests and messages recorded on OpenAI.
 */
using System.Data;
using Galravia.API.DataAccessLayer.AIChatBot;
using Galravia.API.Entity.AIChatBot;
using static Galravia.API.Tests.Chat.ChatStandIn;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Chat
{
    public class AIChatBotTests
    {
        private readonly AIChatBotDataAccessLayer dal = Create<AIChatBotDataAccessLayer>();

        private const string HistoryProc = "API.InsertChatHistory";

        [Fact]
        public async Task KnowledgeBaseRowsComeBackAsJsonOrEmpty()
        {
            const string proc = "chatbot.knowledgebaseData";
            Answer(proc, Table("ObjectID:nvarchar, Keywords:nvarchar", new object[] { "c1", "loops" }));
            var request = new VGenAIRequestInfo { ObjectID = "c1", Ref_User_Id = 9, ObjectName = "Course", Keywords = "loops", DomainID = 3 };
            // A non-empty result comes back as a JSON array with one object per row, keyed by
            // column name.
            Assert.Equal("[{\"ObjectID\":\"c1\",\"Keywords\":\"loops\"}]", await dal.knowledgebaseData(request, "u1"));
            // Request fields go under different parameter names: Ref_User_Id becomes @Ref_User_ID
            // and DomainID becomes @Ref_Domain_ID, and the separately passed user code is sent as
            // @UserCode.
            Assert.Equal(("c1", 9L, 3L, "u1"), ((string)Sent(proc)["@ObjectID"], (long)Sent(proc)["@Ref_User_ID"], (long)Sent(proc)["@Ref_Domain_ID"], (string)Sent(proc)["@UserCode"]));

            Answer(proc, Table("ObjectID:nvarchar, Keywords:nvarchar"));
            // With no rows the method returns an empty string rather than an empty JSON array.
            Assert.Equal("", await dal.knowledgebaseData(request, "u1"));
        }

        [Fact]
        public async Task ChatHistoryIsInsertedListedMarkedRatedAndStoredFromAnAssistant()
        {
            Answer(HistoryProc, Table("Id:bigint", new object[] { 91L }));
            var entry = new InsertChatHistoryRequestInfo { userMessage = "Hi", assistantMessage = "Hello", UserMessageDate = new DateTime(2024, 5, 6, 7, 8, 9), TotalTokenUsed = 30, Sessionid = "s1", RemainingToken = "970", AssistantKeyConfigId = 5, UserId = 9, DomainId = 3, hasAudioOutputs = true };
            // The id returned is the value in the single cell of the procedure's result, here 91.
            Assert.Equal(91L, await dal.InsertChatHistory(entry, "u1"));
            var sent = Sent(HistoryProc);
            // The insert uses flag I. @RemainingToken stays a string even though it holds a
            // number, while @TotalTokenUsed is sent as a long.
            Assert.Equal(("Hi", "I", 30L, "970", true), ((string)sent["@userMessage"], (string)sent["@Flag"], (long)sent["@TotalTokenUsed"], (string)sent["@RemainingToken"], (bool)sent["@hasAudioOutputs"]));
            // Here the message date is sent as a DateTime. InsertAssistantOutput instead sends the
            // date as formatted text.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), sent["@UserMessageDate"]);

            Answer("API.GetChatHistory", Table("userMessage:nvarchar, assistantMessage:nvarchar", new object[] { "Hi", "Hello" }));
            DataTable history = await dal.GetChatHistoryFromDB(new ChatHistoryRequest { RefUserId = 9, RefDomainId = 3, RefAssistantKeyConfigId = 5 });
            Assert.Equal("Hello", history.Rows[0]["assistantMessage"]);
            Assert.Equal((9L, 3L, 5L), ((long)Sent("API.GetChatHistory")["@userid"], (long)Sent("API.GetChatHistory")["@domain_id"], (long)Sent("API.GetChatHistory")["@Ref_Assistant_Key_Config_Id"]));

            Answer(HistoryProc, Table("Result:nvarchar", new object[] { "OK" }));
            // The boolean IsChecked reaches the procedure as the int 1, and the result table is
            // handed back unchanged.
            Assert.Equal("OK", (await dal.MarkFavouriteResponseInDB(new FavouriteResponseRequest { Flag = "F", Ref_ChatHistoryId = 91, IsChecked = true })).Rows[0][0]);
            Assert.Equal(("F", 91, 1), ((string)Sent(HistoryProc)["@Flag"], (int)Sent(HistoryProc)["@Ref_ChatHistoryId"], (int)Sent(HistoryProc)["@IsChecked"]));
            await dal.LikedDislikedResponseInDB(new LikedDislikedResponseRequest { Flag = "L", Ref_ChatHistoryId = 91, Value = "dislike" });
            Assert.Equal(("L", "dislike"), ((string)Sent(HistoryProc)["@Flag"], (string)Sent(HistoryProc)["@Value"]));

            Answer(HistoryProc, Table("Id:bigint", new object[] { 92L }));
            var meta = new ParsedMessageData { Message = "Question", SessionID = "s1", AssistantKeyConfigId = 5, UserId = 9, DomainId = 3, hasAudioOutputs = false };
            // InsertAssistantOutput also writes through the history procedure and returns the new
            // id from its result, 92.
            Assert.Equal(92L, await dal.InsertAssistantOutput(new System.Text.StringBuilder("Answer"), meta));
            sent = Sent(HistoryProc);
            // The assistant text comes from the StringBuilder and the user text from meta.Message.
            // @ModuleURL is fixed at "message", @UsedInputToken is 0 and @IsChecked is false.
            Assert.Equal(("Question", "Answer", "message", 9L, 5L, 0, false), ((string)sent["@userMessage"], (string)sent["@assistantMessage"], (string)sent["@ModuleURL"], (long)sent["@UserId"], (long)sent["@AssistantKeyConfigId"], (int)sent["@UsedInputToken"], (bool)sent["@IsChecked"]));
            // The date is sent as yyyy-MM-dd HH:mm:ss text built at call time, so only its shape
            // can be checked.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", (string)sent["@UserMessageDate"]);
        }

        /// <summary>
        /// A returned 0, or no row at all, counts as deleted. Any other value, such as 3, counts as
        /// not deleted.
        /// </summary>
        [Theory]
        [InlineData(0L, true)]
        [InlineData(3L, false)]
        [InlineData(null, true)]
        public async Task ChatHistoryDeletionIsDoneOnlyWhenTheProcedureAnswersZeroOrNothing(long? scalar, bool deleted)
        {
            const string proc = "API.DeleteChatHistory";
            // The null case gives a table with no rows, not a row that holds null.
            Answer(proc, scalar == null ? Table("Rows:bigint") : Table("Rows:bigint", new object[] { scalar }));
            Assert.Equal(deleted, await dal.DeleteChatHistory(new DeleteChatHistoryRequest { userid = 9, domain_id = 3, ChatHistory_ID = 91, Ref_Assistant_Key_Config_Id = 5 }));
            // Only the history id and the config id are sent with values. The session id and
            // delete flag go as DBNull, and the user and domain ids in the request are not checked
            // here.
            Assert.Equal(new object[] { DBNull.Value, 91L, DBNull.Value, 5L }, new[] { "@SessionId", "@ChatHistory_ID", "@DeleteFlag", "@RefAssistantKeyConfigId" }.Select(n => Sent(proc)[n]));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AConversationIsSavedWithOneRowPerTranscriptLineUnderTheHeaderId(bool withTranscript)
        {
            const string proc = "chatbot.Manageconversations";
            // The header save returns 12, and that id becomes @Ref_Conversation_Id on every
            // transcript-line call.
            Answer(proc, Table("Id:bigint", new object[] { 12L }));
            var conversation = new ClsConversationsRequest
            {
                domain_id = 3, conversation_id = "conv1", session_id = "s1", user_id = 9, summary = "Talked",
                transcript = withTranscript ? new List<Transcript> { new Transcript { role = "user", message = "Hi", time_in_call_secs = "1" }, new Transcript { role = "agent", message = "Hello", time_in_call_secs = "2" } } : null,
            };
            // saveconversations is synchronous. It writes the header first with operation IC, then
            // one call per transcript line with operation ICT.
            Assert.Equal(12L, dal.saveconversations(conversation, "u1"));
            Assert.Equal(("IC", "conv1", 9L, "Talked"), ((string)Db.Calls[0].Parameters["@dbOperation"], (string)Db.Calls[0].Parameters["@Conversation_Id"], (long)Db.Calls[0].Parameters["@Ref_User_Id"], (string)Db.Calls[0].Parameters["@summary"]));
            var lines = Db.Calls.Skip(1).Select(c => c.Parameters).ToList();
            // A null transcript produces no calls after the header, so only the header row is
            // written.
            Assert.Equal(withTranscript ? new object[] { "Hi", "Hello" } : new object[0], lines.Select(p => p["@message"]));
            Assert.All(lines, p => Assert.Equal((12L, "ICT"), ((long)p["@Ref_Conversation_Id"], (string)p["@dbOperation"])));
        }

        [Fact]
        public async Task AssistantConfigurationIsLookedUp()
        {
            const string proc = "chatbot.ManageChatAssistatntKeyConfig";
            // KeyConfigSets supplies the config row together with its attachment rows, and the
            // layer returns them joined into one object.
            Answer(proc, KeyConfigSets());
            var config = Assert.Single(dal.ChatAssistatntKeyConfig(3, "u1"));
            Assert.Equal(("asst_5", "dark", 20.25m, "Ask me"), (config.Ref_AssistantID, config.ThemeClassName, config.TotalCreditBalance, config.Suggestion));
            Assert.Equal(new[] { "guide.pdf" }, config.AssistantKeyConfigAttachement.Select(a => a.Attachment));
            // The domain id is sent as the string "3", not as a number.
            Assert.Equal(("3", "u1"), ((string)Sent(proc)["@Ref_Domain_ID"], (string)Sent(proc)["@UserCode"]));

            Answer("API.GetChatAssistantIDByModuleURL", Table("AssistantId:nvarchar", new object[] { "asst_5" }));
            DataTable assistant = await dal.GetAssistantIDFromDB(new AssistantRequest { message = "help with loops", Ref_User_Id = 9, Ref_Domain_Id = 3 });
            Assert.Equal("asst_5", assistant.Rows[0]["AssistantId"]);
            Assert.Equal("help with loops", Sent("API.GetChatAssistantIDByModuleURL")["@userMessage"]);

            // The provider row with a whitespace name is dropped, while the duplicate OpenAI is
            // kept. Among media values, null and empty are dropped.
            Answer(proc, Table("ProviderName:nvarchar, MediaAccess:nvarchar", new object[] { "OpenAI", "image" }, new object[] { " ", null }, new object[] { "Gemini", "audio" }, new object[] { "OpenAI", "" }));
            Assert.Equal(new[] { "OpenAI", "Gemini", "OpenAI" }, await dal.RetrieveProviderNames(5));
            Assert.Equal(("GPN", 5L), ((string)Sent(proc)["@dbOperation"], (long)Sent(proc)["@Ref_Assistant_Key_Config_Id"]));
            // The same answer also serves this second call, which sends operation S instead of
            // GPN.
            Assert.Equal(new[] { "image", "audio" }, await dal.RetrieveMediaAccess());
            Assert.Equal("S", Sent(proc)["@dbOperation"]);

            Answer(proc, Table("ProviderName:nvarchar"));
            // Called with no argument and with no rows, the method gives an empty collection.
            Assert.Empty(await dal.RetrieveProviderNames());
        }

        [Fact]
        public async Task ALookupFailureIsWrappedWithTheProcedureNamed()
        {
            // A null answer makes the call fail with SqlException number 2812. The layer wraps
            // that exception in a plain Exception whose message names the method
            // GetAssistantIDFromDB, and it keeps the SqlException as the inner exception.
            Db.SetAnswer("API.GetChatAssistantIDByModuleURL", null);
            var error = await Assert.ThrowsAsync<Exception>(() => dal.GetAssistantIDFromDB(new AssistantRequest { message = "x" }));
            Assert.StartsWith("Error executing stored procedure GetAssistantIDFromDB: ", error.Message);
            Assert.Equal(2812, Assert.IsType<Microsoft.Data.SqlClient.SqlException>(error.InnerException).Number);
        }

        [Fact]
        public async Task SessionDataIsReadStoredAndTheSessionIdFound()
        {
            const string proc = "API.GetChatHistorySessionDataByKey";
            Answer(proc, Table("Value:nvarchar", new object[] { "file-1" }));
            Assert.Equal("file-1", await dal.GetPreviousFileId("s1"));
            // GetPreviousFileId always looks up the key fileId for the session. When no row comes
            // back it returns null.
            Assert.Equal(("fileId", "s1"), ((string)Sent(proc)["@KeyName"], (string)Sent(proc)["@Sessionid"]));
            Answer(proc, Table("Value:nvarchar"));
            Assert.Null(await dal.GetPreviousFileId("s2"));

            Answer("API.InsertOrUpdateChatHistorySessionData");
            await dal.InsertOrUpdateChatHistorySessionData("fileId", "file-2", "s1");
            Assert.Equal(("fileId", "file-2", "s1"), ((string)Sent("API.InsertOrUpdateChatHistorySessionData")["@KeyName"], (string)Sent("API.InsertOrUpdateChatHistorySessionData")["@Value"], (string)Sent("API.InsertOrUpdateChatHistorySessionData")["@Sessionid"]));

            var meta = new ParsedMessageData { SessionID = "s1", UserId = 9, DomainId = 3, AssistantId = "asst_5", AssistantKeyConfigId = 5 };
            Answer("API.GetChatSessionId", Table("Id:nvarchar", new object[] { "17" }));
            // The Id column's text "17" is parsed to 17. Text that does not parse, such as "none",
            // gives 0 instead of throwing.
            Assert.Equal(17L, await dal.GetChatSessionIdAsync(meta));
            var sent = Sent("API.GetChatSessionId");
            // The model name sent is fixed, the assistant id goes under @AssistanntId exactly as
            // spelled, and the module URL is an empty string.
            Assert.Equal(("gpt-4-turbo", "asst_5", 9L, ""), ((string)sent["@GPTModel"], (string)sent["@AssistanntId"], (long)sent["@UserId"], (string)sent["@ModuleURL"]));
            Answer("API.GetChatSessionId", Table("Id:nvarchar", new object[] { "none" }));
            Assert.Equal(0L, await dal.GetChatSessionIdAsync(meta));
        }

        [Fact]
        public async Task AThreadIsCreatedAndAMessageSentToTheAssistantService()
        {
            // Comparing the thread count before and after proves that CreateThreadAsync creates
            // exactly one thread.
            int threads = OpenAI.ThreadCount;
            string threadId = await dal.CreateThreadAsync();
            Assert.StartsWith("thread_", threadId);
            Assert.Equal(threads + 1, OpenAI.ThreadCount);
            Assert.Equal("local-key", OpenAI.Requests.Last().ApiKey);

            string reply = await dal.SendMessageToOpenAI(threadId, "What is a loop?");
            // The reply is the JSON text of the service response, and its message field echoes the
            // text that was sent.
            Assert.Equal("What is a loop?", (string)Newtonsoft.Json.Linq.JObject.Parse(reply)["message"]);
            var sent = Newtonsoft.Json.Linq.JObject.Parse(OpenAI.Requests.Last().Body);
            // The request body carries the thread id as sessionId and sends no assistantId.
            Assert.Equal((threadId, "What is a loop?", (string)null), ((string)sent["sessionId"], (string)sent["message"], (string)sent["assistantId"]));
            // The thread ends up with the user message followed by one assistant reply.
            Assert.Equal(new[] { "user", "assistant" }, OpenAI.Messages(threadId).Select(m => m.Role));
        }

        [Fact]
        public async Task TheAssistantServiceFailureIsAnsweredAsTextNotThrown()
        {
            _ = OpenAI;
            string reply = await dal.SendMessageToOpenAI("thread_unknown", "Hi");
            // An unknown thread does not throw. The caller gets a text reply that starts with the
            // failure status NotFound and contains the thread id.
            Assert.StartsWith("❌ Failed: NotFound - ", reply);
            Assert.Contains("thread_unknown", reply);
        }
    }
}
