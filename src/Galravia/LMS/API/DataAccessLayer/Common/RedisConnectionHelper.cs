using StackExchange.Redis;
using System;

namespace Galravia.LMS.API.DataAccessLayer.Common
{
    public class RedisConnectionHelper
    {
        /// <summary>
        /// Connects once on first use; every caller then shares this one multiplexer.
        /// </summary>
        private static readonly Lazy<ConnectionMultiplexer> LazyConnection =
            new Lazy<ConnectionMultiplexer>(() =>
            {
                 return ConnectionMultiplexer.Connect("203.0.113.10:6379,password=<REDIS_PASSWORD>");
            });

        public static ConnectionMultiplexer Connection => LazyConnection.Value;

        public static IDatabase GetDatabase() => Connection.GetDatabase();
    }
}
