/*
 * Reads and writes Redis strings and hashes through the shared database from
 * RedisConnectionHelper, fetched afresh on each call. The generic SetCache writes strings raw and
 * other types as JSON, and GetCache<T> reverses the same rule, so both sides must use the same T.
 * String entries are stored with an expiry; hashes get theirs from a separate command.
 */
using Newtonsoft.Json;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galravia.API.DataAccessLayer
{
    public class RedisCacheService
    {
        public RedisCacheService()
        {

        }

        public void SetCache<T>(string key, T value, TimeSpan expiration)
        {
            // A null value returns early and leaves any existing entry unchanged.
            if (value == null) return;

            var db = RedisConnectionHelper.GetDatabase();
            string jsonString;

            if (typeof(T) == typeof(string))
            {
                // Stored without JSON quoting, so "abc" is saved as abc, which is what
                // GetCache<string> reads back.
                jsonString = value.ToString(); // Handle string directly
            }
            else
            {
                jsonString = JsonConvert.SerializeObject(value); // Serialize objects
            }

            // Writing an existing key replaces both its value and its expiry.
            db.StringSet(key, jsonString, expiration);
        }

        public T GetCache<T>(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                // Retrieve value from cache
                var db = RedisConnectionHelper.GetDatabase();
                var value = db.StringGet(key);

                // A missing key yields default: null for reference types, 0 for int.
                if (!value.HasValue)
                    return default; // Return default if key doesn't exist

                if (typeof(T) == typeof(string))
                    return (T)(object)value.ToString(); // Properly cast string

                try
                {
                    // Any parse failure also returns default, so a wrongly shaped entry looks the
                    // same as a missing one.
                    return JsonConvert.DeserializeObject<T>(value); // Deserialize if not a string
                }
                catch
                {
                    return default; // Return default if deserialization fails
                }
            }
            else
            {
                return default; // Return default if key is null or empty
            }
        }




        public void SetHash(string key, Dictionary<string, string> values, TimeSpan expiration)
        {
            var hashEntries = values.Select(kv => new HashEntry(kv.Key, kv.Value)).ToArray();
            var db = RedisConnectionHelper.GetDatabase();
            // HashSet merges into an existing hash, so fields absent from values remain.
            db.HashSet(key, hashEntries);
            // The expiry is set by a second command, so it covers the whole hash, older fields
            // included.
            db.KeyExpire(key, expiration);
        }

        public Dictionary<string, string> GetHash(string key)
        {
            var db = RedisConnectionHelper.GetDatabase();
            var hashEntries = db.HashGetAll(key);
            // A missing key produces an empty dictionary.
            return hashEntries.ToDictionary(x => x.Name.ToString(), x => x.Value.ToString());
        }
        /// <summary>
        /// When the value argument is a string, this non-generic overload is chosen over
        /// SetCache&lt;T&gt;.
        /// </summary>
        public void SetCache(string key, string value, TimeSpan expiration)
        {
            if (!string.IsNullOrEmpty(key))
            {
                var db = RedisConnectionHelper.GetDatabase();
                db.StringSet(key, value, expiration);
            }
        }

        public string GetCache(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                var db = RedisConnectionHelper.GetDatabase();
                // A missing key converts to null here, while an empty key returns "".
                return db.StringGet(key);
            }
            return "";
        }

        public void RemoveCache(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                var db = RedisConnectionHelper.GetDatabase();
                db.KeyDelete(key);
            }
        }
    }
}
