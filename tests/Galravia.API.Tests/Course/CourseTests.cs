/*
 * Tests the e-learning course data access layer against scripted procedure answers. Saving a
 * course calls API.AddModifyCourse and reads the id it returns. The mapping procedures are called
 * with that id only when it is positive. The returned id also decides the outcome string, and a
 * modify removes the course's Redis cache entry. Name and id are checked for blanks and special
 * characters before any call. The remaining tests cover listing, search, the eight-result-set
 * detail read, status changes, locked courses, category and author lookups, and syncing missing
 * user data.
 */
using Galravia.API.DataAccessLayer;
using Galravia.API.DataAccessLayer.Admin.Elearn;
using Galravia.API.Entity.Admin.Elearn;
using Galravia.API.Entity.Admin.Shared;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class CourseTests
    {
        private readonly CourseDataAccessLayer dal = Create<CourseDataAccessLayer>();

        /// <summary>
        /// These are the mapping procedures in the exact order the save calls them after the course
        /// row, as the call-order assertion checks.
        /// </summary>
        private static readonly string[] Mappings = { "API.AddModifyModuleCompetencyMapping", "API.AddModifyModuleEquivalenceMapping", "API.AddModifyObjectParameterDataMapping",
            "API.AddModifyObjectTemplateMapping", "API.AddModifyObjectQuestionMapping", "API.AddModifyObjectFileMapping", "API.AddModifyObjectAskToExpertMapping" };

        /// <summary>
        /// Builds a course with one entry in every mapping list, so a save calls each mapping
        /// procedure once. The default name and id contain a space and a hyphen, which validation
        /// accepts.
        /// </summary>
        private static ClsCourse NewCourse(long refCourseId = 0, string name = "Safety 101", string id = "SAF-101") => new ClsCourse
        {
            domainID = 3, ref_CourseID = refCourseId, courseName = name, courseID = id, courseTime = 1.5f, manDays = 2, ExpertEmailIds = "x@y.z",
            ModuleCompetency = new() { new ClsObjectCompetency { ModuleCode = "M", CompetencyCode = "C", ProficiencyCode = "P" } },
            equivalence = new() { new ClsObjectEquivalence { moduleCode = "M", equivalentModuleID = 8 } },
            parametersMapping = new() { new ClsObjectParametersDataList { ObjectType = "ELEARN", ObjectParameterCode = Code, ObjectParameterDataCode = Code } },
            templateMapping = new() { new ClsObjectTemplateList { DomainID = 4, EventCode = Code, TemplateCode = Code } },
            questionMapping = new() { new ClsCourseQuestionMapping { QuestionID = 21, Interactive = true } },
            fileMapping = new() { new ClsObjectFileList { FileID = 31, FileName = "a.pdf" } },
        };

        [Fact]
        public void ACourseIsSavedWithEveryMappingUnderTheReturnedId()
        {
            // All seven mapping procedures are handed to Empty before the save, since the save
            // calls every one of them.
            Empty(Mappings);
            Answer("API.AddModifyCourse", Scalar(57L));
            // A zero ref_CourseID together with a positive returned id yields COURSEADDED.
            Assert.Equal("COURSEADDED", dal.AddModifyCourse("u1", NewCourse()));

            Assert.Equal(new[] { "API.AddModifyCourse" }.Concat(Mappings), Db.Calls.Select(c => c.Procedure));
            // The float courseTime of 1.5 is sent as a double, and the zero ref id of a new course
            // goes out as 0.
            Assert.Equal(("Safety 101", "SAF-101", 0L, 1.5d), ((string)Sent("API.AddModifyCourse")["@CourseName"], (string)Sent("API.AddModifyCourse")["@CourseID"], (long)Sent("API.AddModifyCourse")["@Ref_Course_ID"], (double)Sent("API.AddModifyCourse")["@CourseTime"]));
            // Each mapping is written under the returned id 57, not the zero id on the course.
            // Depending on the procedure, the id goes out as a long or as the string "57".
            Assert.Equal(57L, Sent("API.AddModifyModuleCompetencyMapping")["@Ref_Module_ID"]);
            Assert.Equal(8L, Sent("API.AddModifyModuleEquivalenceMapping")["@Ref_EquivalentModule_ID"]);
            Assert.Equal("57", Sent("API.AddModifyObjectParameterDataMapping")["@ObjectCodeOrID"]);
            // The template mapping's DomainID comes from the mapping entry (4), not from the
            // course (3).
            Assert.Equal(("57", 4L), ((string)Sent("API.AddModifyObjectTemplateMapping")["@ObjectID"], (long)Sent("API.AddModifyObjectTemplateMapping")["@DomainID"]));
            // The question mapping uses object type "Elearn", while the ask-to-expert mapping uses
            // "ELEARN".
            Assert.Equal((57L, 21L, "Elearn"), ((long)Sent("API.AddModifyObjectQuestionMapping")["@ObjectID"], (long)Sent("API.AddModifyObjectQuestionMapping")["@QuestionID"], (string)Sent("API.AddModifyObjectQuestionMapping")["@ObjectType"]));
            Assert.Equal((57L, "a.pdf"), ((long)Sent("API.AddModifyObjectFileMapping")["@ObjectID"], (string)Sent("API.AddModifyObjectFileMapping")["@FileName"]));
            Assert.Equal(("ELEARN", "x@y.z"), ((string)Sent("API.AddModifyObjectAskToExpertMapping")["@ObjectType"], (string)Sent("API.AddModifyObjectAskToExpertMapping")["@ExpertEmailIDs"]));
        }

        /// <summary>
        /// Cases are (request ref id, id returned, outcome, cache cleared). A positive return is an
        /// add when the request id is 0 and a modify when it is set; returns of 0 and -1 give the
        /// two already-exists outcomes.
        /// </summary>
        [Theory]
        [InlineData(0L, 770057L, "COURSEADDED", false)]
        [InlineData(770057L, 770057L, "COURSEMODIFIED", true)]
        [InlineData(770057L, 0L, "COURSEIDALREADYEXISTS", false)]
        [InlineData(770057L, -1L, "COURSENAMEALREADYEXISTS", false)]
        public void TheReturnedIdNamesTheOutcomeAndOnlyAModifyClearsTheCachedCourse(long refCourseId, long returned, string outcome, bool cleared)
        {
            // Seeds an entry under "Elearn_" plus the course id, so the test can see whether the
            // save removes it.
            var redis = RedisConnectionHelper.GetDatabase();
            redis.StringSet("Elearn_770057", "cached", TimeSpan.FromMinutes(1));
            Empty(Mappings);
            Answer("API.AddModifyCourse", Scalar(returned));
            // Clears the log again so the check below counts only the save's calls.
            Db.ClearCalls();

            Assert.Equal(outcome, dal.AddModifyCourse("u1", new ClsCourse { domainID = 3, ref_CourseID = refCourseId, courseName = "Safety", courseID = "SAF" }));
            // Mapping procedures run only when the returned id is positive; for 0 and -1 the
            // course procedure is the only call.
            Assert.Equal(returned > 0, Db.Calls.Any(c => c.Procedure != "API.AddModifyCourse"));
            // Only the COURSEMODIFIED case removes the cached entry.
            Assert.Equal(!cleared, redis.KeyExists("Elearn_770057"));
            // Removes the entry so the next case starts without it.
            redis.KeyDelete("Elearn_770057");
        }

        /// <summary>
        /// A dollar sign, an at-sign or angle brackets in the name or id give INVALIDINPUT. A name
        /// of only spaces or an empty id gives FIELDREQUIRED, so whitespace counts as blank.
        /// </summary>
        [Theory]
        [InlineData("Safety $101", "SAF-101", "INVALIDINPUT")]
        [InlineData("Safety 101", "SAF@101", "INVALIDINPUT")]
        [InlineData("Safety <b>", "SAF-101", "INVALIDINPUT")]
        [InlineData("   ", "SAF-101", "FIELDREQUIRED")]
        [InlineData("Safety 101", "", "FIELDREQUIRED")]
        public void ASpecialCharacterOrABlankNameOrIdIsRefusedWithoutACall(string name, string id, string outcome)
        {
            Answer("API.AddModifyCourse", Scalar(57L));
            Assert.Equal(outcome, dal.AddModifyCourse("u1", NewCourse(0, name, id)));
            // Refused input never reaches the database, even though an answer was scripted.
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task CoursesAreListedSearchedAndDetailed()
        {
            Answer("API.GetCourseNameList", One("Ref_Course_ID:bigint, Ref_Topic_ID:bigint, Course_Name:nvarchar, IsVisible:bit, IsActive:bit, IsExpired:bit", ("Ref_Course_ID", 57L), ("IsExpired", false)));
            var names = Assert.Single(await dal.GetCourseNameList("u1", 3, 9));
            Assert.Equal((57L, "Course_Name", false), (names.ref_CourseID, names.courseName, names.IsExpired));
            // The topic argument 9 is sent as a long @TopicID.
            Assert.Equal(9L, Sent("API.GetCourseNameList")["@TopicID"]);

            // These columns are shared by the detail list and the e-learning list, and the
            // e-learning list appends its own extra columns to them.
            const string listColumns = "Ref_Course_ID:bigint, Course_Type:nvarchar, CategoryName:nvarchar, Topic_Name:nvarchar, Level_Name:nvarchar, Language_Name:nvarchar, Course_Name:nvarchar, Course_ID:nvarchar, Course_Path:nvarchar, Course_StartFile:nvarchar, Course_Keyword:nvarchar, CourseStartDate:nvarchar, CourseEndDate:nvarchar, IsScorm:int, IsRating:int, IsVisible:bit, IsCourseListingVisible:bit, CourseMandatory:bit, IsMobileCompatible:bit, ACTIVE_FLAG:bit";
            Answer("API.GetCourseDetailList", One(listColumns, ("Course_Name", "Fire drill")));
            Assert.Equal("Fire drill", Assert.Single(await dal.GetCourseDetailList("u1", 3, "1,2", "4", "SAF", "Fire", "C1", "1")).courseName);
            // The comma-joined topic ids and the competency code pass through unchanged.
            Assert.Equal(("1,2", "C1"), ((string)Sent("API.GetCourseDetailList")["@TopicIDs"], (string)Sent("API.GetCourseDetailList")["@CompetencyCode"]));

            Answer("API.GetElearnCoursesList", One(listColumns + ", Ref_Topic_ID:bigint, ProviderName:nvarchar, ExternalID:nvarchar, ContentType:nvarchar, DownloadURL:nvarchar, Course_Time:float, ManDays:float, AuthorName:nvarchar, CREATED_BY:nvarchar, CourseCreatedDate:nvarchar, LAST_UPDATED_BY:nvarchar, CourseUpdatedDate:nvarchar", ("ManDays", 0.5d)));
            var elearn = Assert.Single(await dal.GetElearnCoursesList("u1", new ClsCourseFilters { DomainID = 3, Keywords = "fire", DurationTo = 90 }));
            // ManDays 0.5 comes from the row. For courseTime the test expects 1.5, the value One
            // gives an unnamed float column, and ProviderName reads back as its column name.
            Assert.Equal((1.5f, 0.5f, "ProviderName"), (elearn.courseTime, elearn.manDays, elearn.providerName));
            // Filter properties go out as like-named parameters, with DurationTo as an int.
            Assert.Equal(("fire", 90), ((string)Sent("API.GetElearnCoursesList")["@Keywords"], (int)Sent("API.GetElearnCoursesList")["@DurationTo"]));

            // Eight result sets in the order the detail read consumes them: the course, manager
            // feedback periods, competencies, equivalences, parameter data, templates, questions
            // and files. Each has one row, so every list on the result holds exactly one entry.
            Db.SetAnswer("API.GetCourseDetails", new SqlServerStub.StubAnswer().Add(One(
                "Ref_Course_ID:bigint, Ref_Course_Type_ID:bigint, Ref_Category_ID:bigint, Ref_Topic_ID:bigint, Ref_FF_ID:bigint, Ref_Rating_ID:bigint, Ref_Training_ID:bigint, Ref_CourseLevel_ID:bigint, Ref_Language_ID:bigint, Ref_Author_ID:bigint, Ref_ScormItem_ID:bigint, Ref_Certificate_ID:bigint, Ref_contentType_ID:bigint, PreAssessmentID:bigint, MidAssessmentID:bigint, PostAssessmentID:bigint, Ref_Provider_ID:bigint, " +
                "Course_Name:nvarchar, Course_ID:nvarchar, ExternalID:nvarchar, Course_Path:nvarchar, Course_StartFile:nvarchar, Course_Description:nvarchar, ShortDescription:nvarchar, Big_Image:nvarchar, Thumb_Image:nvarchar, Demo_Video:nvarchar, ToolName:nvarchar, singleCourseFilePath:nvarchar, Course_Width:int, Course_Height:int, Course_Keyword:nvarchar, CourseStartDate:nvarchar, CourseEndDate:nvarchar, UserCourseExpiryDate:nvarchar, UserCourseDueDate:nvarchar, " +
                "Course_Time:float, ManDays:decimal, IsScorm:int, IsVisible:bit, IsCatalogue:bit, IsMobile:bit, IsOffline:bit, Certificate:bit, CourseMandatory:int, WorkPlace:int, CourseOrientations:int, IsRating:int, IsRatingMandatory:bit, RatingAppearInPopUp:bit, IsFeedback:int, IsFeedBackMandatory:bit, IsFeedBackInPopUp:bit, AssignedUserCount:int, IsLaunchInNewWindow:bit, IsParentCourse:bit, " +
                "CompletionPoint:int, PointSendByCourse:bit, BadgeSendByCourse:bit, ShowLeaderboard:bit, IsFeatured:bit, IsSuggestionRequired:bit, IsAskToExpert:bit, ExpertEmailIds:nvarchar, LockAfterCompleted:bit, MandatoryAttempts:int", ("Ref_Course_ID", 57L), ("AssignedUserCount", 12)))
                .Add(One("Ref_FF_ID:bigint, Period:int", ("Period", 30)))
                .Add(One("Competency_Type:nvarchar, CompetencyCode:nvarchar, Competency_Name:nvarchar, ProficiencyCode:nvarchar, Proficiency_Name:nvarchar"))
                .Add(One("Ref_EquivalentModule_ID:bigint, EquivalentModuleCode:nvarchar, EquivalenceApproch:nvarchar, ModuleApplicableFromDate:nvarchar, ModuleApplicableToDate:nvarchar, ApplicableFromDate:nvarchar, ApplicableToDate:nvarchar, ApplicableOnUsers:nvarchar, IsMailSendOn:bit, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit"))
                .Add(One("ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue:nvarchar, FieldValue1:nvarchar"))
                .Add(One("ConfigureFrom:nvarchar, EventType:nvarchar, ObjectType:nvarchar, ObjectID:nvarchar, EventCode:uniqueidentifier, EventName:nvarchar, TemplateCode:uniqueidentifier, TemplateName:nvarchar, ReferencePoint:nvarchar, AbsoluteDate:nvarchar, DaysFormDate:int"))
                .Add(One("Ref_Question_ID:bigint, TimeSpent:nvarchar, Interactive:bit", ("Ref_Question_ID", 21L)))
                .Add(One("Ref_File_ID:bigint, FileName:nvarchar, FileType:nvarchar, FileUrl:nvarchar", ("FileName", "a.pdf"))));
            Db.ClearCalls();
            var course = Assert.Single(await dal.GetCourseDetails("u1", 3, 57));
            // AssignedUserCount and the feedback Period come from the rows. manDays is read from
            // an unnamed decimal column, for which the test expects 2.5.
            Assert.Equal((57L, 12, 2.5m, 30), (course.ref_CourseID, course.assignedUserCount, course.manDays, course.ManagerFeedBack.Single().ManagerFeedBackPeriod));
            // Unnamed nvarchar columns read back as their own column names, and the unnamed
            // ObjectParameterCode as Code.
            Assert.Equal(("CompetencyCode", "EquivalentModuleCode", Code, "TemplateName", 21L, "a.pdf"), (course.ModuleCompetency.Single().CompetencyCode, course.equivalence.Single().equivalentModuleCode,
                course.parametersMapping.Single().ObjectParameterCode, course.templateMapping.Single().TemplateName, course.questionMapping.Single().QuestionID, course.fileMapping.Single().FileName));
            Assert.Equal(57L, Sent("API.GetCourseDetails")["@Ref_Course_ID"]);

            Answer("API.LMS_CourseSearchByParam", One("Ref_Course_ID:bigint, Course_ID:nvarchar, Course_Name:nvarchar, Topic_Name:nvarchar, Category_Name:nvarchar, CourseType:nvarchar, Course_Path:nvarchar, Course_StartFile:nvarchar, Course_Time:int, CourseStartDate:nvarchar, CourseEndDate:nvarchar, Course_Keyword:nvarchar, IsGlobal1:nvarchar, ACTIVE_FLAG:nvarchar, Level_Name:nvarchar, Language_Name:nvarchar", ("Course_Time", 45)));
            var found = Assert.Single(await dal.CourseSearchDA(new ClsSearch { Ref_Domain_ID = 3, CourseName = "Fire", CourseCatId = 4 }));
            // CourseTime is read from an int column here, and IsGlobal from the IsGlobal1 column.
            Assert.Equal((45, "IsGlobal1"), (found.CourseTime, found.IsGlobal));
            // CourseCatId becomes the long @CategoryId.
            Assert.Equal(("Fire", 4L), ((string)Sent("API.LMS_CourseSearchByParam")["@CourseName"], (long)Sent("API.LMS_CourseSearchByParam")["@CategoryId"]));

            Answer("API.GetAssignedCourses", One("Ref_Course_ID:bigint, Course_Name:nvarchar, Course_ID:nvarchar, Course_Status:nvarchar, Assessment_Status:nvarchar, RawScore:nvarchar, Total_AccessTime:nvarchar, LastAccessedDate:nvarchar", ("RawScore", "80")));
            // The raw score stays a string.
            Assert.Equal("80", Assert.Single(await dal.GetAssignedCourseList(3, "u1")).RawScore);
            Assert.Equal("u1", Sent("API.GetAssignedCourses")["@UserCode"]);
        }

        [Fact]
        public async Task ACourseStatusIsChangedOrTheCourseDeleted()
        {
            Answer("API.ElearnAdmin_CourseStatusAndDelete", Table("ActivateDeactivateStatus:nvarchar, IsDelete:nvarchar", new object[] { "DEACTIVATED", "NO" }));
            var status = Assert.Single(await dal.ModifyStatusAndDeleteCourseDA("u1", new clsCourseStatus { Ref_DomainID = 3, Ref_CourseID = "57,58", Flag = "S", IsActive = 0 }));
            Assert.Equal(("DEACTIVATED", "NO"), (status.CourseStatus, status.CourseDelete));
            // Course ids travel as one comma-joined string. Flag and IsActive pass through
            // unchanged, the int arriving as a long.
            Assert.Equal(("57,58", "S", 0L), ((string)Sent("API.ElearnAdmin_CourseStatusAndDelete")["@RefCourseID"], (string)Sent("API.ElearnAdmin_CourseStatusAndDelete")["@flag"], (long)Sent("API.ElearnAdmin_CourseStatusAndDelete")["@IsActive"]));
        }

        [Fact]
        public async Task LockedCoursesAreListedAsJsonAndAUserUnlocked()
        {
            Answer("API.GetLockedCourseList", Table("UserName:nvarchar, Course_Name:nvarchar", new object[] { "Ann", "Fire" }));
            // The locked list comes back as a JSON array string whose objects use the procedure's
            // column names.
            var locked = JArray.Parse(await dal.GetLockedCourseList("u1", new ClsLockedCourseFilters { DomainID = 3, SearchBy = "NAME", SearchValue = "Ann" }));
            Assert.Equal("Fire", (string)locked[0]["Course_Name"]);
            Assert.Equal("Ann", Sent("API.GetLockedCourseList")["@SearchValue"]);

            Answer("API.GetLockedCourseList", Table("UserName:nvarchar"));
            // No rows gives an empty string rather than an empty JSON array.
            Assert.Equal("", await dal.GetLockedCourseList("u1", new ClsLockedCourseFilters { DomainID = 3 }));

            Answer("API.UnlockUserCourse", Scalar("UNLOCKED"));
            Assert.Equal("UNLOCKED", await dal.UnlockUserCourse("u1", new ClsUnlockCourse { DomainID = 3, AssignmentIDs = "5,6" }));
            // Assignment ids pass through as one comma-joined string.
            Assert.Equal("5,6", Sent("API.UnlockUserCourse")["@AssignmentIDs"]);
        }

        [Fact]
        public async Task CategoriesAndAuthorsAreLookedUp()
        {
            Answer("API.GetCourseCategory", Table("CategoryID:bigint, CategoryName:nvarchar, Response:nvarchar", new object[] { 4L, "Safety", "EXISTS" }));
            var category = Assert.Single(await dal.GetCourseCategory("u1", new AdminClsCourseCategory { domainID = 3, name = "Safety" }));
            // categoryID and response are read from the CategoryID and Response columns.
            Assert.Equal((4L, "EXISTS"), (category.categoryID, category.response));
            Assert.Equal("Safety", Sent("API.GetCourseCategory")["@CategoryName"]);

            Answer("API.GetCourseAuthor", Table("Ref_Author_ID:bigint, AuthorName:nvarchar, Response:nvarchar", new object[] { 6L, "Bo", "ADDED" }));
            var author = Assert.Single(await dal.GetCourseAuthor("u1", new ClsCourseAuthor { domainID = 3, AuthorName = "Bo", emailID = "bo@x.y" }));
            Assert.Equal((6L, "ADDED"), (author.AuthorID, author.response));
            // The author's email reaches the procedure as @EmailID.
            Assert.Equal("bo@x.y", Sent("API.GetCourseAuthor")["@EmailID"]);
        }

        [Fact]
        public async Task MissingUserDataIsSynced()
        {
            Answer("API.SyncUserMissingData", Scalar("SYNCED"));
            Assert.Equal("SYNCED", await dal.SyncUserMissingData("u1", new ClsUserMissingData { Ref_Domain_ID = 3, Ref_CourseID = "57", Ref_User_ID = "9", DataElement = "Email", InputValue = "a@b.c" }));
            // The acting user code is sent as @Created_By, while the course id and input value
            // stay strings.
            Assert.Equal(("u1", "a@b.c", "57"), ((string)Sent("API.SyncUserMissingData")["@Created_By"], (string)Sent("API.SyncUserMissingData")["@InputValue"], (string)Sent("API.SyncUserMissingData")["@Ref_CourseID"]));
        }
    }
}
