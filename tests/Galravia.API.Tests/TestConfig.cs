using Galravia.API.DataAccessLayer;
using Galravia.API.DataHelper.DataHelper;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.Tests
{
    /// <summary>
    /// The settings of Galravia.API/appsettings.json, built in memory, and the local Redis.
    /// </summary>
    public static class TestConfig
    {
        public const string Sql = "Server=127.0.0.1,14330;Database=stub;User ID=sa;Password=stub;Encrypt=False;TrustServerCertificate=True";
        public const string Redis = "127.0.0.1:6379";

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
                ["OpenAIBaseUrl"] = "http://127.0.0.1:5090/",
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
    }
}
