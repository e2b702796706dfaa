/*
 * Unit checks of ClsCommon's string helpers, random codes, domain encryption key lookup and
 * file-location lookup. The lookups run against the stubbed database: a canned answer is set per
 * procedure, and the test reads back the parameters the procedure was sent.
 */
using Galravia.API.DataAccessLayer.Common;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests
{
    public class ClsCommonTests
    {
        private readonly ClsCommon common = new ClsCommon(TestConfig.Configuration);

        /// <summary>
        /// Null and whitespace-only input both give false rather than throwing. Each of '?', '|'
        /// and '@' is enough on its own to flag the string.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData("   ", false)]
        [InlineData("abc", false)]
        [InlineData("a?b", true)]
        [InlineData("a|b", true)]
        [InlineData("x@y", true)]
        public void IsContainSpecialStringFlagsTheSpecialCharacters(string value, bool expected)
        {
            Assert.Equal(expected, common.IsContainSpecialString(value));
        }

        [Fact]
        public void IsContainSpecialCharUsesTheCallersPattern()
        {
            // The regex comes from the caller, so a digit counts as special here only because the
            // pattern says so.
            Assert.True(common.IsContainSpecialChar("abc1", "[0-9]"));
            Assert.False(common.IsContainSpecialChar("abc", "[0-9]"));
        }

        [Fact]
        public void RandomStringDrawsTheLengthAskedFromLettersAndDigits()
        {
            // Only upper-case letters and digits appear, and exactly the requested count of them.
            // A length of zero gives an empty string.
            Assert.Matches("^[A-Z0-9]{32}$", common.RandomString(32));
            Assert.Equal("", common.RandomString(0));
        }
    
        [Fact]
        public void TheDomainKeyIsReadOnceAndThenServedFromTheCache()
        {
            Answer("dbo.USP_GetEncryptionKey", Table("ENCRYPTION_KEY:nvarchar", new object[] { "key-of-9041" }));
            Assert.Equal("key-of-9041", common.GetEncryptionKey(9041));
            Assert.Equal(9041L, Sent("dbo.USP_GetEncryptionKey")["@Ref_Domain_ID"]);

            // Clearing the recorded calls first means the empty Calls list afterwards proves the
            // second lookup for domain 9041 was answered from the cache.
            Db.ClearCalls();
            Assert.Equal("key-of-9041", common.GetEncryptionKey(9041));
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public void TheFileLocationIsTakenFromTheFirstRowAndIsEmptyWithoutOne()
        {
            Answer("API.GetFileLocation", Table("DomainUrl:nvarchar, Abbreviation:nvarchar, File_Location:nvarchar, SFTPRequired:nvarchar, ServerIPAddess:nvarchar, HostedZoneID:nvarchar, CDNRequired:nvarchar, ApplicationPath:nvarchar, VimeoAccessToken:nvarchar, ApiUrl:nvarchar",
                new object[] { "https://d.test", "DT", "/files", "N", "127.0.0.1", "Z1", "Y", "/app", "tok", "https://api.test" }));
            // Only the first row is used. File_Location, HostedZoneID and ApiUrl come from the
            // columns of those names, and the module name is passed through as @ModuleName.
            var location = common.GetFileLocationDA(3, "Library");
            Assert.Equal(("/files", "Z1", "https://api.test"), (location.File_Location, location.HostedZoneID, location.ApiUrl));
            Assert.Equal("Library", Sent("API.GetFileLocation")["@ModuleName"]);

            // A result set with columns but no rows still returns an object rather than null. Its
            // File_Location is simply left null.
            Answer("API.GetFileLocation", Table("DomainUrl:nvarchar"));
            Assert.Null(common.GetFileLocationDA(3, "Library").File_Location);
        }
    }
}
