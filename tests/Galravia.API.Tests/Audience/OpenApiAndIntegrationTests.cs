/*
 * Tests the open API and content provider data access layers against the stub database. Each test
 * queues what a procedure returns, calls one method and checks both the result and the parameters
 * recorded for it. Several methods return JSON text instead of objects. The tests pin what methods
 * give on no rows: the domain lookup yields 0, a ranker list an empty string and the session
 * lookup an empty JSON array. Provider saves check that the ID from the first procedure reaches
 * the model call and that a zero ID stops the save.
 */
using Galravia.API.DataAccessLayer.Integration;
using Galravia.API.DataAccessLayer.OpenAPI;
using Galravia.API.Entity.Integration;
using Galravia.API.Entity.OpenAPI;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.Audience.AudienceTests;

namespace Galravia.API.Tests.Audience
{
    public class OpenApiAndIntegrationTests
    {
        private readonly OpenAPIDataAccessLayer open = Create<OpenAPIDataAccessLayer>();
        private readonly ContentProviderDataAccessLayer providers = Create<ContentProviderDataAccessLayer>();

        [Fact]
        public async Task ADomainUrlResolvesToItsIdAndSwitchOptions()
        {
            Answer("API.GetDomainID", Table("Ref_Domain_ID:bigint", new object[] { 3L }));
            Assert.Equal(3L, await open.GetDomainID("academy.example.org"));
            Assert.Equal("academy.example.org", Sent("API.GetDomainID")["@DomainUrl"]);
            // With no result set, the domain lookup gives 0.
            Answer("API.GetDomainID");
            Assert.Equal(0L, await open.GetDomainID("unknown.example.org"));
            // A row whose ID is null makes the call throw InvalidCastException rather than return
            // 0.
            Answer("API.GetDomainID", Table("Ref_Domain_ID:bigint", new object[] { null }));
            await Assert.ThrowsAsync<InvalidCastException>(() => open.GetDomainID("broken.example.org"));

            Answer("API.GetDomainSwitchOptions", Table("TextBoxOptions:nvarchar, TextFieldOptions:nvarchar, DropDownOptions:nvarchar, CheckBoxOptions:nvarchar, BrowseOptions:nvarchar, RadioButtonOptions:nvarchar, ListBoxOptions:nvarchar, LanguageOptions:nvarchar, LastUpdatedDateTime:datetime",
                new object[] { "tb", null, "dd", null, null, null, null, "en,fr", new DateTime(2026, 1, 5) }));
            var options = Assert.Single(await open.GetDomainSwitchOptions(3));
            // DomainID is not a column; it is copied from the argument.
            Assert.Equal(("en,fr", 3L, new DateTime(2026, 1, 5)), (options.LanguageOptions, options.DomainID, options.LastUpdatedDateTime.Value));
        }

        [Fact]
        public async Task LeaderboardsAnswerAsJson()
        {
            Answer("API.GetAssessmentTopRankers", Table("UserName:nvarchar, Score:int", new object[] { "Ann", 98 }));
            // Rankers come back as a JSON array of the table rows, and the second argument is sent
            // as the assessment ID.
            Assert.Equal("Ann", (string)JArray.Parse(await open.GetAssessmentTopRankers(3, 70))[0]["UserName"]);
            // The names are sent as written, with a trailing space.
            Assert.Equal((3L, 70L, 5), (Sent("API.GetAssessmentTopRankers")["@Ref_Domain_ID "], Sent("API.GetAssessmentTopRankers")["@AssessmentID"], Sent("API.GetAssessmentTopRankers")["@Count "]));

            Answer("API.GetTopicWiseRankers", Table("UserName:nvarchar"));
            // A table with columns but no rows gives an empty string here.
            Assert.Equal("", await open.GetTopicWiseRankers(3, 8, 10));
            Assert.Equal((8L, 10), (Sent("API.GetTopicWiseRankers")["@TopicID"], Sent("API.GetTopicWiseRankers")["@Count "]));
        }

        [Fact]
        public async Task AnExternalLearnerMarksAttendanceAndReadsTheSession()
        {
            // A fresh Guid shows the unique ID is passed through unchanged.
            var unique = Guid.NewGuid();
            Answer("dbo.MarkExternalUserAttendance", Table("Result:nvarchar", new object[] { "MARKED" }));
            Assert.Equal("MARKED", await open.MarkExternalUserAttendance(new ClsQRCode { DomainID = 3, EmailID = "x@y.org", TrainingBatchID = 31, QRID = "q1", Unique_ID = unique }));
            Assert.Equal(("q1", unique, 31L), (Sent("dbo.MarkExternalUserAttendance")["@QRCodeID"], Sent("dbo.MarkExternalUserAttendance")["@UniqueID"], Sent("dbo.MarkExternalUserAttendance")["@TrainingBatchID"]));

            Answer("dbo.GetTrainingSessionBasicInfo", Table("SessionName:nvarchar"));
            // No rows here give an empty JSON array, unlike the ranker methods.
            Assert.Equal("[]", await open.GetTrainingSessionBasicInfo(3, 31, 2));
            Assert.Equal(2L, Sent("dbo.GetTrainingSessionBasicInfo")["@Ref_Session_ID"]);
        }

