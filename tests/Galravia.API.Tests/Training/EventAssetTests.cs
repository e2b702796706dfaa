/*
 * Exercises the event and asset data layers over stubbed stored procedures. The tests check mapped
 * results, forwarded parameters and the status codes that the save methods derive. Saving an event
 * takes two steps. The event procedure returns an ID, and only a positive ID leads to one
 * moderator call per moderator, each carrying that ID. Messages from the moderator calls replace
 * the status text. Asset saves derive their status from the returned count together with the ID
 * the caller supplied.
 */
using Galravia.API.DataAccessLayer.Admin.Asset;
using Galravia.API.DataAccessLayer.Admin.EventManagement;
using Galravia.API.Entity.Admin.Asset;
using Galravia.API.Entity.Admin.EventManagement;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Events with their moderators, and the asset library: default images, repository rules, integration filters.
    /// </summary>
    public class EventAssetTests
    {
        private readonly EventDataAccessLayer events = Create<EventDataAccessLayer>();
        private readonly AssetDataAccessLayer assets = Create<AssetDataAccessLayer>();

        /// <summary>
        /// Event detail rows form the first result set of GetEventDetails; moderators come in a
        /// second set and are joined to their event by Ref_Event_ID.
        /// </summary>
        private const string EventDetail = "Ref_Event_ID:bigint, Ref_Training_ID:bigint, Ref_Location_ID:bigint, EventName, EventType, StartDateTime, EndDateTime, EventAgenda, PatternType, PatternInterval:int, PatternIndex, DaysOfWeek, DayOfMonth:int, MonthOfYear:int, NoOfOccurrences:int, PatternEndDate, SkipHolidays:bit, CancellationReason, Others, IsActive:bit, EditAllow";
        private const string Moderator = "Ref_Event_ID:bigint, Ref_Moderator_ID:bigint, ModeratorCode, ModeratorType, JobProfile, Ref_Role_ID:bigint";

        /// <summary>
        /// Builds an event in domain 3 at location 4, Hall A, with one Host moderator of role 2 for
        /// each code given. The id decides between add and update in the save tests.
        /// </summary>
        private static ClsEventDetails Event(long id, params string[] moderators) => new ClsEventDetails
        {
            Ref_Domain_ID = 3, Ref_Event_ID = id, Ref_Location_ID = 4, LocationName = "Hall A", EventName = "Kick-off", DayOfMonth = 15, MonthOfYear = 6,
            ModeratorDetails = moderators.Select(m => new ClsEventModeratorDetails { ModeratorCode = m, ModeratorType = "Host", Ref_Role_ID = 2 }).ToList(),
        };

        [Fact]
        public async Task EventsAreListedDetailedSavedWithModeratorsAndManaged()
        {
            Answer("API.GetEventList", One("Ref_Event_ID:bigint, TrainingName, LocationName, EventType, EventName, StartDateTime, EndDateTime, IsActive:bit", ("EventName", "Kick-off")));
            Assert.Equal("Kick-off", Assert.Single(await events.GetEventList("u1", 3)).EventName);
            Assert.Equal(3L, Sent("API.GetEventList")["@Ref_Domain_ID"]);

            // Each event carries only its own moderators.
            Answer("API.GetEventDetails", Many(EventDetail, Fill(EventDetail, ("Ref_Event_ID", 7L), ("Ref_Location_ID", 4L), ("DayOfMonth", 15)), Fill(EventDetail, ("Ref_Event_ID", 8L))),
                Many(Moderator, Fill(Moderator, ("Ref_Event_ID", 7L), ("ModeratorCode", "m1")), Fill(Moderator, ("Ref_Event_ID", 9L))));
            // Moderator m1 belongs to event 7, while the moderator for event 9 matches no listed
            // event and is dropped.
            var detailed = await events.GetEventDetails("u1", 3, 7);
            Assert.Equal((4L, 15, "m1"), (detailed[0].Ref_Location_ID, detailed[0].DayOfMonth, Assert.Single(detailed[0].ModeratorDetails).ModeratorCode));
            // Event 8 gets an empty moderator list, not null.
            Assert.Empty(detailed[1].ModeratorDetails);
            Assert.Equal(7L, Sent("API.GetEventDetails")["@EventID"]);

            // The event procedure answers with the new ID 42, and the moderator procedure gets an
            // empty answer, so it returns no messages.
            Answer("API.AddModifyEventDetails", Table("ID:bigint", new object[] { 42L }));
            Db.SetAnswer("API.AddModifyModeratorDetails", new SqlServerStub.StubAnswer());
            // Id 0 going in with 42 coming back gives EVENTADDED, and the third argument, true,
            // becomes IsFromExcel on each moderator call.
            Assert.Equal("EVENTADDED", await events.AddModifyEventDetails("u1", Event(0, "m1", "m2"), true));
            var sent = Sent("API.AddModifyEventDetails");
            // The location id, day and month go out as strings, not numbers.
            Assert.Equal(("4", "15", "6", "Kick-off"), (sent["@Ref_Location_ID"], sent["@DayOfMonth"], sent["@MonthOfYear"], sent["@EventName"]));
            var moderators = Db.Calls.Where(c => c.Procedure == "API.AddModifyModeratorDetails").Select(c => c.Parameters).ToList();
            // There is one moderator call per moderator, in list order, each carrying the ID the
            // event procedure returned rather than the 0 the event was built with.
            Assert.Equal(new[] { ("m1", 42L, true), ("m2", 42L, true) }, moderators.Select(p => ((string)p["@ModeratorCode"], (long)p["@Ref_Event_ID"], (bool)p["@IsFromExcel"])));

            Answer("API.ManageEvent", Table("Name:nvarchar, Response:nvarchar", new object[] { "Kick-off", "DELETED" }));
            // The returned Name column is read into EventIDs, and Response is kept as is.
            var managed = Assert.Single(await events.ManageEvent("u1", new ClsManageEvent { Ref_Domain_ID = 3, EventIDs = "7,8", Action = "DELETE" }));
            Assert.Equal(("Kick-off", "DELETED"), (managed.EventIDs, managed.Response));
            Assert.Equal(("7,8", "DELETE"), (Sent("API.ManageEvent")["@EventIDs"], Sent("API.ManageEvent")["@Action"]));
        }

        /// <summary>
        /// The returned ID and the event's own id pick the text. Returned 5 with id 5 means an
        /// update, -1 reports a location time clash, -2 reports a missing location, and 0 means the
        /// event already exists. Both messages name the event and its location.
        /// </summary>
        [Theory]
        [InlineData(5L, 5L, "EVENTUPDATED")]
        [InlineData(-1L, 0L, "\n In Event 'Kick-off'  Location 'Hall A' can not have 2 events at the same date & time or conflicting time on same day")]
        [InlineData(-2L, 0L, "\n In Event 'Kick-off' Localtion 'Hall A' does not exist")]
        [InlineData(0L, 0L, "EVENTEXISTS")]
        public async Task AnEventSaveAnswersByTheReturnedIdAndWritesModeratorsOnlyWhenSaved(long returned, long id, string expected)
        {
            Answer("API.AddModifyEventDetails", Table("ID:bigint", new object[] { returned }));
            Db.SetAnswer("API.AddModifyModeratorDetails", new SqlServerStub.StubAnswer());
            Assert.Equal(expected, await events.AddModifyEventDetails("u1", Event(id, "m1")));
            // Moderators are written only when the returned ID is above zero: one call for 5, and
            // none for -1, -2 or 0.
            Assert.Equal(returned > 0 ? 1 : 0, Db.Calls.Count(c => c.Procedure == "API.AddModifyModeratorDetails"));
        }

        [Fact]
        public async Task ModeratorMessagesReplaceTheEventCode()
        {
            Answer("API.AddModifyEventDetails", Table("ID:bigint", new object[] { 42L }));
            // Every moderator call answers with a NOT A USER message.
            Db.SetAnswer("API.AddModifyModeratorDetails", new SqlServerStub.StubAnswer().Add(Table("Message:nvarchar", new object[] { "NOT A USER" })));
            // Each message is appended after a space and a newline, and the result replaces
            // EVENTADDED, so two moderators give the message twice.
            Assert.Equal(" \nNOT A USER \nNOT A USER", await events.AddModifyEventDetails("u1", Event(0, "m1", "m2")));
        }

        [Fact]
        public async Task DefaultImagesAreSavedListedAndManaged()
        {
            // A count of 1 for a new image (id 0) gives LIIMAGEADDED.
            Answer("API.AddModifyLIImageMapping", Table("Count:bigint", new object[] { 1L }));
            Assert.Equal("LIIMAGEADDED", await assets.AddModifyLIImageMapping("u1", new ClsLIImage { Ref_Domain_ID = 3, ImageUrl = "a.png", ImageWidth = 640, AltText = "logo" }));
            var sent = Sent("API.AddModifyLIImageMapping");
            // The unset image height is sent as DBNull, while the width 640 goes out as a long and
            // the id as 0.
            Assert.Equal((0L, "a.png", 640L, DBNull.Value, "logo"), (sent["@LIImageID"], sent["@ImageUrl"], sent["@ImageWidth"], sent["@ImageHeight"], sent["@AltText"]));

            const string image = "Ref_LIDefaultImage_ID:bigint, ObjectType, ImageUrl, Extension, ImageTag, IsSaveToLibrary:bit, IsSaveToGlobalLibrary:bit, IsActive:bit, FileName, FileSize, FileType, UserFullName, UploadedDate:datetime, AssetType, IsResolutionMatch:bit, ImageWidth:bigint, ImageHeight:bigint, User_Photo, AltText, ImgThumbnail, VideoThumbnail";
            // ImageHeight is null in the row and stays null on the mapped image.
            Answer("API.GetLIImageList", One(image, ("Ref_LIDefaultImage_ID", 12L), ("ImageTag", "brand"), ("ImageHeight", null)));
            var listed = Assert.Single(await assets.GetLIImageList("u1", 3, true));
            // Ref_LIDefaultImage_ID maps to Ref_LIImage_Id, ImageTag to Tags and User_Photo to
            // UserPhoto. The width of 1 and the text User_Photo are what the row builder put in
            // the cells this test left unset.
            Assert.Equal((12L, "brand", 1L, null, "User_Photo"), (listed.Ref_LIImage_Id, listed.Tags, listed.ImageWidth, listed.ImageHeight, listed.UserPhoto));
            Assert.Equal(true, Sent("API.GetLIImageList")["@IsAdmin"]);

            Answer("API.ManageLIImageMapping", Table("Name:nvarchar, Response:nvarchar", new object[] { "a.png", "DELETED" }));
            // The IDs string is sent as @LIImageIDs, and the returned Name is read into
            // LIDefaultImageIDs.
            var managed = Assert.Single(await assets.ManageLIImage("u1", new ClsManageLIImage { Ref_Domain_ID = 3, LIDefaultImageIDs = "12", Action = "DELETE" }));
            Assert.Equal(("a.png", "DELETED"), (managed.LIDefaultImageIDs, managed.Response));
            Assert.Equal("12", Sent("API.ManageLIImageMapping")["@LIImageIDs"]);
        }

        [Fact]
        public async Task RepositoryRulesAreReadSavedAndManaged()
        {
            const string config = "Id:bigint, CategoryName, CategoryIdentifier, IsDominReference:bit, IsSaveToLibrary:bit, Height:bigint, Width:bigint, maxImageSize:decimal, maxAudioSize:decimal, maxVideoSize:decimal, maxDocumentSize:decimal, IsfloatImageSize:bit, ExtensionAllowed, IsAuthorInfoDisplay:bit, IsActive:bit, IsUsed:bit";
            // Id becomes Ref_AssetRepoConfig_Id, a null Width stays null, and the decimal video
            // limit 50.5 is kept exactly.
            Answer("API.USP_GetAssetRepositoryConfiguration", One(config, ("Id", 6L), ("Width", null), ("maxVideoSize", 50.5m), ("ExtensionAllowed", ".png,.jpg")));
            var rule = Assert.Single(await assets.GetAssetRepositoryConfig(3, false));
            Assert.Equal((6L, null, 50.5m, ".png,.jpg"), (rule.Ref_AssetRepoConfig_Id, rule.Width, rule.maxVideoSize, rule.ExtensionAllowed));
            Assert.Equal(false, Sent("API.USP_GetAssetRepositoryConfiguration")["@IsAdmin"]);

            Answer("API.USP_AddModifyAssetRepositoryConfig", Table("Count:bigint", new object[] { 1L }));
            // Existing id 6 with a count of 1 gives ASSETCONFIGURATIONUPDATED.
            Assert.Equal("ASSETCONFIGURATIONUPDATED", await assets.AddModifyAssetRepositoryMapping("u1", new ClsAssetRepoConfig { Ref_AssetRepoConfig_Id = 6, Ref_Domain_Id = 3, CategoryName = "Banner", maxImageSize = 2.5m, Flag = "U" }));
            var sent = Sent("API.USP_AddModifyAssetRepositoryConfig");
            // The unset maxAudioSize is sent as DBNull, while the category name, Flag and domain
            // id pass through.
            Assert.Equal(("Banner", 2.5m, DBNull.Value, "U", 3L), (sent["@CategoryName"], sent["@maxImageSize"], sent["@maxAudioSize"], sent["@Flag"], sent["@Ref_Domain_Id"]));

            Answer("API.ManageAssetRepositoryConfig", Table("Name:nvarchar, Response:nvarchar", new object[] { "Banner", "DEACTIVATED" }));
            // Name comes back in IDs, and Response is kept as is.
            var managed = Assert.Single(await assets.ManageAssetRepositoryConfig("u1", new ClsManageAssetRepositoryConfig { Ref_Domain_ID = 3, IDs = "6", Action = "D" }));
            Assert.Equal(("Banner", "DEACTIVATED"), (managed.IDs, managed.Response));
            Assert.Equal(("6", "D"), (Sent("API.ManageAssetRepositoryConfig")["@IDs"], Sent("API.ManageAssetRepositoryConfig")["@Action"]));
        }

        /// <summary>
        /// Count 1 with id 0 adds, and count 1 with a positive id updates. A count of 0 or a
        /// negative id gives an empty string from both savers. For an add, the repository saver
        /// says DONE where the image saver says ADDED.
        /// </summary>
        [Theory]
        [InlineData(1L, 0L, "LIIMAGEADDED", "ASSETCONFIGURATIONDONE")]
        [InlineData(1L, 6L, "LIIMAGEUPDATED", "ASSETCONFIGURATIONUPDATED")]
        [InlineData(0L, 6L, "", "")]
        [InlineData(1L, -1L, "", "")]
        public async Task AnAssetSaveAnswersByTheCountAndTheGivenId(long count, long id, string image, string rule)
        {
            Answer("API.AddModifyLIImageMapping", Table("Count:bigint", new object[] { count }));
            Assert.Equal(image, await assets.AddModifyLIImageMapping("u1", new ClsLIImage { Ref_LIImage_Id = id }));
            Answer("API.USP_AddModifyAssetRepositoryConfig", Table("Count:bigint", new object[] { count }));
            Assert.Equal(rule, await assets.AddModifyAssetRepositoryMapping("u1", new ClsAssetRepoConfig { Ref_AssetRepoConfig_Id = id }));
            // The caller's id is sent unchanged as @AssetConfigId, including -1.
            Assert.Equal(id, Sent("API.USP_AddModifyAssetRepositoryConfig")["@AssetConfigId"]);
        }

        [Fact]
        public async Task IntegrationFiltersAreGroupedByAsset()
        {
            // The first set lists the assets, and the second lists the filter options for each
            // asset.
            Answer("API.USP_GetIntegrationPlatformFilters", Many("AssetName", new object[] { "Course" }, new object[] { "Video" }),
                Many("AssetName, ParameterName, OptionValue", new object[] { "Course", "Level", "Beginner" }, new object[] { "Course", "Level", "Expert" }));
            var filters = await assets.GetIntegrationPlatformFilters("Udemy", 3);
            // Options are grouped under the asset whose AssetName they carry, in row order. Video
            // has no options and gets an empty list.
            Assert.Equal(new[] { "Beginner", "Expert" }, filters[0].filters.Select(f => f.OptionValue));
            Assert.Empty(filters[1].filters);
            // The integration name and the domain id are forwarded.
            Assert.Equal(("Udemy", 3L), (Sent("API.USP_GetIntegrationPlatformFilters")["@IntegrationName"], Sent("API.USP_GetIntegrationPlatformFilters")["@Ref_Domain_ID"]));
        }
    }
}
