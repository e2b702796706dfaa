/*
 * Tests SharedDataAccessLayer against the SQL Server stub. Each test answers a stored procedure
 * with canned result sets, calls one data-access method, and checks both how columns map onto the
 * returned objects and which parameters the call sent. Several tables in one Answer stand for the
 * procedure's result sets in order, and Sent reads back the parameters of the named procedure's
 * call. Db also lets a test remove an answer or clear the recorded calls, which the failure cases
 * below rely on.
 */
using System.Data;
using Galravia.API.DataAccessLayer.Shared;
using Galravia.API.Entity.Shared;
using Galravia.API.Security;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.Domains.DomainSettingTests;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Domains
{
    /// <summary>
    /// The shared lookups of the learner side, built as the start builds them, against the SQL Server stand-in.
    /// </summary>
    public class SharedTests
    {
        /// <summary>
        /// One data-access object per test instance, made by the shared Create helper.
        /// </summary>
        private readonly SharedDataAccessLayer dal = Create<SharedDataAccessLayer>();

        /// <summary>The eight result sets of a global search, one row each, in the procedure's order.</summary>
        internal static StubResultSet[] SearchResults() => new[]
        {
            Table("AssignmentID:bigint, AssignmentVersionNo:int, Ref_Course_ID:bigint, Ref_Topic_ID:bigint, Topic_Name:nvarchar, CourseLevel:nvarchar, Course_Type:nvarchar, Course_ID:nvarchar, Course_Name:nvarchar, ProviderName:nvarchar, AuthorName:nvarchar, ThumbnailURL:nvarchar, Description:nvarchar, IsCatalogue:bit, IsEnroll:bit",
                new object[] { 1L, 1, 11L, 5L, "Safety", "Basic", "SCORM", "C-11", "Fire Safety", "Acme", "Asha", null, null, true, false }),
            Table("AssignmentID:bigint, AssignmentVersionNo:int, Ref_Assestment_ID:bigint, Ref_Topic_ID:bigint, Topic_Name:nvarchar, Assessment_Name:nvarchar, AssessmentSequence:nvarchar, ThumbnailURL:nvarchar, Description:nvarchar, IsCatalogue:bit, IsEnroll:bit",
                new object[] { 2L, 1, 21L, 5L, "Safety", "Fire Quiz", "1", null, null, false, true }),
            Table("Ref_Document_ID:bigint, Ref_DocumentVersionLog_ID:bigint, Ref_Topic_ID:bigint, DocumentCategory:nvarchar, Topic_Name:nvarchar, DocumentID:nvarchar, Document_Name:nvarchar, Doc_Type:nvarchar, DocumentURL:nvarchar, DocumentDescription:nvarchar, VersionNo:int, LastVersionDate:nvarchar, ThumbnailURL:nvarchar, DocumentSize:nvarchar, PageLocation:int, DownloadCount:int, IsDownloaded:int",
                new object[] { 31L, 32L, 5L, "Manual", "Safety", "D-31", "Fire Manual", "PDF", "/fire.pdf", "Manual", 2, "2025-01-01", null, "1 MB", 0, 7, 1 }),
            Table("Ref_UserLPMap_ID:bigint, REF_LP_ID:bigint, LearningPathID:nvarchar, LearningPath_Name:nvarchar, ExpiryDate:nvarchar, ThumbnailURL:nvarchar, Description:nvarchar, StepInfo:nvarchar, IsCatalogue:bit, IsEnroll:bit, NoOfSteps:int",
                new object[] { 41L, 42L, "LP-42", "Fire Path", null, null, null, "3 steps", true, true, 3 }),
            Table("Ref_TrainingBatch_ID:bigint, BatchID:nvarchar, BatchName:nvarchar, TrainingName:nvarchar, Category_Name:nvarchar, SessionName:nvarchar, SessionStartDate:nvarchar, StartTime:nvarchar, SessionEndDate:nvarchar, EndTime:nvarchar, UserStatus:nvarchar, ManagerStatus:nvarchar, TrainingFor:nvarchar, ProviderName:nvarchar",
                new object[] { 51L, "B-51", "March", "Fire Drill", "Safety", "Day 1", "2025-03-01", "10:00", "2025-03-01", "12:00", "ENROLLED", "APPROVED", "ALL", "Acme" }),
            Table("Ref_QuestionAnswer_ID:bigint, Ref_FAQTopic_ID:bigint, FAQTopic_Name:nvarchar, FAQ_Question:nvarchar, FAQ_Answer:nvarchar, Question_SequenceNo:int",
                new object[] { 61L, 6L, "Safety", "Where is the exit?", "Left", 1 }),
            Table("Ref_Post_Id:bigint, Post_Title:nvarchar, Post_Description:nvarchar, Hashtags:nvarchar, Posted_By:nvarchar, Posted_On:datetime, TotalReply:int, IsLiked:bit, IsFlagged:bit, User_Photo:nvarchar, PostType:nvarchar, IsCourseAffiliated:bit",
                new object[] { 71L, "Fire drill tips", "Stay calm", "#fire", "Asha", new DateTime(2025, 3, 2), 4, true, false, null, "TEXT", false }),
            Table("Ref_Forum_ID:bigint, ForumName:nvarchar, Topic_Name:nvarchar, TotalMembers:nvarchar, TotalPost:nvarchar, Filepath:nvarchar, IsCourseAffiliated:bit",
                new object[] { 81L, "Safety Forum", "Safety", "12", "40", null, true }),
        };

        [Fact]
        public async Task GlobalSearchAndMostSearchedTextAreRead()
        {
            // Only the course result set is answered. The search still fills the course list and
            // leaves every other kind empty instead of failing.
            Answer("API.GlobalSearchObjects", SearchResults()[0]);
            var found = await dal.GlobalSearch("u1", new ClsGlobalSearchFilter { Ref_Domain_ID = 2, ObjectsType = "ALL", Keyword = "fire", CouponCode = "" });
            Assert.Equal("Fire Safety", Assert.Single(found.ElearnObjects).Course_Name);
            Assert.Empty(found.ForumObjects);
            // The filter's Keyword goes out as @Keywords, and the domain id 2 goes out as a long.
            Assert.Equal(("fire", "ALL", 2L), ((string)Sent("API.GlobalSearchObjects")["@Keywords"], (string)Sent("API.GlobalSearchObjects")["@ObjectsType"], (long)Sent("API.GlobalSearchObjects")["@Ref_Domain_ID"]));

            // The two columns map to UserMostSearchedText and DomainMostSearchedText.
            Answer("API.GetUserMostSearchedText", Table("UserSearchText:nvarchar, DomainSearchText:nvarchar", new object[] { "fire", "safety" }));
            var text = Assert.Single(await dal.GetUserMostSearchedText("u1", 2, "USER"));
            Assert.Equal(("fire", "safety"), (text.UserMostSearchedText, text.DomainMostSearchedText));
            // The third argument is passed through as @SearchedBy.
            Assert.Equal("USER", Sent("API.GetUserMostSearchedText")["@SearchedBy"]);
        }

        [Fact]
        public async Task GlobalSearchMapsEachResultSetByItsPosition()
        {
            // All eight sets are answered, in the procedure's order: course, assessment, library,
            // learning path, training, FAQ, post, forum.
            Answer("API.GlobalSearchObjects", SearchResults());
            var found = await dal.GlobalSearch("u1", new ClsGlobalSearchFilter { Ref_Domain_ID = 2, Keyword = "fire" });
            // Sets map by position, and columns map onto differently spelled properties:
            // ProviderName to providerName, AuthorName to authorName.
            Assert.Equal((11L, "Acme", "Asha"), (found.ElearnObjects[0].Ref_Course_ID, found.ElearnObjects[0].providerName, found.ElearnObjects[0].authorName));
            // The column spelled Ref_Assestment_ID fills the property Ref_Assessment_ID.
            Assert.Equal(21L, found.AssessmentObjects[0].Ref_Assessment_ID);
            // Library rows take DocumentURL as URL, DocumentDescription as Description and
            // VersionNo as Version_No.
            Assert.Equal(("/fire.pdf", "Manual", 2), (found.LibraryObjects[0].URL, found.LibraryObjects[0].Description, found.LibraryObjects[0].Version_No));
            // The learning path's Ref_UserLPMap_ID (41) fills AssignmentID, next to REF_LP_ID
            // (42).
            Assert.Equal((41L, 42L), (found.LearningPathObjects[0].AssignmentID, found.LearningPathObjects[0].REF_LP_ID));
            Assert.Equal("Safety", found.TrainingObjects[0].CategoryName);
            // FAQ rows take Ref_FAQTopic_ID as Ref_Topic_ID and FAQTopic_Name as Topic_Name.
            Assert.Equal((6L, "Safety"), (found.FAQObjects[0].Ref_Topic_ID, found.FAQObjects[0].Topic_Name));
            // A datetime column stays a DateTime in Posted_On.
            Assert.Equal((71L, "Asha", new DateTime(2025, 3, 2)), (found.PostObjects[0].Ref_Post_ID, found.PostObjects[0].Posted_by, found.PostObjects[0].Posted_On));
            Assert.Equal("Safety Forum", found.ForumObjects[0].ForumName);

            // Fewer result sets, or empty ones, leave the later kinds empty rather than failing.
            Answer("API.GlobalSearchObjects", SearchResults()[0], Table("AssignmentID:bigint"));
            // A filter left at its defaults is accepted.
            found = await dal.GlobalSearch("u1", new ClsGlobalSearchFilter());
            Assert.Single(found.ElearnObjects);
            Assert.All(new System.Collections.IList[] { found.AssessmentObjects, found.LibraryObjects, found.LearningPathObjects, found.TrainingObjects, found.FAQObjects, found.PostObjects, found.ForumObjects }, Assert.Empty);
        }

        [Fact]
        public async Task ALearningObjectIsDescribedForAUser()
        {
            Answer("API.GetObjectBasicDetails", Table("ObjectName:nvarchar, ObjectStatus:nvarchar", new object[] { "Fire Safety", "ACTIVE" }));
            // The rows come back as JSON text, so the first element's ObjectName is read straight
            // from the array.
            Assert.Equal("Fire Safety", (string)JArray.Parse(await dal.GetObjectBasicDetails("u1", 2, 11, "COURSE"))[0]["ObjectName"]);
            // The numeric object id 11 is sent as the string "11".
            Assert.Equal("11", Sent("API.GetObjectBasicDetails")["@ObjectID"]);
            Answer("API.GetObjectBasicDetails", Table("ObjectName:nvarchar"));
            // An answer with no rows gives an empty string, not an empty JSON array.
            Assert.Equal("", await dal.GetObjectBasicDetails("u1", 2, 12, "COURSE"));

            Answer("API.GetUserLIObjectLastActionDetails", Table("ObjectScore:nvarchar, ObjectStatus:nvarchar, LinkObjectStatus:nvarchar, LinkObjectAttempts:nvarchar, ObjectFeedbackStatus:nvarchar, ObjectTotalAccessTime:nvarchar, ObjectLastAccessedDate:nvarchar, ObjectCompletionDate:nvarchar, ObjectAvailibility:nvarchar, ObjectExtraDetails:nvarchar",
                new object[] { "80", "COMPLETED", "PASSED", "1", "DONE", "00:30", "2025-03-01", "2025-03-01", "AVAILABLE", null }));
            var last = Assert.Single(await dal.GetUserLIObjectLastActionDetails("u1", 2, 11, "COURSE", "Score"));
            Assert.Equal(("80", "COMPLETED"), (last.ObjectScore, last.ObjectStatus));
            // The object id goes out as the string "11" in @LIObjectID.
            Assert.Equal("11", Sent("API.GetUserLIObjectLastActionDetails")["@LIObjectID"]);

            Answer("API.CheckUserContentAvailability", Scalar(true, "bit"));
            // A bit scalar is returned as a bool.
            Assert.True(await dal.CheckUserContentAvailability("u1", 2, "COURSE"));

            Answer("API.GetUserLIObjectParameterData", Table("ParameterIdentifier:nvarchar, ParameterName:nvarchar, ParameterDataName:nvarchar, Description:nvarchar, FieldValue:nvarchar, FieldValue1:nvarchar, Sequence:int, IsField:bit, IsRange:bit, IsCompulsory:bit",
                new object[] { "p1", "Pass mark", "Number", null, "60", "100", 1, true, true, false }));
            var parameter = Assert.Single(await dal.GetUserLIObjectParameterData(2, "COURSE", "11"));
            // ParameterDataName fills ParameterData, and the bit column IsRange becomes true.
            Assert.Equal(("Number", "100", true), (parameter.ParameterData, parameter.FieldValue1, parameter.IsRange));

            Answer("API.GetUserLIObjectParameterValue", Scalar("60"));
            // The scalar comes back inside a result object, read through its response field.
            Assert.Equal("60", (await dal.GetUserLIObjectParameterValue("u1", 2, 9, "11", "21", "COURSE", "Pass mark")).response);
            // The user id 9 goes out as a long, while the link object id stays the string "21".
            Assert.Equal((9L, "21"), ((long)Sent("API.GetUserLIObjectParameterValue")["@UserID"], (string)Sent("API.GetUserLIObjectParameterValue")["@LinkObjectID"]));

            Answer("API.GetUserObjectAssignmentInfo", Table("VersionNo:int, ObjectName:nvarchar, ObjectStatus:nvarchar, AssignmentDate:nvarchar", new object[] { 2, "Fire Safety", "IN PROGRESS", "2025-02-01" }));
            // Only VersionNo and ObjectStatus are checked from the single mapped row.
            Assert.Equal((2, "IN PROGRESS"), (await dal.GetUserObjectAssignmentInfo("u1", 2, "COURSE", 33)).Select(a => (a.VersionNo, a.ObjectStatus)).Single());
            // The assignment id 33 is sent as the string "33".
            Assert.Equal("33", Sent("API.GetUserObjectAssignmentInfo")["@AssignmentID"]);

            Answer("API.GetUserAssignedObjectCompetency", Table("Ref_Module_ID:bigint, ModuleCode:nvarchar, Competency_Type:nvarchar, Competency_Name:nvarchar, Proficiency_Name:nvarchar, Color:nvarchar", new object[] { 11L, "COURSE", "SKILL", "Fire handling", "Expert", "#f00" }));
            var competency = Assert.Single(await dal.GetUserAssignedObjectCompetency("u1", 2, "COURSE"));
            // Ref_Module_ID maps to ObjectID, ModuleCode to ObjectType and Proficiency_Name to
            // ProficiencyName.
            Assert.Equal((11L, "COURSE", "Expert"), (competency.ObjectID, competency.ObjectType, competency.ProficiencyName));

            Answer("API.GetLearningObjectImages", Table("ImageUrl:nvarchar, ImagePixel:nvarchar", new object[] { "/a.png", "200x100" }));
            Assert.Equal(("/a.png", "200x100"), (await dal.GetLearningObjectImages(2, "COURSE", "11")).Select(i => (i.ImageUrl, i.ImagePixel)).Single());

            Answer("API.GetUserAllLIObjectList", Table("Ref_Topic_ID:bigint, Ref_Object_ID:bigint, ObjectType:nvarchar, ObjectID:nvarchar, ObjectName:nvarchar, ObjectKeyword:nvarchar", new object[] { 5L, 11L, "COURSE", "C-11", "Fire Safety", "fire" }));
            // ObjectKeyword carries the keyword column unchanged.
            Assert.Equal("fire", Assert.Single(await dal.GetUserAllLIObjectList(2, "u1", "COURSE")).ObjectKeyword);

            Answer("API.GetUserPrerequisiteObjectStatus", Table("Ref_Topic_ID:bigint, Ref_Prerequisite_ID:bigint, PrerequisiteName:nvarchar, ObjectType:nvarchar, ObjectCodeOrID:nvarchar, ObjectName:nvarchar, ObjectStatus:nvarchar, ObjectCondition:nvarchar, ObjectSequence:int, IsMandatory:bit",
                new object[] { 5L, 3L, "Basics first", "COURSE", "C-10", "Basics", "COMPLETED", "AND", 1, true }));
            var prerequisite = Assert.Single(await dal.GetUserPrerequisiteObjectStatus(2, "u1", "COURSE", "C-11"));
            // Ref_Prerequisite_ID fills PrerequisiteID, and the IsMandatory bit becomes true.
            Assert.Equal((3L, "Basics", true), (prerequisite.PrerequisiteID, prerequisite.ObjectName, prerequisite.IsMandatory));
            // The object code is sent as given, in @ObjectCodeOrID.
            Assert.Equal("C-11", Sent("API.GetUserPrerequisiteObjectStatus")["@ObjectCodeOrID"]);
        }

        [Fact]
        public async Task ALearningPathObjectIsAssigned()
        {
            Answer("API.AssignUserLearningPathObject", Scalar(77L, "bigint"));
            // The bigint scalar is returned as the assignment id, and the path and object ids go
            // out as longs.
            Assert.Equal(77L, await dal.AssignUserLearningPathObject("u1", 2, 42, 11, "COURSE"));
            Assert.Equal((42L, 11L), ((long)Sent("API.AssignUserLearningPathObject")["@LearningPathID"], (long)Sent("API.AssignUserLearningPathObject")["@ObjectID"]));
        }

        [Fact]
        public async Task BlogsAreListedAsJson()
        {
            Answer("API.GetBlogList", Table("BlogID:bigint, Title:nvarchar", new object[] { 1L, "Hello" }));
            // Blogs come back as JSON text of the rows, so Title is read from the first array
            // element.
            Assert.Equal("Hello", (string)JArray.Parse(await dal.GetBlogList("u1", 2))[0]["Title"]);
            Assert.Equal(2L, Sent("API.GetBlogList")["@Ref_Domain_ID"]);
        }

        [Fact]
        public async Task ExternalLearningIsListedAsJsonOrEmpty()
        {
            Answer("API.GetUserExternalLearningList", Table("Title:nvarchar, Hours:int", new object[] { "MOOC", 4 }));
            // Numeric columns stay numbers in the JSON, so Hours reads as the integer 4.
            Assert.Equal(4, (int)JArray.Parse(await dal.GetUserExternalLearningList(2, "u1", "VIDEO"))[0]["Hours"]);
            Assert.Equal("VIDEO", Sent("API.GetUserExternalLearningList")["@ContentType"]);
            Answer("API.GetUserExternalLearningList", Table("Title:nvarchar"));
            // With no rows the list is an empty string.
            Assert.Equal("", await dal.GetUserExternalLearningList(2, "u1", "VIDEO"));
        }

        [Fact]
        public void DeviceInfoAndAWorkDriveFileAreSaved()
        {
            Answer("API.SetUserDeviceInfo", Scalar(1L, "bigint"));
            // With a scalar of 1 answered, the save returns "-". IsOffline goes out as the string
            // "1", and User_Id goes out as @Ref_User_ID.
            Assert.Equal("-", dal.SetUserDeviceInfo("u1", new ClsUserDeviceInfo { Ref_Domain_Id = 2, User_Id = 9, Device_name = "Pixel", IsOffline = "1", OS_Version = "14" }));
            Assert.Equal(("Pixel", "1", 9L), ((string)Sent("API.SetUserDeviceInfo")["@DeviceName"], (string)Sent("API.SetUserDeviceInfo")["@IsOffline"], (long)Sent("API.SetUserDeviceInfo")["@Ref_User_ID"]));

            Answer("API.SetUserWorkDriveFileUrl", Table("FileID:nvarchar, FileUrl:nvarchar", new object[] { "f1", "https://drive/f1" }));
            // The procedure's rows come back as a DataTable without mapping.
            DataTable table = dal.SetUserWorkDriveFileUrl(2, "u1", "f1", "https://drive/f1");
            Assert.Equal("https://drive/f1", table.Rows[0]["FileUrl"]);
            Assert.Equal("f1", Sent("API.SetUserWorkDriveFileUrl")["@FileID"]);
        }

        [Fact]
        public void AnIntegrationProviderConfigurationIsLookedUp()
        {
            Answer("API.GetIntegrationProviderConfiguration", Table("ConfigKey:nvarchar, ConfigValue:nvarchar", new object[] { "BaseUrl", "https://zoom" }));
            // The configuration rows are returned as a DataTable, and the provider name is passed
            // through as @ProviderName.
            Assert.Equal("https://zoom", dal.GetIntegrationProviderConfiguration(2, "ZOOM").Rows[0]["ConfigValue"]);
            Assert.Equal("ZOOM", Sent("API.GetIntegrationProviderConfiguration")["@ProviderName"]);
        }

        [Fact]
        public async Task ExceptionsAndScormDataAreLogged()
        {
            Answer("SP_LogExceptionToDB", Table("Id:int"));
            dal.SetExceptionLog("api", "2025-03-01", "Boom", "?a=1", "Get", "at X", "web1", "/x", "curl", "127.0.0.1", "yes", "u1");
            // Each argument goes to its own parameter, for example the message as @Message and the
            // authentication flag as @UserAuthentication.
            Assert.Equal(("Boom", "yes"), ((string)Sent("SP_LogExceptionToDB")["@Message"], (string)Sent("SP_LogExceptionToDB")["@UserAuthentication"]));
            // Logging never throws, even when the log can't be written.
            Db.SetAnswer("SP_LogExceptionToDB", null);
            dal.SetExceptionLog("api", null, "Boom", null, null, null, null, null, null, null, null, null);

            Answer("API.AddUserScormLogData", Table("Id:int"));
            // The save returns true, and the course id goes out as @Ref_Course_ID, with the log
            // text in @ScormLogData.
            Assert.True(await dal.SetUserScormLogData(new ClsUserScormLogData { domainid = 2, courseId = 11, userId = 9, logData = "cmi.core.lesson_status=completed" }));
            Assert.Equal((11L, "cmi.core.lesson_status=completed"), ((long)Sent("API.AddUserScormLogData")["@Ref_Course_ID"], (string)Sent("API.AddUserScormLogData")["@ScormLogData"]));
        }

        [Fact]
        public async Task GameStatusKeyValuesDetailsAndActivitiesAreReadAndSaved()
        {
            // The first set gives the status row, and the second gives name-value pairs attached
            // to that row as PlayerUserMaster.
            Answer("API.GetPlayerGameStatus",
                Table("GameScore:nvarchar, GameStatus:nvarchar, QuizData:nvarchar, TotalAccessTime:nvarchar, LastAccessedDate:nvarchar", new object[] { "90", "WON", "{}", "00:05", "2025-03-01" }),
                Table("UserMaster:nvarchar, UserMasterData:nvarchar", new object[] { "Region", "North" }));
            var status = Assert.Single(await dal.GetPlayerGameStatus("u1", 2, 7));
            Assert.Equal(("90", "WON", "North"), (status.GameScore, status.GameStatus, Assert.Single(status.PlayerUserMaster).UserMasterData));
            // The game id 7 is sent as a long.
            Assert.Equal(7L, Sent("API.GetPlayerGameStatus")["@GameID"]);

            Answer("API.SetPlayerGameStatus", Scalar("SAVED"));
            // The string scalar is returned as the save result, and the score goes out as
            // @GameScore.
            Assert.Equal("SAVED", await dal.SetPlayerGameStatus("u1", new ClsPlayerGameStatus { DomainID = 2, GameID = 7, GameStatus = "WON", GameScore = "90" }));
            Assert.Equal("90", Sent("API.SetPlayerGameStatus")["@GameScore"]);

            Answer("API.SetUserGameKeyValues", Scalar(1, "int"));
            // An int scalar of 1 reads as success. Key, Value and GameID go out as @GameKey,
            // @GameValue and @Ref_Game_ID.
            Assert.True(await dal.SetUserGameKeyValues("u1", new ClsGameKeyValues { DomainID = 2, UserID = 9, GameID = 7, Key = "level", Value = "3", Attempts = "1" }));
            Assert.Equal(("level", "3", 7L), ((string)Sent("API.SetUserGameKeyValues")["@GameKey"], (string)Sent("API.SetUserGameKeyValues")["@GameValue"], (long)Sent("API.SetUserGameKeyValues")["@Ref_Game_ID"]));

            Answer("API.GetUserGameStatusDetails", Table("Ref_Assignment_ID:bigint, Ref_Course_ID:bigint, Ref_Topic_ID:bigint, Course_Type:nvarchar, Course_ID:nvarchar, Course_Name:nvarchar, Level_Name:nvarchar, R_Image1:nvarchar, Course_Time:nvarchar, Course_Width:int, Course_Height:int, LongDescription:nvarchar, Course_StartFile:nvarchar, Orientations:nvarchar, LaunchURL:nvarchar, DownloadURL:nvarchar, RawScore:nvarchar, CourseStatus:nvarchar, AssessmentStatus:nvarchar, AssessmentAttempts:int, TotalAccessTime:nvarchar, LastAccessedDate:nvarchar, CompletionDate:nvarchar, ExpiredOn:nvarchar, DueDateTime:nvarchar, Availibility:nvarchar",
                new object[] { 3L, 11L, 5L, "GAME", "G-11", "Fire Game", "Basic", "g.png", "10", 800, 600, null, "index.html", "LANDSCAPE", "/launch", null, "90", "COMPLETED", null, 2, "00:05", null, null, null, null, "AVAILABLE" }));
            var details = Assert.Single(await dal.GetUserGameStatusDetails(2, "u1"));
            // Course_Name maps to name, Course_Width to courseWidth, RawScore to score and
            // AssessmentAttempts to assessmentAttempts.
            Assert.Equal(("Fire Game", 800, "90", 2), (details.name, details.courseWidth, details.score, details.assessmentAttempts));

            Answer("API.GetGameRecentActivities", Table("UserName:nvarchar, IconClass:nvarchar, Description:nvarchar, Time:nvarchar", new object[] { "Asha", "fa-star", "won Fire Game", "1h" }));
            // Each activity row keeps its Description.
            Assert.Equal("won Fire Game", Assert.Single(await dal.GetGameRecentActivities(2, "u1")).Description);
        }

        [Fact]
        public async Task SuggestionsAreSavedAndListed()
        {
            Answer("dbo.USP_SaveSuggestion", Table("Id:int"));
            // The suggestion fields travel inside objSuggestionInfo, while the domain and user sit
            // on the request itself.
            var request = new SuggestionRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objSuggestionInfo = new SuggestionInfo { Suggestion = "More drills", ReferenceModule = "COURSE", ReferenceObject = "11", ReferencePoint = "p3" } };
            await dal.SaveSuggestion(request);
            // The save flattens both levels into one call: @Suggestion, @ReferencePoint and
            // @Ref_Domain_ID.
            Assert.Equal(("More drills", "p3", 2L), ((string)Sent("dbo.USP_SaveSuggestion")["@Suggestion"], (string)Sent("dbo.USP_SaveSuggestion")["@ReferencePoint"], (long)Sent("dbo.USP_SaveSuggestion")["@Ref_Domain_ID"]));

            Answer("dbo.USP_GetUserSuggestions", Table("SuggestionId:bigint, Suggestion:nvarchar, SuggestionOn:nvarchar, SuggestionBy:bigint, UserName:nvarchar, UserPhoto:nvarchar, ReferenceModule:nvarchar, ReferenceObject:nvarchar, ReferenceObjectName:nvarchar, SubReferenceObject:nvarchar, SubReferenceObjectName:nvarchar, ReferencePoint:nvarchar",
                new object[] { 4L, "More drills", "2025-03-01", 9L, "Asha", null, "COURSE", "11", "Fire Safety", null, null, "p3" }));
            // The same request object drives the listing, so its ReferenceObject "11" is sent
            // again.
            var suggestion = Assert.Single(await dal.GetUserSuggestions(request));
            Assert.Equal((4L, "Fire Safety", 9L), (suggestion.SuggestionId, suggestion.ReferenceObjectName, suggestion.SuggestionBy));
            Assert.Equal("11", Sent("dbo.USP_GetUserSuggestions")["@ReferenceObject"]);
        }

        [Fact]
        public async Task CourseCategoriesAreListedAndSaved()
        {
            Answer("API.Get_CourseCategory", Table("CategoryID:bigint, ParentCategory_ID:bigint, Ref_Domain_ID:bigint, Name:nvarchar, Description:nvarchar, Sequence:bigint, CourseURL:nvarchar, Thumbnail:nvarchar, IsActive:bit, IsDeleted:bit",
                new object[] { 3L, 0L, 2L, "Safety", "Safe work", 1L, "/safety", null, true, false }));
            // The flag argument is passed through as @Flag.
            var category = Assert.Single(await dal.GetCourseCategory("u1", 2, "ALL"));
            // CategoryID, Name and Sequence map to same-named bigint and text properties.
            Assert.Equal((3L, "Safety", 1L), (category.CategoryID, category.Name, category.Sequence));
            Assert.Equal("ALL", Sent("API.Get_CourseCategory")["@Flag"]);

            Answer("API.USP_CourseCategory", Table("Response:nvarchar", new object[] { "CATEGORYADDED" }));
            // The save returns the Response column of the first row. TM_IDS goes out as the
            // comma-separated string it was given.
            Assert.Equal("CATEGORYADDED", await dal.CourseCategory("u1", new ClsCourseCategory { Flag = "I", Ref_Domain_ID = 2, Name = "Safety", Sequence = 1, TM_IDS = "1,2", IsActive = true }));
            Assert.Equal(("I", "1,2"), ((string)Sent("API.USP_CourseCategory")["@Flag"], (string)Sent("API.USP_CourseCategory")["@TM_IDS"]));
            // A failed save answers ERROR.
            Db.SetAnswer("API.USP_CourseCategory", null);
            Assert.Equal("ERROR", await dal.CourseCategory("u1", new ClsCourseCategory { Flag = "I" }));
        }

        [Fact]
        public async Task CommentsAreListedAsThreadsAndSaved()
        {
            var on = new DateTime(2025, 3, 1);
            // There are five result sets. The first holds references, each pointing at a
            // CommentId. The second holds comments linked by CommentParentId, where 0 means top
            // level. The remaining three hold attachments, flags and likes, each keyed by
            // CommentId.
            Answer("dbo.USP_GetUserComments",
                Table("CommentReferenceId:bigint, CommentId:bigint, ReferenceModule:nvarchar, ReferenceObject:nvarchar, SubReferenceObject:nvarchar, UserCode:nvarchar, UserName:nvarchar, UserPhoto:nvarchar",
                    new object[] { 100L, 1L, "COURSE", "11", null, "u1", "Asha", null }, new object[] { 101L, 9L, "COURSE", "11", null, "u1", "Asha", null }),
                Table("CommentId:bigint, Comment:nvarchar, CommentParentId:bigint, CommentBy:bigint, CommentedOn:nvarchar, UserCode:nvarchar, UserName:nvarchar, UserPhoto:nvarchar",
                    new object[] { 1L, "Great", 0L, 5L, "2025-03-01", "u1", "Asha", null }, new object[] { 2L, "Agreed", 1L, 6L, "2025-03-02", "u2", "Ravi", null }, new object[] { 3L, "Me too", 2L, 5L, "2025-03-03", "u1", "Asha", null }),
                Table("CommentId:bigint, AttachmentName:nvarchar, AttachmentPath:nvarchar, CommentAttachmentId:bigint, UserCode:nvarchar, UserName:nvarchar", new object[] { 2L, "a.png", "/a.png", 50L, "u2", "Ravi" }),
                Table("CommentId:bigint, CommentFlagId:bigint, FlagedBy:bigint, FlagedOn:datetime, Ref_Flag_Id:bigint, UserCode:nvarchar, UserName:nvarchar", new object[] { 3L, 60L, 6L, on, 1L, "u2", "Ravi" }),
                Table("CommentId:bigint, CommentLikeId:bigint, LikedBy:bigint, LikedOn:datetime, UserCode:nvarchar, UserName:nvarchar", new object[] { 1L, 70L, 6L, on, "u2", "Ravi" }));
            var references = await dal.GetUserComments(new UserCommentRequestInfo { ReferenceModule = "COURSE", ReferenceObject = "11", Ref_Domain_ID = 2, UserCode = "u1" });
            var comment = references[0].objCommentInfo;
            // Reference 100 points to comment 1, which is top level. Like 70 on comment 1 lands in
            // that comment's like list.
            Assert.Equal(("Great", 70L), (comment.Comment, Assert.Single(comment.objCommentUserLikeInfoList).CommentLikeId));
            // Comment 2 has CommentParentId 1, so it becomes the only reply under comment 1 and
            // takes attachment 50, which carries CommentId 2.
            var reply = Assert.Single(comment.objCommentReplyInfoList);
            Assert.Equal(("Agreed", "/a.png"), (reply.Comment, Assert.Single(reply.objCommentAttachmentInfoList).AttachmentPath));
            // Comment 3 has parent 2, so it nests one level deeper and takes flag 60, which
            // carries CommentId 3.
            var nested = Assert.Single(reply.objCommentReplyInfoList);
            Assert.Equal(("Me too", 60L), (nested.Comment, Assert.Single(nested.objCommentUserFlagInfoList).CommentFlagId));
            // A reference whose comment is gone gets an empty comment.
            Assert.Equal(0L, references[1].objCommentInfo.CommentId);

            Answer("dbo.USP_SaveComment", Scalar(4L, "bigint"));
            var save = new CommentRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objCommentInfo = new CommentInfo { CommentId = 0, Comment = "Thanks", CommentParentId = 1, CommentBy = 5 } };
            // SaveComment returns the new id from the bigint scalar, and the parent id 1 goes out
            // as a long.
            Assert.Equal(4L, await dal.SaveComment(save));
            Assert.Equal(("Thanks", 1L), ((string)Sent("dbo.USP_SaveComment")["@Comment"], (long)Sent("dbo.USP_SaveComment")["@CommentParentId"]));

            Answer("dbo.USP_SaveCommentReference", Table("Id:int"));
            await dal.SaveCommentReference(new CommentReferenceRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objCommentReferenceInfo = new CommentReferenceInfo { CommentId = 4, ReferenceModule = "COURSE", ReferenceObject = "11" } });
            // The reference save sends the nested CommentId 4 and the ReferenceObject "11".
            Assert.Equal((4L, "11"), ((long)Sent("dbo.USP_SaveCommentReference")["@CommentId"], (string)Sent("dbo.USP_SaveCommentReference")["@ReferenceObject"]));

            Answer("dbo.USP_SaveCommentAttachment", Table("Id:int"));
            // The attachment path is sent as @AttachmentPath.
            await dal.SaveCommentAttachemnt(new CommentAttachmentRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objCommentAttachmentInfo = new CommentAttachmentInfo { CommentId = 4, AttachmentName = "b.png", AttachmentPath = "/b.png" } });
            Assert.Equal("/b.png", Sent("dbo.USP_SaveCommentAttachment")["@AttachmentPath"]);

            Answer("dbo.USP_SaveCommentUserLike", Table("Id:int"));
            await dal.SaveCommentUserLike(new CommentUserLikeRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objCommentUserLikeInfo = new CommentUserLikeInfo { CommentId = 4, LikedBy = 5 } });
            // LikedBy 5 goes out as the string "5".
            Assert.Equal("5", Sent("dbo.USP_SaveCommentUserLike")["@LikedBy"]);

            Answer("dbo.USP_DeleteComment", Table("Id:int"));
            await dal.DeleteComment(new CommentRequestInfo { Ref_Domain_ID = 2, UserCode = "u1", objCommentInfo = new CommentInfo { CommentId = 4 } });
            // Deletion sends only the comment id, as a long.
            Assert.Equal(4L, Sent("dbo.USP_DeleteComment")["@CommentId"]);
        }

        [Fact]
        public async Task AnEnquiryStatusIsUpdated()
        {
            var code = Guid.NewGuid();
            Answer("dbo.USP_UpdateEnquiryStatus", Table("Response:nvarchar", new object[] { "STATUSUPDATED" }));
            // The enquiry code goes out as a Guid. The user code and the login user code go out as
            // @User_Code and @LoginUserCode.
            Assert.Equal("STATUSUPDATED", await dal.UpdateEnquiryStatus(code, "u2", "CLOSED", "ENQ_CLOSED", 2, "u1"));
            Assert.Equal((code, "u2", "u1"), ((Guid)Sent("dbo.USP_UpdateEnquiryStatus")["@EnquiryCode"], (string)Sent("dbo.USP_UpdateEnquiryStatus")["@User_Code"], (string)Sent("dbo.USP_UpdateEnquiryStatus")["@LoginUserCode"]));
            Answer("dbo.USP_UpdateEnquiryStatus", Table("Response:nvarchar"));
            // A Response table with no rows gives an empty string.
            Assert.Equal("", await dal.UpdateEnquiryStatus(code, "u2", "CLOSED", "ENQ_CLOSED", 2, "u1"));
        }

        [Fact]
        public async Task VideoConferencingProvidersAreReadAndSaved()
        {
            Answer("API.GetVideoConferencingProvider", Table("Ref_VCR_Provider_ID:bigint, Ref_IntegrationProvider_ID:bigint, IntegrationProvider:nvarchar, ProviderName:nvarchar, APIKey:nvarchar, APISecretKey:nvarchar, BaseUrl:nvarchar, SiteName:nvarchar, ProfileName:nvarchar, Password:nvarchar, OAuthEnabled:bit, LoginToken:nvarchar, Capacity:int, RequestType:nvarchar, ResponseType:nvarchar, Active_Flag:bit",
                new object[] { 3L, 8L, "ZOOM", "Zoom", "k", "s", "https://zoom", null, "main", null, true, null, 100, "JSON", "JSON", true }));
            var provider = Assert.Single(await dal.GetVideoConferencingProvider(2, 3));
            // Ref_IntegrationProvider_ID fills IntegrationID, and the bit and int columns keep
            // their types.
            Assert.Equal((8L, "Zoom", 100, true), (provider.IntegrationID, provider.ProviderName, provider.Capacity, provider.OAuthEnabled));
            // The provider id 3 is sent as @VCRProviderID.
            Assert.Equal(3L, Sent("API.GetVideoConferencingProvider")["@VCRProviderID"]);

            Answer("API.AddModifyVideoConferencingProvider", Scalar("PROVIDERSAVED"));
            Assert.Equal("PROVIDERSAVED", await dal.AddModifyVideoConferencingProvider("u1", new ClsProviderDetails { DomainID = 2, IntegrationID = 8, ProviderName = "Zoom", Capacity = 100, OAuthEnabled = true }));
            // The save returns its string scalar. IntegrationID goes out as a long and Capacity as
            // an int.
            Assert.Equal((8L, 100), ((long)Sent("API.AddModifyVideoConferencingProvider")["@IntegrationID"], (int)Sent("API.AddModifyVideoConferencingProvider")["@Capacity"]));
        }

        [Fact]
        public async Task LearningPathsAreListedWithoutALogin()
        {
            // The second set holds rating options for several ratings.
            Answer("API.GetB2CInvestorLearningPathList",
                Table("REF_LP_ID:bigint, TopicName:nvarchar, LevelName:nvarchar, LearningPath_Name:nvarchar, Description:nvarchar, LPDescription:nvarchar, Percentage:decimal, ImagePath:nvarchar, ObjectType:nvarchar, Rating:int, AVGRating:int, UsersRated:int, ViewCount:int, ExpiryDate:nvarchar, IsRecommended:bit, IsBookmarked:nvarchar, topicThumbnail:nvarchar, Ref_Topic_ID:bigint, Ref_Rating_ID:bigint",
                    new object[] { 42L, "Safety", "Basic", "Fire Path", null, null, 50.5m, "/lp.png", "LP", 4, 4, 10, 99, null, true, "0", null, 5L, 1L }),
                Table("Ref_Rating_ID:bigint, Rating:nvarchar, Ref_RatingOption_ID:bigint, RatingOption:nvarchar, RatingOptionValue:int, RatingOptionSequence:int",
                    new object[] { 1L, "Stars", 11L, "Good", 4, 1 }, new object[] { 2L, "Stars", 21L, "Other", 1, 1 }));
            // The path's Ref_Rating_ID is 1, so only the option with rating 1 ("Good") is
            // attached, and the option for rating 2 is left out.
            var path = Assert.Single(await dal.GetLearningPathListWithoutLogin(2, "guest"));
            // The decimal 50.5 stays a decimal in percentage, and ImagePath maps to thumbnailURL.
            Assert.Equal(("Fire Path", 50.5m, "/lp.png"), (path.LearningPath_Name, path.percentage, path.thumbnailURL));
            Assert.Equal("Good", Assert.Single(path.RatingOption).RatingOption);
        }

        [Fact]
        public async Task SupportTicketsAreManagedAndRequestsRaised()
        {
            Answer("API.ManageSupportTicket", Table("Response:nvarchar, Operation:nvarchar", new object[] { "TICKETCLOSED", "CLOSE" }));
            // The ticket call is synchronous. Response maps to message and Operation to
            // operationId.
            var managed = Assert.Single(dal.ManageSupportTicketDA(new ClsTicketRequest { DomainID = 2, TicketID = 15, Status = "CLOSED", Description = "Solved", FileURL = "/f.png" }, "u1"));
            Assert.Equal(("TICKETCLOSED", "CLOSE"), (managed.message, managed.operationId));
            // Status is sent as @Incident_Status. The ticket's FileURL is stored as given, with no
            // decryption.
            Assert.Equal((15L, "CLOSED", "/f.png"), ((long)Sent("API.ManageSupportTicket")["@TicketID"], (string)Sent("API.ManageSupportTicket")["@Incident_Status"], (string)Sent("API.ManageSupportTicket")["@AttachmentFile"]));

            // The file URL comes AES-encrypted by the browser under the ticket key and is stored decoded.
            string key = "TICKET_FILE_URL_KEY_PLACEHOLDER".Substring(0, 16);
            Answer("API.SupportRequest", Table("Response:nvarchar, Operation:nvarchar", new object[] { "REQUESTRAISED", "NEW" }));
            var raised = Assert.Single(await dal.SupportRequest("u1", new ClsSupportRequest { DomainID = 2, DepartmentID = 4, Subject = "Login", Description = "Can't log in", UserEmail = "a@x.com", FileURL = ClsEncryption.JSEncryptStringToBytes("https://files/shot.png", key) }));
            Assert.Equal("REQUESTRAISED", raised.message);
            // The decrypted URL is what reaches @AttachmentFile, and DepartmentID goes out as
            // @SupportDepartment_ID.
            Assert.Equal(("https://files/shot.png", 4L, "a@x.com"), ((string)Sent("API.SupportRequest")["@AttachmentFile"], (long)Sent("API.SupportRequest")["@SupportDepartment_ID"], (string)Sent("API.SupportRequest")["@UserEmail"]));
            // A request without a file stores none.
            await dal.SupportRequest("u1", new ClsSupportRequest { DomainID = 2, Subject = "Login" });
            // With no FileURL the attachment parameter is DBNull rather than an empty string.
            Assert.Equal(DBNull.Value, Sent("API.SupportRequest")["@AttachmentFile"]);
            // A URL not encrypted under that key is refused before anything is stored.
            Db.ClearCalls();
            // Any exception type is accepted. The point is that decryption under the wrong key
            // stops the request before any call.
            await Assert.ThrowsAnyAsync<Exception>(() => dal.SupportRequest("u1", new ClsSupportRequest { FileURL = ClsEncryption.JSEncryptStringToBytes("https://files/shot.png", "AnotherKey123456") }));
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task MeetingDetailsCarryTheirCompetencies()
        {
            Guid meeting = Guid.NewGuid(), ucmm = Guid.NewGuid(), fire = Guid.NewGuid(), calm = Guid.NewGuid();
            var at = new DateTime(2025, 3, 1, 10, 0, 0);
            string columns = "UCMM_Code:uniqueidentifier, UserName:nvarchar, Required_Ref_User_ID:bigint, Optional_Ref_User_ID:bigint, Meeting_Code:uniqueidentifier, ParentMeeting_Code:uniqueidentifier, Ref_User_ID:bigint, Subject:nvarchar, Venue:nvarchar, Is_Manager:bit, Agenda:nvarchar, Category:nvarchar, Start_Time:datetime, End_Time:datetime, Meeting_Date:nvarchar, Check:bigint, StartTime:nvarchar, EndTime:nvarchar, Duration:bigint, Status:nvarchar, Cancellation_Reason:nvarchar, Rescheduled_Reason:nvarchar, Sequence:bigint, CreatedDate:datetime, Attachment:nvarchar, Is_Repeat:bit, Reminder:bigint, Ref_Template_ID:bigint, Extras:nvarchar, Ref_Domain_ID:bigint, Comment:nvarchar, Competency_Code:uniqueidentifier, Competency_Name:nvarchar";
            // Row builds one meeting row in which only the Check flag, the Sequence and the
            // competency vary.
            object[] Row(long check, long sequence, Guid competency, string name) => new object[] { ucmm, "Asha", 5L, 6L, meeting, null, 9L, "1:1", "Room 4", true, "Goals", "REVIEW", at, at.AddHours(1), "2025-03-01", check, "10:00", "11:00", 60L, "PLANNED", null, null, sequence, at, null, false, 15L, 0L, null, 2L, null, competency, name };
            // The three rows are: Check 1 with Sequence 1 for two competencies, and Check 0 with
            // Sequence 2 for "Hidden".
            Answer("SP_GetMeetingDetails", Table(columns, Row(1, 1, fire, "Fire handling"), Row(1, 1, calm, "Calm"), Row(0, 2, fire, "Hidden")));
            var meetings = await dal.GetMeetingDetailsDAL(2, ucmm, true);
            // Rows with Check 0 are left out; each meeting gets the competencies of its Sequence.
            Assert.Equal(2, meetings.Count);
            Assert.Equal((meeting, "1:1", 60L), (meetings[0].Meeting_Code.Value, meetings[0].Subject, meetings[0].Duration));
            // The first meeting collects the competencies of every Sequence 1 row, in row order,
            // so "Hidden" at Sequence 2 is absent.
            Assert.Equal(new[] { "Fire handling", "Calm" }, meetings[0].Competencies.Select(c => c.Competency_Name));
            // The UCMM code goes out as a Guid and the manager flag as a bool.
            Assert.Equal((ucmm, true), ((Guid)Sent("SP_GetMeetingDetails")["@UCMM_Code"], (bool)Sent("SP_GetMeetingDetails")["@Is_Manager"]));
        }

        [Fact]
        public async Task MasterDataFiltersAndRulesAreLookedUp()
        {
            Answer("API.GetMasterDataList", Table("MasterDataID:bigint, PerentID:bigint, MasterName:nvarchar, MasterDataName:nvarchar, DependencyID:bigint", new object[] { 7L, 1L, "Region", "North", 0L }));
            var organisation = Assert.Single(await dal.GetMasterDataListDA(2, "1", "Region", "u1"));
            // MasterDataID maps to Id, MasterName to PerentName and MasterDataName to Name.
            Assert.Equal((7L, "Region", "North"), organisation.MasterData.Select(m => (m.Id, m.PerentName, m.Name)).Single());
            // The parent id stays the string "1" in @PerentID.
            Assert.Equal(("1", "Region"), ((string)Sent("API.GetMasterDataList")["@PerentID"], (string)Sent("API.GetMasterDataList")["@MasterName"]));

            // The first set holds the filter values. The second set lists each filter once, with
            // its sequence.
            Answer("GetFilterMasterandData",
                Table("MasterID:bigint, MasterName:nvarchar, MasterDataID:bigint, MasterDataName:nvarchar", new object[] { 1L, "Region", 7L, "North" }, new object[] { 1L, "Region", 8L, "South" }, new object[] { 2L, "Grade", 9L, "A" }),
                Table("MasterID:bigint, MasterName:nvarchar, Sequence:int", new object[] { 1L, "Region", 1 }, new object[] { 2L, "Grade", 2 }));
            var filters = await dal.GetUserMasterdata(2, 9);
            // The two rows with MasterID 1 are grouped into the first filter's FilterCol, giving
            // North then South.
            Assert.Equal(new[] { "North", "South" }, filters[0].FilterCol.Select(f => f.MasterDataName));
            // The second filter takes its KeyName and Sequence from the second set's Grade row.
            Assert.Equal(("Grade", 2), (filters[1].KeyName, filters[1].Sequence));
            Assert.Equal(9L, Sent("GetFilterMasterandData")["@UserID"]);

            Guid rule = Guid.NewGuid();
            Answer("USP_ManageRules", Table("Rule_Code:uniqueidentifier, Rule_Name:nvarchar, Start_Date:datetime, End_Date:datetime, Is_Active:bit", new object[] { rule, "Welcome", new DateTime(2025, 1, 1), null, true }));
            var found = Assert.Single(await dal.GetRuleList(2));
            // A null End_Date becomes a null DateTime?, and the other columns map to same-named
            // properties.
            Assert.Equal((rule, "Welcome", (DateTime?)null, true), (found.Rule_Code, found.Rule_Name, found.End_Date, found.Is_Active));
        }
    }
}
