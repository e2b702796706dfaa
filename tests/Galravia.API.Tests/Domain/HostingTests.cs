/*
 * Tests that adding a domain creates its first user and, only when no IIS site already carries the
 * name and the parent's CDN flag is not YES, an A record in Route 53. Hosting writes a throwaway
 * applicationHost.config and a zone folder into a temp directory and points two environment
 * variables at them, so the code under test reads and writes those files. Each test opens a
 * Hosting in a using block and then drives DomainSettingDataAccessLayer through stub answers, or
 * calls IISConfiguration directly.
 */
using System.Text.Json;
using Amazon.Route53;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataAccessLayer.Admin.DomainSetting;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Security;
using static Galravia.API.Tests.Domains.DomainSettingTests;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Domains
{
    /// <summary>
    /// This machine's IIS sites (an applicationHost.config named by IIS_APPLICATIONHOST_CONFIG) and
    /// Route 53 zones (JSON files in the folder named by ROUTE53_ZONES), made fresh for each test.
    /// </summary>
    public sealed class Hosting : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temp subdirectory, which Dispose deletes recursively.
        /// </summary>
        public string Folder { get; } = Directory.CreateTempSubdirectory("domain-hosting").FullName;

        public Hosting(params string[] sites)
        {
            string config = Path.Combine(Folder, "applicationHost.config");
            // Site i becomes id i + 1 with one http binding on port 80 whose host is the site
            // name; new Hosting("Other.example.com") gives one site with id 1. With no names the
            // sites element is empty.
            File.WriteAllText(config, "<configuration><system.applicationHost><sites>"
                + string.Concat(sites.Select((s, i) => $"<site name=\"{s}\" id=\"{i + 1}\"><bindings><binding protocol=\"http\" bindingInformation=\"*:80:{s}\" /></bindings></site>"))
                + "</sites></system.applicationHost></configuration>");
            Directory.CreateDirectory(Path.Combine(Folder, "zones"));
            // Z1 starts as an empty JSON array, so Records() is empty until a record is created.
            // No other zone has a file.
            File.WriteAllText(Path.Combine(Folder, "zones", "Z1.json"), "[]");
            // These variables are process-wide and Dispose leaves them set, so each test that
            // needs them builds its own Hosting first.
            Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", config);
            Environment.SetEnvironmentVariable("ROUTE53_ZONES", Path.Combine(Folder, "zones"));
        }

        /// <summary>The A records of zone Z1 as name → address.</summary>
        public List<(string Name, string Address, long Ttl)> Records() =>
            JsonDocument.Parse(File.ReadAllText(Path.Combine(Folder, "zones", "Z1.json"))).RootElement.EnumerateArray()
                .Select(r => (r.GetProperty("Name").GetString(), r.GetProperty("ResourceRecords")[0].GetProperty("Value").GetString(), r.GetProperty("TTL").GetInt64())).ToList();

        public void Dispose() => Directory.Delete(Folder, true);
    }

    public class HostingTests
    {
        private readonly DomainSettingDataAccessLayer dal = Create<DomainSettingDataAccessLayer>();

        /// <summary>A new domain: the save answers its id, the domain key, the first user and the parent's file location.</summary>
        private static void NewDomain(long id, string cdnRequired)
        {
            // The answered id becomes the first user's @Ref_Domain_ID, and the key "DomainKey-" +
            // id is the one the password must decrypt under.
            Answer("API.AddModifyDomain", Scalar(id, "bigint"));
            Set("dbo.USP_GetEncryptionKey", Table("ENCRYPTION_KEY:nvarchar", new object[] { "DomainKey-" + id }));
            Set("API.AddDomainFirstUser", Scalar(1L, "bigint"));
            Set("API.GetFileLocation", FileLocation(cdnRequired, "10.0.0.5", "Z1"));
        }

        /// <summary>
        /// domainID 0 marks a new domain; parentDomainID 1 is the id later checked on
        /// API.GetFileLocation.
        /// </summary>
        private static ClsDomainConfiguration Domain(string name) =>
            new ClsDomainConfiguration { domainID = 0, parentDomainID = 1, domainName = name, abbreviation = "NO", userEmailID = "admin@north.example.com", phoneNumber = "555", password = "Pa55word" };

        [Fact]
        public async Task ANewDomainGetsItsFirstUserAndAnARecordWhenNoSiteHasItsName()
        {
            using var hosting = new Hosting("Other.example.com");
            NewDomain(9101, "NO");
            Assert.Equal("DOMAINADDED", await dal.AddModifyDomain("u1", Domain("north.example.com")));

            // The first user goes to the new domain, the password encrypted under that domain's key.
            var user = Sent("API.AddDomainFirstUser");
            Assert.Equal((9101L, "admin@north.example.com", "Pa55word"), ((long)user["@Ref_Domain_ID"], (string)user["@UserEmailID"], (string)user["@PlainPassword"]));
            Assert.Equal("Pa55word", ClsEncryption.DecryptString((string)user["@Password"], "DomainKey-9101"));
            // The server and zone are the parent domain's.
            Assert.Equal(1L, Sent("API.GetFileLocation")["@Ref_Domain_ID"]);
            // The record name gains a trailing dot, the address comes from the file location, and
            // the TTL is 60.
            Assert.Equal(("north.example.com.", "10.0.0.5", 60L), Assert.Single(hosting.Records()));

            // The name now has its record: a second CREATE is refused by Route 53.
            NewDomain(9102, "NO");
            // The second save throws, and the zone still holds one record.
            await Assert.ThrowsAsync<InvalidChangeBatchException>(() => dal.AddModifyDomain("u1", Domain("north.example.com")));
            Assert.Single(hosting.Records());
        }

        [Theory]
        [InlineData("North.Example.com", "NO", "SUBDOMAINALREADYEXISTS")]
        [InlineData("Other.example.com", "YES", "DOMAINADDED")]
        public async Task AnExistingSiteOrACdnDomainGetsNoRecord(string site, string cdnRequired, string expected)
        {
            using var hosting = new Hosting(site);
            NewDomain(9103, cdnRequired);
            // The trailing space in the name does not stop the first case from matching
            // "North.Example.com", so the site check trims and ignores case. In neither case is a
            // record written.
            Assert.Equal(expected, await dal.AddModifyDomain("u1", Domain("north.example.com ")));
            Assert.Empty(hosting.Records());
            // In both cases the first user is still added to domain 9103.
            Assert.Equal(9103L, Sent("API.AddDomainFirstUser")["@Ref_Domain_ID"]);
        }

        [Fact]
        public void ASiteIsFoundByItsNameInAnyCase()
        {
            using var hosting = new Hosting("Acme.Example.com");
            using var iis = new IISConfiguration();
            Assert.True(iis.CheckSiteExistsInIIS(" acme.example.COM "));
            // A name that is only part of a binding's host does not match.
            Assert.False(iis.CheckSiteExistsInIIS("example.com"));
            // A name that is not there, or a configuration that can't be read, reads as false.
            Assert.False(iis.CheckSiteExistsInIIS(null));
            // A path with no file gives false rather than an exception.
            Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", "/nonexistent/applicationHost.config");
            Assert.False(iis.CheckSiteExistsInIIS("acme.example.com"));
        }

        [Fact]
        public void AnARecordIsCreatedOnceInAnExistingZone()
        {
            using var hosting = new Hosting();
            using var iis = new IISConfiguration();
            Assert.True(iis.AWSRoute53Binding("south.example.com", "10.0.0.6", "Z1"));
            Assert.Equal(("south.example.com.", "10.0.0.6", 60L), Assert.Single(hosting.Records()));
            // Different case and a trailing dot still name the same record, so the CREATE is
            // refused.
            Assert.Throws<InvalidChangeBatchException>(() => iis.AWSRoute53Binding("South.example.com.", "10.0.0.7", "Z1"));
            // A zone with no file throws NoSuchHostedZoneException, and the zone keeps one record.
            Assert.Throws<NoSuchHostedZoneException>(() => iis.AWSRoute53Binding("east.example.com", "10.0.0.8", "Z404"));
            Assert.Single(hosting.Records());
        }
    }
}
