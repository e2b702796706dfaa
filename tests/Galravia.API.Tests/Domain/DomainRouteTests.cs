/*
 * Posts JSON bodies to route paths built from area, class and method names. It then checks the
 * JSON each route returns and the parameters the stub database records. The domain-settings test
 * shows the route choosing an overload by the field names present in the body.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Domains.DomainSettingTests;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Domains
{
    /// <summary>
    /// A job of each class of this area through the back end's route, with the SQL Server stand-in.
    /// </summary>
    public class DomainRouteTests
    {
        [Fact]
        public async Task DomainSettingsAnswerThroughTheRouteChoosingTheOverloadByName()
        {
            Answer("dbo.GetLanguagesWRTMultipleDomains", Table("Ref_Language_ID:bigint, Language_Name:nvarchar, DefaultLanguage:bit, Subscribers:int", new object[] { 1L, "English", true, 40 }));
            // Set is used for the second procedure so the call recorded for the first is kept
            // until both are checked below.
            Set("USP_GetLanguageDomains", Table("Ref_Language_ID:bigint, Language_Name:nvarchar, Subscribers:int", new object[] { 2L, "Hindi", 3 }));
            // A body with DomainIDs reaches the several-domains overload, with IsGlobal left
            // false. The next body's DomainID and IsGlobal reach the single-domain overload.
            var several = await Post("Admin/Domain_Setting/DomainSettingDataAccessLayer/GetLanguageByDomain", "{\"DomainIDs\":\"1,2\"}");
            Assert.Equal("English", (string)several[0]["Language_Name"]);
            var one = await Post("Admin/Domain_Setting/DomainSettingDataAccessLayer/GetLanguageByDomain", "{\"DomainID\":2,\"IsGlobal\":true}");
            Assert.Equal("Hindi", (string)one[0]["Language_Name"]);
            Assert.Equal(("1,2", false), ((string)Sent("dbo.GetLanguagesWRTMultipleDomains")["@RefDomainID"], (bool)Sent("dbo.GetLanguagesWRTMultipleDomains")["@IsGlobal"]));
            Assert.Equal((2L, true), ((long)Sent("USP_GetLanguageDomains")["@RefDomainID"], (bool)Sent("USP_GetLanguageDomains")["@IsGlobal"]));
        }

        [Fact]
        public async Task GlobalSearchAnswersThroughTheRoute()
        {
            Answer("API.GlobalSearchObjects", SharedTests.SearchResults());
            var found = await Post("Shared/SharedDataAccessLayer/GlobalSearch", "{\"UserCode\":\"u1\",\"ObjFilter\":{\"Ref_Domain_ID\":2,\"Keyword\":\"fire\"}}");
            // Course hits and forum hits come back under separate arrays, and the filter's Keyword
            // field goes out as @Keywords.
            Assert.Equal("Fire Safety", (string)found["ElearnObjects"][0]["Course_Name"]);
            Assert.Equal("Safety Forum", (string)found["ForumObjects"][0]["ForumName"]);
            Assert.Equal("fire", Sent("API.GlobalSearchObjects")["@Keywords"]);
        }

        [Fact]
        public async Task TheAdminObjectImageIsSavedThroughTheRoute()
        {
            Answer("API.AddModifyLearningObjectImages", Scalar("IMAGESAVED"));
            var saved = await Post("Admin/Shared/SharedDataAccessLayer/AddModifyLearningObjectImages", "{\"UserCode\":\"u1\",\"ObjImages\":{\"DomainID\":2,\"ObjectType\":\"LP\",\"ObjectID\":\"42\",\"ImageUrl\":\"/lp.png\"}}");
            Assert.Equal("IMAGESAVED", (string)saved);
            Assert.Equal(("42", "/lp.png"), ((string)Sent("API.AddModifyLearningObjectImages")["@ObjectID"], (string)Sent("API.AddModifyLearningObjectImages")["@ImageUrl"]));
        }

        [Fact]
        public async Task TheIisSiteCheckAnswersThroughTheRoute()
        {
            using var hosting = new Hosting("Acme.Example.com");
            // The site registered as Acme.Example.com is found for acme.example.com, so the check
            // ignores case. A name that is not registered answers false.
            Assert.True((bool)await Post("Admin/DomainSetting/IISConfiguration/CheckSiteExistsInIIS", "{\"domainName\":\"acme.example.com\"}"));
            Assert.False((bool)await Post("Admin/DomainSetting/IISConfiguration/CheckSiteExistsInIIS", "{\"domainName\":\"north.example.com\"}"));
        }
    }
}
