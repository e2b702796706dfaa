/*
 * Each test primes a stored procedure's reply with Answer and Table, calls a catalogue or
 * user-activity data-access method, then checks two things: how the returned rows map onto entity
 * fields, and which parameters the method passed, read back through Sent. One test covers browsing
 * the catalogue by filters, topics, objects, new additions and trainings. Another covers enrolling
 * and listing enrolments. The last covers looking up course progress, pending mandatory courses
 * and completed courses. Several checks answer with an empty reply or send null or empty
 * arguments, to pin down what comes back and which values reach the procedure as DBNull.
 */
using Galravia.API.DataAccessLayer.Catalogue;
using Galravia.API.DataAccessLayer.Elearn;
using Galravia.API.Entity.Catalogue;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Audience
{
    public class CatalogueAndActivityTests
    {
        /// <summary>
        /// Both data-access objects come from Create, and xUnit builds a new class instance for
        /// every test, so each test gets its own pair.
        /// </summary>
        private readonly CatalogueDataAccessLayer catalogue = Create<CatalogueDataAccessLayer>();
        private readonly UserActivityDataAccessLayer activity = Create<UserActivityDataAccessLayer>();

        [Fact]
        public async Task TheCatalogueIsBrowsedByFiltersTopicsObjectsNewcomersAndTrainings()
        {
            // Filters come back as a JSON string rather than entities, so the check parses it with
            // JArray and reads the Name of the first element.
            Answer("API.GetUserCatalogueFilters", Table("FilterType:nvarchar, Name:nvarchar", new object[] { "LEVEL", "Beginner" }));
            Assert.Equal("Beginner", (string)JArray.Parse(await catalogue.GetUserCatalogueFilters("u5", 3, "COURSE"))[0]["Name"]);
            // The user code and catalogue type reach the procedure as plain strings; the domain
            // argument 3 is not checked here.
            Assert.Equal(("COURSE", "u5"), (Sent("API.GetUserCatalogueFilters")["@CatalogueType"], Sent("API.GetUserCatalogueFilters")["@UserCode"]));
            // A reply that has columns but no rows makes the method return an empty string, not an
            // empty JSON array.
            Answer("API.GetUserCatalogueFilters", Table("FilterType:nvarchar"));
            Assert.Equal("", await catalogue.GetUserCatalogueFilters("u5", 3, "COURSE"));

            // The same filter object feeds both the topic-list call and the topic-object call;
            // TopicID and LevelID are strings, and Duration and Count are numbers.
            var filters = new ClsCatalogueFilters { DomainID = 3, CatalogueType = "ALL", TopicID = "8", LevelID = "1", Duration = 60, StartCount = 0, Count = 10 };
            Answer("API.GetUserCatalogueTopicList", Table("Ref_Topic_ID:bigint, parentID:bigint, IsParent:int, Topic_Name:nvarchar, Topic_image:nvarchar, Topic_Description:nvarchar, ContentAvailable:int", new object[] { 8L, 0L, 1, "Safety", null, null, 4 }));
            // The ContentAvailable column surfaces as IsContentAvailable, so the row value 4 reads
            // back as 4.
            Assert.Equal(("Safety", 4), (await catalogue.GetUserCatalogueTopicList("u5", filters)).Select(t => (t.Topic_Name, t.IsContentAvailable)).Single());
            // TopicID goes out unchanged as the string "8", and Duration 60 and Count 10 are
            // copied straight from the filter object.
            Assert.Equal(("8", 60, 10), (Sent("API.GetUserCatalogueTopicList")["@TopicID"], Sent("API.GetUserCatalogueTopicList")["@Duration"], Sent("API.GetUserCatalogueTopicList")["@Count"]));

            // The reply holds three result sets in order (courses, assessments, learning paths),
            // and the method maps them into courses, assessmentList and LearningPath respectively.
            Answer("API.GetUserCatalogueTopicObjectList",
                Table("Ref_Course_ID:bigint, Ref_Topic_ID:bigint, OrderNo:int, Course_Type:nvarchar, Course_ID:nvarchar, Course_Name:nvarchar, ThumbnailURL:nvarchar, Course_Time:nvarchar, CourseLevel:nvarchar, ProviderName:nvarchar, AuthorName:nvarchar, LongDescription:nvarchar, Course_Status:nvarchar, Price:nvarchar, AddToCart:nvarchar, IsLiked:nvarchar, IsBookmarked:nvarchar",
                    new object[] { 11L, 8L, 1, "SCORM", "c1", "Fire", null, "30", "L1", "Acme", "Tom", null, "New", "0", "N", "Y", "N" }),
                Table("Id:bigint, Ref_Topic_ID:bigint, OrderNo:int, name:nvarchar, description:nvarchar, Duration:nvarchar, ThumbnailURL:nvarchar, status:nvarchar, scoreDisplayType:nvarchar, IsLiked:nvarchar, IsBookmarked:nvarchar",
                    new object[] { 70L, 8L, 2, "Fire quiz", null, "15", null, "New", "%", "N", "N" }),
                Table("Ref_LP_ID:bigint, OrderNo:int, LearningPathID:nvarchar, LearningPath_Name:nvarchar, Description:nvarchar, ImagePath:nvarchar, Percentage:decimal, Price:nvarchar, AddToCart:nvarchar, IsLiked:nvarchar, IsBookmarked:nvarchar",
                    new object[] { 90L, 3, "lp1", "Onboarding", null, "/i.png", 25.5m, "0", "N", "N", "Y" }));
            var objects = await catalogue.GetUserCatalogueTopicObjectList("u5", filters);
            // The decimal Percentage 25.5 is kept exactly as learning-path percentage, and the
            // snake-case and lower-case columns both map onto name.
            Assert.Equal(("Fire", "Fire quiz", 25.5m), (objects.courses[0].name, objects.assessmentList[0].name, objects.LearningPath[0].percentage));
            // This reply has only the course table, and LearningPath still comes back as an empty
            // list; Assert.Empty would throw if it were null.
            Answer("API.GetUserCatalogueTopicObjectList", Table("Ref_Course_ID:bigint"));
            Assert.Empty((await catalogue.GetUserCatalogueTopicObjectList("u5", filters)).LearningPath);

            Answer("API.GetRecentAddedObjectsInCatalogue", Table("Ref_Topic_ID:bigint, ObjectID:bigint, Topic_Name:nvarchar, ObjectName:nvarchar, CreatedDate:nvarchar, EndDate:nvarchar", new object[] { 8L, 11L, "Safety", "Fire", "2026-01-01", null }));
            Assert.Equal((11L, "Fire"), (await catalogue.GetRecentAddedObjectsInCatalogue(3, "u5", "COURSE", 0, 5)).Select(o => (o.ObjectID, o.ObjectName)).Single());
            // The last argument, 5, is the one sent as @Count; the 0 before it is not checked.
            Assert.Equal(5, Sent("API.GetRecentAddedObjectsInCatalogue")["@Count"]);

            // The first table holds the training header and the second holds its batches, which
            // end up in training.batchCatalogue.
            Answer("API.GetTrainingNameWithBatchList",
                Table("Ref_Training_ID:bigint, TrainingName:nvarchar, CategoryName:nvarchar, Level_Name:nvarchar, ImageUrl:nvarchar, Description:nvarchar", new object[] { 21L, "First aid", "Health", "L1", null, null }),
                Table("Ref_TrainingBatch_ID:bigint, BatchID:nvarchar, BatchName:nvarchar, VenueName:nvarchar, Language_Name:nvarchar, TrainerName:nvarchar, NoOfSession:int, StartDate:nvarchar, StartTime:nvarchar, EndDate:nvarchar, EndTime:nvarchar, IsEnrolled:nvarchar, SelfNominationRange:nvarchar",
                    new object[] { 31L, "B-1", "Morning", "Hall A", "English", "Tom", 2, "2026-02-01", "09:00", "2026-02-02", "12:00", "N", "1-5" }));
            var training = await catalogue.GetTrainingNameWithBatchList(3, "u5", 21);
            Assert.Equal(("First aid", "Hall A", 2), (training.name, training.batchCatalogue[0].VenueName, training.batchCatalogue[0].NoOfSession));
            // The int argument 21 arrives at the procedure as a long, because a boxed 21 would not
            // equal 21L.
            Assert.Equal(21L, Sent("API.GetTrainingNameWithBatchList")["@TrainingID"]);
        }

        [Fact]
        public async Task AUserEnrolsThemselfAndTheEnrolmentsAreListed()
        {
            // Enroll returns the text of the Result column, here ENROLLED.
            Answer("API.ModuleEnrolment", Table("Result:nvarchar", new object[] { "ENROLLED" }));
            Assert.Equal("ENROLLED", await catalogue.Enroll("u5", new ClsEnroll { DomainID = 3, Module_ID = 11, ModuleType = "COURSE" }));
            // Module_ID is sent as a long and the user code comes from the first argument, not
            // from the ClsEnroll object.
            Assert.Equal(("u5", 11L, "COURSE"), (Sent("API.ModuleEnrolment")["@User_Code"], Sent("API.ModuleEnrolment")["@Module_ID"], Sent("API.ModuleEnrolment")["@ModuleType"]));
            // With no result table at all, Enroll falls back to an empty string.
            Answer("API.ModuleEnrolment");
            Assert.Equal("", await catalogue.Enroll("u5", new ClsEnroll { DomainID = 3, Module_ID = 11, ModuleType = "COURSE" }));

            Answer("API.GetEnrolledUsersList", Table("Ref_User_ID:bigint, User_Code:nvarchar, UserName:nvarchar, Ref_Module_ID:bigint, ModuleName:nvarchar, ModuleType:nvarchar", new object[] { 5L, "u5", "Ann", 11L, "Fire", "COURSE" }));
            var enrolled = Assert.Single(await catalogue.GetEnrolledUsersList(3, "u5"));
            Assert.Equal(("u5", 11L, "Fire"), (enrolled.userCode, enrolled.moduleID, enrolled.moduleName));
            // The domain id goes out as a long even though it is passed as an int.
            Assert.Equal((3L, "u5"), (Sent("API.GetEnrolledUsersList")["@DomainID"], Sent("API.GetEnrolledUsersList")["@UserCode"]));
        }

        [Fact]
        public async Task CourseProgressPendingTeamAndCompletedCoursesAreLookedUp()
        {
            Answer("API.GetUserCourseProgress", Table("Ref_Course_ID:bigint, User_Email:nvarchar, RawScore:nvarchar, Course_Status:nvarchar, Total_AccessTime:nvarchar, CompletedOn:nvarchar, LastAccessedOn:nvarchar", new object[] { 11L, "a@x.org", "80", "Completed", "01:00", "2026-01-05", "2026-01-05" }));
            // The content id is given as the string "11", but it is matched here against the long
            // 11 that the reply row also carries.
            Assert.Equal((11L, "Completed"), (await activity.GetUserCourseProgress(3, "a@x.org", "11", "")).Select(p => (p.contentId, p.status)).Single());
            // The string "11" is converted to a long parameter, and the empty start date is sent
            // as DBNull.
            Assert.Equal((11L, DBNull.Value), (Sent("API.GetUserCourseProgress")["@ContentID"], Sent("API.GetUserCourseProgress")["@StartDate"]));
            // An empty email and a null content id both become DBNull, while a non-empty start
            // date passes through as text.
            await activity.GetUserCourseProgress(3, "", null, "2026-01-01");
            Assert.Equal((DBNull.Value, DBNull.Value, "2026-01-01"), (Sent("API.GetUserCourseProgress")["@UserEmail"], Sent("API.GetUserCourseProgress")["@ContentID"], Sent("API.GetUserCourseProgress")["@StartDate"]));

            // The pending mandatory and completed course procedures share this column list, so the
            // same row shape is used for both.
            const string Mandatory = "Course_Name:nvarchar, RawScore:nvarchar, Course_Status:nvarchar, LastAccessedOn:nvarchar, AssignmentDate:nvarchar, DeepLink:nvarchar, CompletedOn:nvarchar";
            Answer("API.GetUserPendingMandatoryCourses", Table(Mandatory, new object[] { "Fire", null, "Pending", null, "2026-01-01", "/c/11", null }));
            // The DeepLink column maps to deepLink; the nulls in the other columns do not stop the
            // row from mapping.
            Assert.Equal("/c/11", Assert.Single(await activity.GetUserPendingMandatoryCourses(3, "a@x.org")).deepLink);
            Assert.Equal("a@x.org", Sent("API.GetUserPendingMandatoryCourses")["@UserEmail"]);

            Answer("API.GetTeamPendingMandatoryCourses", Table("User_Code:nvarchar, User_Email:nvarchar, UserName:nvarchar, Course_Name:nvarchar, RawScore:nvarchar, Course_Status:nvarchar, LastAccessedOn:nvarchar, AssignmentDate:nvarchar", new object[] { "u6", "b@x.org", "Bob", "Fire", null, "Pending", null, "2026-01-01" }));
            // The team version adds user columns, so each row carries both who (userName) and
            // which course (courseName).
            Assert.Equal(("Bob", "Fire"), (await activity.GetTeamPendingMandatoryCourses(3, "a@x.org")).Select(c => (c.userName, c.courseName)).Single());

            Answer("API.GetUserCompletedCourses", Table(Mandatory, new object[] { "Fire", "80", "Completed", null, "2026-01-01", null, "2026-01-05" }));
            // A null email is accepted; the CompletedOn text maps to completedOn unchanged.
            Assert.Equal("2026-01-05", Assert.Single(await activity.GetUserCompletedCourses(3, null)).completedOn);
            Assert.Equal(DBNull.Value, Sent("API.GetUserCompletedCourses")["@UserEmail"]);
        }
    }
}
