/*
 * Tests RedisCacheService against a live Redis server: raw and JSON round trips, expiry, removal,
 * defaults for absent keys, and hash fields. Each test writes under its own prefix with a short
 * expiry, so keys from separate runs do not overlap.
 */
using Galravia.API.DataAccessLayer;

namespace Galravia.API.Tests
{
    /// <summary>
    /// Against the Redis server on 127.0.0.1:6379 (.ci/run starts it).
    /// </summary>
    public class RedisCacheTests
    {
        public class Item
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        private readonly RedisCacheService cache;
        /// <summary>
        /// The N-format GUID is 32 hex digits without hyphens, and xUnit builds a new instance for
        /// each test, so every test gets a fresh prefix.
        /// </summary>
        private readonly string prefix = "galravia-test:" + Guid.NewGuid().ToString("N") + ":";

        public RedisCacheTests()
        {
            TestConfig.Use();
            cache = new RedisCacheService();
        }

        [Fact]
        public void StringsAreStoredRawAndObjectsAsJson()
        {
            cache.SetCache<string>(prefix + "s", "plain", TimeSpan.FromMinutes(1));
            Assert.Equal("plain", cache.GetCache(prefix + "s"));
            Assert.Equal("plain", cache.GetCache<string>(prefix + "s"));

            cache.SetCache(prefix + "o", new Item { Id = 7, Name = "seven" }, TimeSpan.FromMinutes(1));
            // Objects are stored as JSON with their declared property names, while the string
            // above was kept without quotes.
            Assert.Equal("{\"Id\":7,\"Name\":\"seven\"}", cache.GetCache(prefix + "o"));
            Item item = cache.GetCache<Item>(prefix + "o");
            Assert.Equal(7, item.Id);
            Assert.Equal("seven", item.Name);
        }

        [Fact]
        public async Task EntriesExpireAndCanBeRemoved()
        {
            cache.SetCache(prefix + "ttl", "x", TimeSpan.FromSeconds(1));
            cache.SetCache(prefix + "del", "y", TimeSpan.FromMinutes(1));
            Assert.Equal("x", cache.GetCache(prefix + "ttl"));

            cache.RemoveCache(prefix + "del");
            Assert.Null(cache.GetCache(prefix + "del"));

            // 1600 ms waits past the one-second expiry, leaving 600 ms of margin for timing
            // jitter.
            await Task.Delay(1600);
            Assert.Null(cache.GetCache(prefix + "ttl"));
        }

        [Fact]
        public void MissingKeyGivesTheDefault()
        {
            // An absent key yields default(T): 0 for int and null for a class.
            Assert.Equal(0, cache.GetCache<int>(prefix + "missing"));
            Assert.Null(cache.GetCache<Item>(prefix + "missing"));
        }

        [Fact]
        public void HashFieldsRoundTrip()
        {
            var values = new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" };
            cache.SetHash(prefix + "h", values, TimeSpan.FromMinutes(1));
            Assert.Equal(values, cache.GetHash(prefix + "h"));
            // An absent hash yields an empty dictionary, not null.
            Assert.Empty(cache.GetHash(prefix + "nohash"));
        }
    }
}
