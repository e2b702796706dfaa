/*
 * Runs ChatGptService against the recorded OpenAI endpoint through a whole conversation. The
 * service keeps one thread id from its first EnsureThreadAsync call until ResetThread, and it
 * reuses that id for added messages and streamed runs. StreamResponseAsync passes chunks,
 * completion and failure to caller callbacks instead of throwing, as the failed run with an empty
 * assistant id shows.
 */
using Galravia.API.DataAccessLayer.Communication;
using Microsoft.Extensions.Configuration;
using static Galravia.API.Tests.Chat.ChatStandIn;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Chat
{
    public class ChatGptServiceTests
    {
        [Fact]
        public async Task AConversationKeepsItsThreadStreamsTheAnswerAndStartsAfreshAfterAReset()
        {
            _ = OpenAI;
            using ChatGptService service = Create<ChatGptService>();
            int threads = OpenAI.ThreadCount;
            string threadId = await service.EnsureThreadAsync();
            // A second EnsureThreadAsync call returns the same thread id, and no new thread is
            // created.
            Assert.Equal(threadId, await service.EnsureThreadAsync());

            List<string> chunks = new List<string>();
            int done = 0;
            Exception failure = null;
            await service.StreamResponseAsync("Loops repeat a block", chunks.Add, () => done++, e => failure = e);
            Assert.Null(failure);
            Assert.True(done > 0);
            // The answer arrives word by word, and each chunk keeps its trailing space except the
            // last.
            Assert.Equal(new[] { "Loops ", "repeat ", "a ", "block" }, chunks);
            // Across both ensure calls and the streamed run, exactly one thread was created.
            Assert.Equal(threads + 1, OpenAI.ThreadCount);
            Assert.Equal(new[] { ("user", "Loops repeat a block"), ("assistant", "Loops repeat a block") }, OpenAI.Messages(threadId).Select(m => (m.Role, m.Content)));
            var run = Newtonsoft.Json.Linq.JObject.Parse(OpenAI.Requests.Last().Body);
            // The run request names the configured assistant and asks for streaming.
            Assert.Equal(("asst_local", true), ((string)run["assistant_id"], (bool)run["stream"]));
            Assert.Equal("local-key", OpenAI.Requests.Last().ApiKey);

            await service.AddUserMessageAsync("Another question");
            Assert.Equal("Another question", OpenAI.Messages(threadId).Last().Content);

            // ResetThread drops the kept id, so the next ensure call creates a new thread with no
            // messages.
            service.ResetThread();
            string next = await service.EnsureThreadAsync();
            Assert.NotEqual(threadId, next);
            Assert.Empty(OpenAI.Messages(next));
        }

        [Fact]
        public async Task AFailedRunIsReportedThroughTheErrorCallbackNotThrown()
        {
            _ = OpenAI;
            // An empty BotAssistantId overrides the configured one, which makes the run request
            // fail with status 400.
            IConfiguration noAssistant = new ConfigurationBuilder().AddConfiguration(Configuration)
                .AddInMemoryCollection(new Dictionary<string, string> { ["BotAssistantId"] = "" }).Build();
            using ChatGptService service = new ChatGptService(noAssistant, new HttpClient());
            List<string> chunks = new List<string>();
            Exception failure = null;
            // A null completion callback is accepted.
            await service.StreamResponseAsync("Hi", chunks.Add, null, e => failure = e);
            Assert.Contains("400", Assert.IsType<HttpRequestException>(failure).Message);
            // No chunk is delivered when the run fails.
            Assert.Empty(chunks);
        }
    }
}
