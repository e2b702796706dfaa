/*
 * Exercises the master-data layer for topics, categories, trainings, banners, consents, splash
 * screens, content types and blogs, each against canned result sets. Saves are checked through the
 * parameters each procedure received. For trainings and consents, the id that the add-or-modify
 * procedure returns decides which follow-up mapping or version calls run and which outcome code is
 * reported. Result rows built with Rows.One fill unnamed text columns with the column's own name,
 * so expectations such as "JumpUrl" or "Title" show which column feeds which property.
 */
using Galravia.API.DataAccessLayer.Admin.Master;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Master;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class MasterTests
    {
        private readonly MasterDataAccessLayer dal = Create<MasterDataAccessLayer>();

        /// <summary>
        /// The four mapping procedures a training save is expected to call, in this order, between
        /// AddModifyTraining and the closing GetTraining.
        /// </summary>
        private static readonly string[] TrainingMappings = { "API.AddModifyModuleCompetencyMapping", "API.AddModifyPrerequisiteObjectMapping", "API.AddModifyObjectParameterDataMapping", "API.AddModifyObjectTemplateMapping" };
        /// <summary>
        /// Result columns of API.GetTraining. Response carries the outcome code back to the caller.
        /// </summary>
        private const string TrainingColumns = "TrainingID:bigint, Ref_Category_ID:bigint, Ref_Topic_ID:bigint, Ref_Level_ID:bigint, Category_Name:nvarchar, TrainingName:nvarchar, Description:nvarchar, TrainingStatus:nvarchar, Competency_Type:nvarchar, Response:nvarchar";

        /// <summary>
        /// Builds a training with exactly one entry in each of the four mapping lists, so each
        /// mapping procedure gets one call when mappings run. An id of 0 marks an add and any other
        /// id a modify.
        /// </summary>
        private static ClsTrainingMaster NewTraining(long trainingId) => new ClsTrainingMaster
        {
            domainID = 3, trainingID = trainingId, name = "Forklift", learningHours = 1.5m,
            ModuleCompetency = new() { new ModuleCompetency { ModuleCode = "M", CompetencyCode = "C" } },
            Prerequisites = new() { new Prerequisite { Ref_Domain_ID = 5, PrerequisiteID = 8, ObjectType = "ELEARN" } },
            parametersMapping = new() { new ParametersMapping { ObjectType = "TRAINING", ObjectParameterCode = Code, ObjectParameterDataCode = Code } },
            templateMapping = new() { new TemplateMapping { DomainID = 6, ConfigureCode = "CFG", EventCode = Code, TemplateCode = Code } },
        };

        [Fact]
        public async Task TopicsAreSavedNamedAndSwitched()
        {
            Answer("API.AddModifyTopic", One("Ref_Topic_ID:bigint, ParentID:bigint, IsParent:int, Topic_Name:nvarchar, Topic_Description:nvarchar, Topic_Image:nvarchar, TopicIcon:nvarchar, JumpUrl:nvarchar, Sequence:int, TopicUseBy:nvarchar, ACTIVE_FLAG:bit, Response:nvarchar", ("Ref_Topic_ID", 9L), ("Response", "TOPICADDED")));
            var topic = Assert.Single(await dal.AddModifyTopic("u1", new ClsTopicDetails { domainID = 3, name = "Safety", path = "/safety", sequence = 4 }));
            // path is expected to read "JumpUrl", the default text of the JumpUrl column, so the
            // returned JumpUrl column, not the request, fills path.
            Assert.Equal((9L, "TOPICADDED", "JumpUrl"), (topic.topicID, topic.response, topic.path));
            Assert.Equal(("/safety", 4), ((string)Sent("API.AddModifyTopic")["@JumpUrl"], (int)Sent("API.AddModifyTopic")["@Sequence"]));

            Answer("API.GetTopicNameList", Table("Ref_Topic_ID:bigint, Topic_Name:nvarchar", new object[] { 9L, "Safety" }));
            Assert.Equal("Safety", Assert.Single(await dal.GetTopicNameList("u1", 3)).name);

            Answer("API.ActiveDeactiveTopic", Table("Response:nvarchar", new object[] { "DEACTIVATED" }));
            // Topic ids travel as one comma-separated string, and both it and the action code are
            // expected to reach the procedure unchanged.
            Assert.Equal("DEACTIVATED", Assert.Single(await dal.ActiveDeactiveTopic("u1", new ClsActiveDeactiveTopic { domainID = 3, topicIDs = "9,10", action = "D" })).response);
            Assert.Equal(("9,10", "D"), ((string)Sent("API.ActiveDeactiveTopic")["@TopicIDs"], (string)Sent("API.ActiveDeactiveTopic")["@Action"]));
        }

        [Fact]
        public async Task CategoriesAreSetListedAndSwitched()
        {
            Answer("API.GetCategory", Table("CategoryID:bigint, CategoryName:nvarchar, Response:nvarchar", new object[] { 4L, "Fire", "CATEGORYADDED" }));
            // Setting a category goes through API.GetCategory, and the answer row supplies both
            // the id and the outcome code.
            var set = Assert.Single(await dal.GetSetCategory("u1", new ClsCategory { domainID = 3, name = "Fire", abbrivation = "FR" }));
            Assert.Equal((4L, "CATEGORYADDED"), (set.categoryID, set.response));
            Assert.Equal("FR", Sent("API.GetCategory")["@Abbrivation"]);

            Answer("API.GetCategoryList", One("Ref_Category_ID:bigint, CategoryName:nvarchar, Abbrivation:nvarchar, Description:nvarchar, CategoryUseBy:nvarchar", ("Ref_Category_ID", 4L)));
            // The name filter "Fi" is expected as @CategoryName. abbrivation reads the column's
            // default text, showing it comes from the Abbrivation column.
            Assert.Equal((4L, "Abbrivation"), (await dal.GetCategoryList(3, "u1", "Fi")).Select(c => (c.categoryID, c.abbrivation)).Single());
            Assert.Equal("Fi", Sent("API.GetCategoryList")["@CategoryName"]);

            Answer("API.ActiveDeactiveCategories", Table("Response:nvarchar", new object[] { "ACTIVATED" }));
            Assert.Equal("ACTIVATED", Assert.Single(await dal.ActiveDeactiveCategories("u1", new ClsActiveDeactiveCategories { domainID = 3, categoryIDs = "4", Action = "A" })).response);
            Assert.Equal("4", Sent("API.ActiveDeactiveCategories")["@CategoryIDs"]);
        }

        /// <summary>
        /// Each case has one bad character, '%' in the name or '|' in the abbreviation, and either
        /// is enough for refusal.
        /// </summary>
        [Theory]
        [InlineData("50% off", "FR")]
        [InlineData("Fire", "F|R")]
        public async Task ACategoryWithASpecialCharacterIsRefusedWithoutACall(string name, string abbreviation)
        {
            // The procedure is answered so that a call, if one were made, would be logged and
            // would fail the Assert.Empty check below.
            Answer("API.GetCategory");
            Assert.Equal("INVALIDINPUT", Assert.Single(await dal.GetSetCategory("u1", new ClsCategory { name = name, abbrivation = abbreviation })).response);
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task TrainingsAreSavedWithTheirMappingsListedAndSwitched()
        {
            // Mapping procedures return no result set, so only their parameters are checked.
            Empty(TrainingMappings);
            Answer("API.GetTraining", One(TrainingColumns, ("TrainingID", 42L), ("Response", "TRAININGADDED")));
            // The save returns the new id 42 as a scalar. Because the request id is 0, the outcome
            // is TRAININGADDED and every mapping is keyed by 42.
            Answer("API.AddModifyTraining", Scalar(42L));
            var saved = Assert.Single(await dal.GetTraining("u1", NewTraining(0)));
            Assert.Equal((42L, "TRAININGADDED"), (saved.trainingID, saved.response));
            // The order matters: the training row must exist before the mappings, and GetTraining
            // runs last to report the outcome.
            Assert.Equal(new[] { "API.AddModifyTraining" }.Concat(TrainingMappings).Append("API.GetTraining"), Db.Calls.Select(c => c.Procedure));
            Assert.Equal(("Forklift", 1.5m), ((string)Sent("API.AddModifyTraining")["@TrainingName"], (decimal)Sent("API.AddModifyTraining")["@LearningHours"]));
            Assert.Equal(42L, Sent("API.AddModifyModuleCompetencyMapping")["@Ref_Module_ID"]);
            // The same id goes out as a long for the module mapping but as the string "42" for the
            // prerequisite and template mappings. The domain ids 5 and 6 come from each mapping
            // entry, not from the training.
            Assert.Equal(("42", 5L), ((string)Sent("API.AddModifyPrerequisiteObjectMapping")["@ObjectCodeOrID"], (long)Sent("API.AddModifyPrerequisiteObjectMapping")["@Ref_Domain_ID"]));
            Assert.Equal(Code, Sent("API.AddModifyObjectParameterDataMapping")["@ObjectParameterCode"]);
            Assert.Equal(("42", "CFG", 6L), ((string)Sent("API.AddModifyObjectTemplateMapping")["@ObjectID"], (string)Sent("API.AddModifyObjectTemplateMapping")["@ConfigureCode"], (long)Sent("API.AddModifyObjectTemplateMapping")["@DomainID"]));
            Assert.Equal("TRAININGADDED", Sent("API.GetTraining")["@Response"]);

            // Five result sets: trainings, competencies per training, proficiencies per
            // competency, parameter mappings and template mappings. Rows are joined by
            // Ref_Training_ID or Competency_Code, so competency 43 and the template row for
            // training 7 must not attach to training 42.
            Db.SetAnswer("API.GetTrainingList", new StubAnswer()
                .Add(One("Ref_Training_ID:bigint, Ref_Level_ID:bigint, TrainingName:nvarchar, ImageUrl:nvarchar, Description:nvarchar, Ref_Category_ID:bigint, categoryName:nvarchar, Ref_Topic_ID:bigint, TopicName:nvarchar, CompetencyType:nvarchar, CompetencyTypeCode:nvarchar, TrainingUseBy:nvarchar, LearningHours:decimal, CreditHours:decimal, HoursValidate:bit, IsCatalogue:bit, AllBatchAvailable:bit, ApplicableForLNA:bit, IsRequested:bit, ACTIVE_FLAG:bit, CREATED_BY:nvarchar, CREATED_DATETIME:nvarchar, LAST_UPDATED_BY:nvarchar, LAST_UPDATED_DATETIME:nvarchar", ("Ref_Training_ID", 42L)))
                .Add(Table("Ref_Training_ID:bigint, Competency_Code:nvarchar, Competency_Name:nvarchar", new object[] { 42L, "C1", "Driving" }, new object[] { 43L, "C2", "Other" }))
                .Add(Table("Competency_Code:nvarchar, Proficiency_Code:nvarchar, Proficiency_Name:nvarchar", new object[] { "C1", "P1", "Expert" }))
                .Add(One("Ref_Training_ID:bigint, ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue:nvarchar, FieldValue1:nvarchar", ("Ref_Training_ID", 42L)))
                .Add(One("Ref_Training_ID:bigint, ConfigureFrom:nvarchar, EventType:nvarchar, ObjectType:nvarchar, ObjectID:nvarchar, EventCode:uniqueidentifier, EventName:nvarchar, TemplateCode:uniqueidentifier, TemplateName:nvarchar, ReferencePoint:nvarchar, AbsoluteDate:nvarchar, DaysFormDate:int", ("Ref_Training_ID", 7L))));
            var training = Assert.Single(await dal.GetTrainingList("u1", 3));
            // Training 42 is expected to keep one competency with one proficiency and one
            // parameter mapping. Its template list stays empty because the only template row
            // belongs to training 7.
            Assert.Equal(("Driving", "Expert", 1, 0), (training.competency.Single().competencyName, training.competency[0].proficiency.Single().proficiencyName, training.parametersMapping.Count, training.templateMapping.Count));

            Answer("API.ActiveDeactiveTrainings", Table("TrainingID:nvarchar, Response:nvarchar", new object[] { "42", "ACTIVATED" }));
            var switched = Assert.Single(await dal.ActiveDeactiveTrainings("u1", new ClsActiveDeactiveTraining { domainID = 3, trainingIDs = "42", Action = "A" }));
            // The procedure's TrainingID column is expected in trainingIDs.
            Assert.Equal(("42", "ACTIVATED"), (switched.trainingIDs, switched.response));
        }

        /// <summary>
        /// For the modify case, id 42 is returned unchanged, giving TRAININGMODIFIED and four
        /// mapping calls. For an add, a returned 0 gives TRAININGEXISTS and skips every mapping.
        /// </summary>
        [Theory]
        [InlineData(42L, 42L, "TRAININGMODIFIED", 4)]
        [InlineData(0L, 0L, "TRAININGEXISTS", 0)]
        public async Task TheSavedTrainingIdDecidesTheMappingsAndTheOutcomeSentBack(long trainingId, long returned, string outcome, int mappingCalls)
        {
            Empty(TrainingMappings);
            // An empty GetTraining table makes the method return an empty list, while the outcome
            // is still checked through @Response.
            Answer("API.GetTraining", Table(TrainingColumns));
            Answer("API.AddModifyTraining", Scalar(returned));
            Assert.Empty(await dal.GetTraining("u1", NewTraining(trainingId)));
            Assert.Equal(mappingCalls, Db.Calls.Count(c => TrainingMappings.Contains(c.Procedure)));
            Assert.Equal(outcome, Sent("API.GetTraining")["@Response"]);
        }

        [Fact]
        public async Task BannersAreSavedPerFileDetailedListedAndManaged()
        {
            Answer("API.Banner_AddModify", Table("AssignmentModule_Code:uniqueidentifier, AM_Object_Code:uniqueidentifier, Response:nvarchar", new object[] { Code, Code, "BANNERADDED" }));
            // The middle file has an empty path and is expected to be skipped. That leaves two
            // calls and two responses, for a.png and b.png in order.
            var banner = new ClsBannerManagement { ref_Domain_ID = 3, bannerHeader = "Welcome", bannerDescription = "Hello all", bannerFiles = new() { new bannerFiles { bannerFilePath = "a.png", languageID = 1 }, new bannerFiles { bannerFilePath = "" }, new bannerFiles { bannerFilePath = "b.png", languageID = 2 } } };
            var codes = await dal.AddBanner(banner, "u1");
            Assert.Equal(new[] { "BANNERADDED", "BANNERADDED" }, codes.Select(c => c.Response));
            Assert.Equal(new object[] { "a.png", "b.png" }, Db.Calls.Select(c => c.Parameters["@bannerFilePath"]));
            // The expected @LanguageID 2 belongs to b.png, so these values are checked against the
            // last file's call.
            Assert.Equal(("Welcome", 2L, "u1"), ((string)Sent("API.Banner_AddModify")["@bannerHeader"], (long)Sent("API.Banner_AddModify")["@LanguageID"], (string)Sent("API.Banner_AddModify")["@createdBy"]));

            // Two rows for one banner that differ only in file. The misspelled Banner_Descriptiona
            // column is what feeds bannerDescription.
            Answer("API.GEN_BannerDisplay", Table("Ref_Banner_ID:bigint, Banner_Header:nvarchar, Banner_Descriptiona:nvarchar, Banner_Text:nvarchar, CREATED_BY:nvarchar, LAST_UPDATED_BY:nvarchar, Type_Of_Banner:nvarchar, Frequency:nvarchar, DefaultBanner_Status:bit, Banner_FilePath:nvarchar, Banner_ContentType:nvarchar, language_id:bigint, Banner_Status:bit",
                new object[] { 5L, "Welcome", "Hello all", "t", "u1", "u1", "TOP", "DAILY", true, "a.png", "image", 1L, true }, new object[] { 5L, "Welcome", "Hello all", "t", "u1", "u1", "TOP", "DAILY", true, "b.png", "image", 2L, false }));
            var details = await dal.GetBannerDetails(5, 3);
            Assert.Equal(2, details.Count);
            Assert.Equal(new[] { "a.png", "b.png" }, details[0].bannerFiles.Select(f => f.bannerFilePath));
            Assert.Equal("Hello all", details[0].bannerDescription);
            // Two details come back, one per row, and each is expected to list both files. Each
            // bit status is turned into the string "True" or "False".
            Assert.All(details, d => Assert.Equal(new[] { "True", "False" }, d.bannerFiles.Select(f => f.bannerStatus)));
            Assert.Equal(5L, Sent("API.GEN_BannerDisplay")["@Ref_Banner_ID"]);

            Answer("API.GetBanner_List", One("RefBannerID:bigint, BannerHeader:nvarchar, BannerFilePath:nvarchar, BannerContentType:nvarchar, BannerText:nvarchar, BannerStatus:nvarchar, type_of_banner:nvarchar, Frequency:nvarchar, Default_Status:bit", ("RefBannerID", 5L)));
            Assert.Equal((5L, "type_of_banner"), (await dal.getBannerList(3)).Select(b => (b.refBannerID, b.typeOfbanner)).Single());
            // The lookup key includes a trailing space, and it has to match the sent parameter
            // name exactly.
            Assert.Equal(3L, Db.Calls.Single().Parameters["@Ref_Domain_ID "]);

            Answer("API.ManageBanner", Table("Name:nvarchar, Response:nvarchar", new object[] { "Welcome", "DELETED" }));
            var managed = Assert.Single(await dal.ManageBanner("u1", new ClsManageBanner { DomainID = 3, BannerIDs = "5", Action = "DELETE" }));
            // The returned Name column is expected in BannerIDs, and the ids are sent as
            // @BannerID.
            Assert.Equal(("Welcome", "DELETED"), (managed.BannerIDs, managed.Response));
            Assert.Equal("5", Sent("API.ManageBanner")["@BannerID"]);
        }

        /// <summary>
        /// '%' in the header or '@' in the description alone causes a refusal before any call.
        /// </summary>
        [Theory]
        [InlineData("Sale 50%", "Hello")]
        [InlineData("Welcome", "Mail us @ home")]
        public async Task ABannerWithASpecialCharacterIsRefusedWithoutACall(string header, string description)
        {
            Answer("API.Banner_AddModify");
            var codes = await dal.AddBanner(new ClsBannerManagement { bannerHeader = header, bannerDescription = description, bannerFiles = new() { new bannerFiles { bannerFilePath = "a.png" } } }, "u1");
            Assert.Equal("INVALIDINPUT", Assert.Single(codes).Response);
            Assert.Empty(Db.Calls);
        }

        /// <summary>
        /// A returned 0 means the consent already exists, and no versions are saved. Otherwise
        /// adding (id 0) and updating (id 7) both save each of the two versions under the returned
        /// id 7.
        /// </summary>
        [Theory]
        [InlineData(0L, 7L, "CONSENTADDED", 2)]
        [InlineData(7L, 7L, "CONSENTUPDATED", 2)]
        [InlineData(7L, 0L, "CONSENTEXISTS", 0)]
        public async Task AConsentIsSavedWithItsVersionsUnderTheReturnedId(long consentId, long returned, string outcome, int versionCalls)
        {
            Answer("API.AddModifyConsentVersion");
            Answer("API.AddModifyConsent", Scalar(returned));
            var consent = new ClsConsent { Ref_Domain_ID = 3, Ref_Consent_ID = consentId, ConsentFor = "COOKIES", IsActive = true, Versions = new() { new ClsConsentVersion { Ref_Language_ID = 1, PPRTime = 30 }, new ClsConsentVersion { Ref_Language_ID = 2 } } };
            Assert.Equal(outcome, await dal.AddModifyConsent("u1", consent));
            // The IsActive flag is sent as the number 1, not as a bool.
            Assert.Equal(1L, Sent("API.AddModifyConsent")["@IsActive"]);
            Assert.Equal(versionCalls, Db.Calls.Count(c => c.Procedure == "API.AddModifyConsentVersion"));
            if (versionCalls > 0)
                Assert.Equal((7L, (short)30), ((long)Db.Calls[1].Parameters["@Ref_Consent_ID"], (short)Db.Calls[1].Parameters["@PPRTime"]));
        }

        [Fact]
        public async Task ConsentsAreReadWithTheirVersions()
        {
            // The version for consent 8 is expected to be dropped, since versions attach by
            // Ref_Consent_ID and only consent 7 is returned.
            Db.SetAnswer("API.GetConsentDetails", new StubAnswer()
                .Add(One("Ref_Consent_ID:bigint, ConsentFor:nvarchar, LastVersionDate:nvarchar, RequireToUseSite:bit, IsActive:bit", ("Ref_Consent_ID", 7L)))
                .Add(Table("Ref_Consent_ID:bigint, Ref_ConsentVersion_ID:bigint, Ref_Language_ID:bigint, Language_Name:nvarchar, ConsentType:nvarchar, ConsentTitle:nvarchar, PolicyStatement:nvarchar, ConsentStatement:nvarchar, ConsentLabel:nvarchar, VersionNo:int, PPRTime:int, IsDefault:bit, IsActive:bit",
                    new object[] { 7L, 70L, 1L, "English", "T", "Cookies", "P", "S", "L", 3, 30, true, true }, new object[] { 8L, 80L, 1L, "English", "T", "Other", "P", "S", "L", 1, 0, true, true })));
            Db.ClearCalls();
            var consent = Assert.Single(await dal.GetConsentDetails("u1", 3));
            Assert.True(consent.IsActive);
            Assert.Equal(("Cookies", 3, 30), consent.Versions.Select(v => (v.ConsentTitle, v.VersionNo, v.PPRTime)).Single());
            Assert.Equal(3L, Sent("API.GetConsentDetails")["@Ref_Domain_ID"]);
        }

        [Fact]
        public async Task SplashScreensAreSavedDetailedListedAndSwitched()
        {
            Answer("API.AddModifySplash", Table("AssignmentModule_Code:uniqueidentifier, AM_Object_Code:uniqueidentifier, Response:nvarchar", new object[] { Code, Code, "SPLASHADDED" }));
            // PPRTime goes to the procedure as a short and FullScreen as a bool.
            Assert.Equal("SPLASHADDED", Assert.Single(await dal.AddModifySplash("u1", new ClsSplash { domain_ID = 3, splashName = "Hi", PPRTime = 20, fullScreen = true })).Response);
            Assert.Equal(("Hi", (short)20, true), ((string)Sent("API.AddModifySplash")["@SplashName"], (short)Sent("API.AddModifySplash")["@PPRTime"], (bool)Sent("API.AddModifySplash")["@FullScreen"]));

            const string columns = "Ref_Splash_ID:bigint, SplashName:nvarchar, SplashType:nvarchar, UploadType:nvarchar, SplashExpiry:nvarchar, Frequency:nvarchar, SplashText:nvarchar, IsSplashMandatory:bit, IsConfete:bit, Status:bit";
            Answer("API.GetSplashDetails", One(columns + ", UploadAttachment:nvarchar, PPRTime:int", ("PPRTime", 20)));
            var details = Assert.Single(await dal.GetSplashDetails("u1", 3, 11));
            // The details read UploadAttachment straight from its own column. The id 11 is sent as
            // a long @SplashID.
            Assert.Equal((20, "UploadAttachment"), (details.PPRTime, details.uploadAttachment));
            Assert.Equal(11L, Sent("API.GetSplashDetails")["@SplashID"]);

            Answer("API.GetSplashList", One(columns + ", FilePath:nvarchar, ViewMode:nvarchar, FullScreen:bit"));
            var listed = Assert.Single(await dal.GetSplashList("u1", 3));
            // The list result has no UploadAttachment or PPRTime column. uploadAttachment is
            // expected from FilePath and PPRTime stays 0.
            Assert.Equal(("FilePath", "ViewMode", 0), (listed.uploadAttachment, listed.viewMode, listed.PPRTime));

            Answer("API.ActiveDeactiveSplash", Table("Response:nvarchar", new object[] { "DEACTIVATED" }));
            Assert.Equal("DEACTIVATED", Assert.Single(await dal.ActiveDeactiveSplash("u1", new ClsManageSplash { domainID = 3, splashIDs = "11", action = "D" })).response);
            Assert.Equal("11", Sent("API.ActiveDeactiveSplash")["@SplashIDs"]);
        }

        [Fact]
        public async Task AContentTypeIsSaved()
        {
            Answer("API.AddModifyContentType", Table("Ref_ContentType_ID:bigint, ContentType:nvarchar, IsActive:bit, Response:nvarchar", new object[] { 12L, "Video", true, "ADDED" }));
            var type = Assert.Single(await dal.AddModifyContentType("u1", new ClsContentType { DomainID = 3, ContentType = "Video", Action = "ADD", IsActive = true }));
            Assert.Equal((12L, "ADDED"), (type.ContentTypeID, type.Response));
            Assert.Equal(("Video", "ADD"), ((string)Sent("API.AddModifyContentType")["@ContentType"], (string)Sent("API.AddModifyContentType")["@Action"]));
        }

        [Fact]
        public async Task ABlogIsSaved()
        {
            Answer("API.AddModifyBlog", One("Ref_Blog_ID:bigint, Title:nvarchar, Content:nvarchar, ImageUrl:nvarchar, LinkUrl:nvarchar, AuthorName:nvarchar, PublishedDate:nvarchar, ExtraInfo:nvarchar, IsActive:bit, Response:nvarchar", ("Ref_Blog_ID", 13L), ("Response", "BLOGADDED")));
            var blog = Assert.Single(await dal.AddModifyBlog("u1", new ClsBlogs { DomainID = 3, Title = "News", PublishedDate = "2026-01-02", IsActive = true }));
            // Title reads its column's default text, so the answer row, not the request, fills it.
            // PublishedDate is sent as the same string it was given.
            Assert.Equal((13L, "BLOGADDED", "Title"), (blog.BlogID, blog.Response, blog.Title));
            Assert.Equal(("News", "2026-01-02"), ((string)Sent("API.AddModifyBlog")["@Title"], (string)Sent("API.AddModifyBlog")["@PublishedDate"]));
        }
    }
}
