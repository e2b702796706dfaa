using StackExchange.Redis;
using System;

namespace Galravia.API.DataAccessLayer
{
    public class RedisConnectionHelper
    {
        /// <summary>
        /// The Redis server to connect to; the host sets it from its settings before first use.
        /// </summary>
        public static string ConnectionString { get; set; } = "203.0.113.10:6379,password=<REDIS_PASSWORD>";

        /// <summary>
        /// Connects once on first use; every caller then shares this one multiplexer.
        /// </summary>
        private static readonly Lazy<ConnectionMultiplexer> LazyConnection =
            new Lazy<ConnectionMultiplexer>(() =>
            {
                 return ConnectionMultiplexer.Connect(ConnectionString);
            });

        public static ConnectionMultiplexer Connection => LazyConnection.Value;

        public static IDatabase GetDatabase() => Connection.GetDatabase();
    }
}