        [Fact]
        public async Task AnApiCallIsLogged()
        {
            Answer("dbo.SaveApiLog");
            await open.SaveLog(new ApiLog { RequestUrl = "/api/x", HttpMethod = "POST", StatusCode = 500, ErrorMessage = "boom" });
            Assert.Equal(("/api/x", 500L, "I"), (Sent("dbo.SaveApiLog")["@RequestUrl"], Sent("dbo.SaveApiLog")["@StatusCode"], Sent("dbo.SaveApiLog")["@dbOperation"]));
        }

        [Fact]
        public async Task ProvidersAreListedWithModelsAndSavedWithThem()
        {
            Answer("API.GetIntegrationProviderList",
                Table("Ref_IntegrationProvider_ID:bigint, ProviderIdentifier:nvarchar, ProviderName:nvarchar, ProviderType:nvarchar, Activated:bit, ImageUrl:nvarchar, PrivacyPolicy:nvarchar, ProviderExtraInfo:nvarchar", new object[] { 4L, "acme", "Acme", "CONTENT", true, null, null, null }),
                Table("Ref_IntegrationProvider_ID:bigint, Ref_ProviderModel_ID:bigint, ModelName:nvarchar, ContentCount:int, UserCount:int, ModelPrice:decimal", new object[] { 4L, 41L, "Per seat", 100, 20, 9.5m }, new object[] { 5L, 51L, "Other", 1, 1, 1m }));
            // This list call is synchronous. Model rows attach to providers by provider ID, so the
            // model for provider 5 is dropped.
            var provider = Assert.Single(providers.GetIntegrationProviderList(3, "CONTENT"));
            Assert.Equal(("Acme", "Per seat", 9.5m), (provider.ProviderName, Assert.Single(provider.providerModels).ModelName, provider.providerModels[0].ModelPrice));
            Assert.Equal("CONTENT", Sent("API.GetIntegrationProviderList")["@ProviderType"]);

            Answer("API.AddModifyIntegrationProvider", Table("IntegrationID:bigint", new object[] { 4L }));
            Also("API.AddModifyIntegrationProviderModels", Table("Result:nvarchar", new object[] { "OK" }));
            // IntegrationID 0 marks an add.
            var saved = new ClsIntegrationProvider { IntegrationID = 0, ProviderName = "Acme", IsActive = "Y", providerModels = new List<ClsIntegrationProviderModels> { new ClsIntegrationProviderModels { ProviderModelID = 0, ModelName = "Per seat", ContentCount = 100, ModelPrice = 12.75m } } };
            Assert.Equal("INTEGRATIONPROVIDERADDED", await providers.AddModifyIntegrationProvider("admin", saved));
            // The model call carries the ID 4 returned by the provider call, and ContentCount as a
            // long.
            Assert.Equal((4L, "Per seat", 100L, 12.75m), (Sent("API.AddModifyIntegrationProviderModels")["@IntegrationID"], Sent("API.AddModifyIntegrationProviderModels")["@ModelName"], Sent("API.AddModifyIntegrationProviderModels")["@ContentCount"], Sent("API.AddModifyIntegrationProviderModels")["@ModelPrice"]));
            saved.IntegrationID = 4;
            // A non-zero ID gives the update message from the same answers.
            Assert.Equal("INTEGRATIONPROVIDERUPDATED", await providers.AddModifyIntegrationProvider("admin", saved));
            Answer("API.AddModifyIntegrationProvider", Table("IntegrationID:bigint", new object[] { 0L }));
            // A returned ID of 0 means the provider already exists; models are not saved, leaving
            // one recorded call.
            Assert.Equal("INTEGRATIONPROVIDEREXISTS", await providers.AddModifyIntegrationProvider("admin", saved));
            Assert.Single(Db.Calls);
        }

        [Fact]
        public async Task AProvidersContentCatalogueAnswersAsJson()
        {
            Answer("API.GetLearningProviderContentList", Table("ContentID:nvarchar, Title:nvarchar", new object[] { "k1", "Excel basics" }));
            // The catalogue comes back as JSON text; provider and keyword from the filter are sent
            // as parameters.
            Assert.Equal("Excel basics", (string)JArray.Parse(await providers.GetLearningProviderContentList("admin", new ClsProviderContentFilter { DomainID = 3, Provider = "acme", ContentKeyword = "excel" }))[0]["Title"]);
            Assert.Equal(("acme", "excel"), (Sent("API.GetLearningProviderContentList")["@Provider"], Sent("API.GetLearningProviderContentList")["@ContentKeyword"]));
        }
    }
}
