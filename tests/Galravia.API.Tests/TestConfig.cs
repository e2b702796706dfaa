using Galravia.API.DataAccessLayer;
using Galravia.API.DataHelper.DataHelper;
using System.Text;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using SqlServerStub;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galravia.API.Tests
{
    /// <summary>
    /// The settings of Galravia.API/appsettings.json, built in memory, and the local Redis.
    /// </summary>
    public static class TestConfig
    {
        /// <summary>
        /// The SQL Server stand-in, started in this process once for the whole run.
        /// </summary>
        public static SqlServerStubServer Db { get; } = StartDb();

        public static string Sql => Db.ConnectionString;
        public const string Redis = "127.0.0.1:6379";

        private static SqlServerStubServer StartDb()
        {
            SqlServerStubServer server = new SqlServerStubServer { Log = null };
            server.Start();
            return server;
        }

        public static IConfiguration Configuration { get; } = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:DefaultConnection"] = Sql,
                ["ConnectionStrings:replication"] = Sql,
                ["ConnectionStrings:mailgun"] = Sql,
                ["ConnectionStrings:InstanceStore"] = Sql,
                ["Redis"] = Redis,
                ["OpenAIApiKey"] = "local-key",
                ["BotAssistantId"] = "asst_local",
                ["OpenAIBaseUrl"] = "http://127.0.0.1:5090",
                ["AssistantServiceUrl"] = "http://127.0.0.1:5090",
                ["txtNodeEncryptionKey"] = "LocalNodeKey0123456789",
            })
            .Build();

        /// <summary>
        /// Makes helpers built without a configuration read <see cref="Configuration"/> and points
        /// the Redis connection at the local server; call before the first helper or cache use.
        /// </summary>
        public static IConfiguration Use()
        {
            MSSqlDBHelper.DefaultConfiguration = Configuration;
            RedisConnectionHelper.ConnectionString = Redis;
            return Configuration;
        }

        private static readonly IServiceProvider services = new ServiceCollection()
            .AddSingleton(Configuration)
            .AddSingleton<RedisCacheService>()
            .AddSingleton(new HttpClient())
            .BuildServiceProvider();

        /// <summary>
        /// A DAL class built as the back end's start builds it: through the container, with the
        /// configuration, the Redis cache and an HttpClient.
        /// </summary>
        public static T Create<T>()
        {
            Use();
            return ActivatorUtilities.CreateInstance<T>(services);
        }

        /// <summary>
        /// Answers the procedure with the given result sets; earlier calls are forgotten.
        /// </summary>
        public static void Answer(string procedure, params StubResultSet[] resultSets)
        {
            Db.SetAnswer(procedure, new StubAnswer { ResultSets = resultSets.ToList() });
            Db.ClearCalls();
        }

        /// <summary>
        /// A result set with the given columns (name:type, e.g. "Ref_Topic_ID:bigint") and rows.
        /// </summary>
        public static StubResultSet Table(string columns, params object[][] rows)
        {
            StubResultSet set = new StubResultSet();
            foreach (string column in columns.Split(',', StringSplitOptions.TrimEntries))
                set.Column(column.Split(':')[0], column.Split(':')[1]);
            foreach (object[] row in rows)
                set.Row(row);
            return set;
        }

        /// <summary>
        /// A one-column, one-row result set: what ExecuteScalar reads.
        /// </summary>
        public static StubResultSet Scalar(object value, string type = null) =>
            Table("Result:" + (type ?? value switch { long => "bigint", int => "int", Guid => "uniqueidentifier", _ => "nvarchar" }), new[] { value });

        /// <summary>
        /// The parameters of the last call of the procedure (name without brackets, e.g. "API.GetFAQTopic").
        /// </summary>
        public static Dictionary<string, object> Sent(string procedure) => Db.Calls.Last(c => c.Procedure == procedure).Parameters;

        /// <summary>
        /// Posts the JSON body to the back end's route (the path after /api/) and answers the parsed
        /// result; a status other than success fails the test with the answer's text.
        /// </summary>
        public static async Task<JToken> Post(string path, string body)
        {
            var response = await Route().PostAsync("/api/" + path, new StringContent(body, Encoding.UTF8, "application/json"));
            string text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, text);
            return JToken.Parse(text);
        }

        private static WebApplicationFactory<Program> host;

        /// <summary>
        /// A client of the back end's route, its settings pointing at the stand-in.
        /// </summary>
        public static HttpClient Route()
        {
            host ??= new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
            {
                foreach (var setting in Configuration.AsEnumerable().Where(s => s.Value != null))
                    builder.UseSetting(setting.Key, setting.Value);
            });
            return host.CreateClient();
        }
    }
}
