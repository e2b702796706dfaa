/*
 * Learner-side tests of the assessment data access class. They cover reading topic and assessment
 * lists, reading details through the cache that an admin save clears, starting an attempt, and
 * getting the encrypted question player. They also check how answers are packed into strings and
 * how subjective answers are saved before the status. Each step answers a procedure with rows
 * built from column lists, then checks both the mapped objects and the parameters the procedure
 * got. A cached details entry is shared with other runs, so that test uses a random id and removes
 * its cache key before and after use.
 */
using Galravia.API.DataAccessLayer;
using Galravia.API.DataAccessLayer.Assessment;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Assessment;
using Galravia.API.Security;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Assess.AssessData;
using static Galravia.API.Tests.TestConfig;
using AdminAssessmentDataAccessLayer = Galravia.API.DataAccessLayer.Admin.Assessment.AssessmentDataAccessLayer;

namespace Galravia.API.Tests.Assess
{
    public class LearnerAssessmentTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own data
        /// access object from Create.
        /// </summary>
        private readonly AssessmentDataAccessLayer dal = Create<AssessmentDataAccessLayer>();

        /// <summary>
        /// Column shape shared by the four quick-view procedures in the loop below. Text columns
        /// that are not given hold their own names, so name reads back as "name".
        /// </summary>
        private const string QuickView = "Id:bigint, Ref_Topic_ID:bigint, Ref_UAssAign_ID:bigint, AssignmentVersionNo:int, name, status, score:int, duration, DueDateTime, AssessmentAssignedDate, AssessmentEndDate, LastAccessedOn, AssignedDate, EndDate";

        /// <summary>
        /// Second result set of the details procedure. Only the id and the question time are
        /// overridden. Every other text column, such as Assessment_Name, keeps its own name as its
        /// value.
        /// </summary>
        private const string Details = "Ref_Assestment_ID:bigint, Ref_Topic_ID:bigint, Ref_FF_ID:bigint, Assessment_Name, AssessmentType, Description, IsCertificate, R_image, Price, sequence, Assessment_Duration, PassingScore, AssessmentStartDate, AssessmentEndDate, ScoreDisplay_Text, AssessmentLockOnAttempts:int, DisplayResultType, ResultDateAndtime, TimeBaseAssessment, AssessmentQuestiontime:bigint, Instructions, IsMandatory:bit, IsFeedbackMandatory:bit, IsFeedBackInPopUp:bit, IsResume:bit, IsRepeatAllowed:bit, IsQuesRandomize:bit, IsRandomizeOptions:bit, LockAfterPassed:bit, SkipQuestions:bit, IsPreview:bit, IsCategorize:bit, CategoryGrouping:bit, ShowCategory:bit, ShowComplexity:bit, ShowCategoryCutOff:bit, IsCompetencyBasedQuestion:bit";

        [Fact]
        public async Task TheLearnersAssessmentListsAreRead()
        {
            Answer("dbo.GetUserAssignedAssessmentTopicList", One("Ref_Topic_ID:bigint, ParentID:bigint, Topic_Name, TopicImage, TopicDescription, Completed:int, InProgress:int, NotDeclared:int, UnderEvaluation:int, NotStarted:int, IsParent:int, IsContentAvailable:int", "Topic_Name", "Safety", "Completed", 4));
            // The mandatory flag is passed as the text "1" and reaches @Mandatory as the int 1.
            // The status text goes through unchanged.
            var topics = await dal.GetUserAssignedAssessmentTopicList("u1", 3, "1", "ALL", "COMPLETED");
            Assert.Equal(("Safety", 4), (topics[0].Topic_Name, topics[0].Completed));
            Assert.Equal((1, "COMPLETED"), (Sent("dbo.GetUserAssignedAssessmentTopicList")["@Mandatory"], Sent("dbo.GetUserAssignedAssessmentTopicList")["@Status"]));

            Answer("dbo.GetUserAssignedTopicAssessmentList", One("Ref_Assestment_ID:bigint, Ref_Topic_ID:bigint, Ref_UAssAign_ID:bigint, AssignmentOrder:int, AssignmentVersionNo:int, Assessment_Name, description, sequence, status, Duration, certificate, thumbnailURL, scoreDisplayType, IsMandatory:bit, Availability", "Ref_Assestment_ID", 40L, "Ref_UAssAign_ID", 900L));
            var inTopic = await dal.GetUserAssignedTopicAssessmentList("u1", 3, 12);
            // Availability is not given, so it reads back as its column name. Ref_Assestment_ID
            // maps to id and Ref_UAssAign_ID maps to AssignmentID.
            Assert.Equal((40L, 900L, "Availability"), (inTopic[0].id, inTopic[0].AssignmentID, inTopic[0].availability));
            Assert.Equal(12L, Sent("dbo.GetUserAssignedTopicAssessmentList")["@TopicID"]);

            // All four methods take domain, user code, an offset and a count, and map rows into
            // the same quick-view type, so one answer shape and one set of checks covers them.
            foreach (var (procedure, read) in new (string, Func<List<ClsQuickViewAssessment>>)[]
            {
                ("API.RecentAssignedAssessments", () => dal.GetRecentlyAssignedAssessment(3, "u1", 0, 5)),
                ("API.UpcomingExpiryAssessments", () => dal.GetUpcomingExpireAssessment(3, "u1", 0, 5)),
                ("API.RecentAccessedAssessments", () => dal.GetRecentlyAccessedAssessment(3, "u1", 0, 5)),
                ("API.GetUserMandatoryAssessmentList", () => dal.GetUserMandatoryAssessmentList(3, "u1", 0, 5)),
            })
            {
                Answer(procedure, One(QuickView, "Id", 40L, "score", 80));
                ClsQuickViewAssessment quick = Assert.Single(read());
                Assert.Equal((40L, 80, "name"), (quick.id, quick.score, quick.name));
                // The domain id 3 is sent as a long, but the count 5 stays an int.
                Assert.Equal((3L, 5), (Sent(procedure)["@domainId"], Sent(procedure)["@count"]));
            }

            Answer("dbo.Get_LMS_Topic_Hierarchy", One("Ref_Topic_ID:bigint, Topic_Name, parentID:bigint, Topic_Image, Topic_Description, IsAssignmentAvailable:int", "Ref_Topic_ID", 12L, "parentID", 2L));
            // The last argument is null and reaches @IsExpired as DBNull.Value. The user id 77 is
            // sent as a long.
            var tree = await dal.GetTopicHierarchies(77, 3, "ALL", "1", "R", "2", null);
            Assert.Equal((12L, 2L), (tree[0].Ref_Topic_ID, tree[0].Parent_ID));
            Assert.Equal((77L, DBNull.Value), (Sent("dbo.Get_LMS_Topic_Hierarchy")["@UserId"], Sent("dbo.Get_LMS_Topic_Hierarchy")["@IsExpired"]));
        }

        [Fact]
        public async Task DetailsAreReadThroughTheCacheWhichAnAdminSaveClears()
        {
            // The id falls between 700000 and 799999, which keeps the cache key apart from entries
            // other runs may leave behind.
            long id = 700000 + Random.Shared.Next(100000);
            var cache = new RedisCacheService();
            // Removing the key first makes the first read go to the database rather than to a
            // cached entry.
            cache.RemoveCache("Assessment_" + id);
            // Two result sets in order: the topic row that fills topics, then the details row.
            Answer("API.GetUserAssessmentsDetails", One("Ref_Topic_ID:bigint, Topic_ParentID:bigint, Topic_Name", "Topic_Name", "Safety"), One(Details, "Ref_Assestment_ID", id, "AssessmentQuestiontime", 45L));

            var first = await dal.GetAssessmentDetails("u1", 3, id);
            Assert.Equal((id, 45L, "Safety"), (first[0].id, first[0].AssessmentQuestiontime, first[0].topics[0].Topic_Name));
            Assert.Equal(id, Sent("API.GetUserAssessmentsDetails")["@AssessmentID"]);
            // The first read stores the details under "Assessment_" plus the id.
            Assert.NotNull(cache.GetCache("Assessment_" + id));

            Db.ClearCalls();
            // With the calls cleared, this read makes no database call at all. Its values, such as
            // the plain Assessment_Name, come from the cached entry.
            var second = await dal.GetAssessmentDetails("u1", 3, id);
            Assert.Empty(Db.Calls);
            Assert.Equal(("Assessment_Name", "Safety"), (second[0].name, second[0].topics[0].Topic_Name));

            Set("API.AddModifyAssessment", Scalar(id));
            // A nonzero assessID makes the save a modify. The save removes the cached details for
            // that id, which the next assertion checks.
            var saved = await Create<AdminAssessmentDataAccessLayer>().AddModifyAssessment("u1", new ClsAdminAssessment { domainID = 3, assessID = (int)id, questionSelectionStrategy = "static" });
            Assert.Equal("ASSESSMENTMODIFIED", saved.Response);
            Assert.Null(cache.GetCache("Assessment_" + id));

            Db.ClearCalls();
            await dal.GetAssessmentDetails("u1", 3, id);
            // With the entry gone, the next read calls the details procedure exactly once and
            // caches again.
            Assert.Single(Db.Calls, c => c.Procedure == "API.GetUserAssessmentsDetails");
            // Removes the entry this read stored, so no later run finds it.
            cache.RemoveCache("Assessment_" + id);

            Answer("API.GetUserAssessmentDetails", One("Id:bigint, AssignmentID:bigint, LPAssignmentID:bigint, AssignmentVersionNo:int, Price, AddToCart, Status, Score:int, FeedBack, ReviewStatus, Percentage, IsEnrolled, Availability, CertificateURL, TotalDuration, AssessmentDueDateTime, Assesment_Date, AssessementAttempts:int, Expiry_Comment", "Status", "PASSED", "AssessementAttempts", 2));
            // Only Status and AssessementAttempts are given; they map to status and
            // assessementAttempts.
            var status = Assert.Single(await dal.GetUserAssessmentStatusDetails("u1", 3, 40, 900));
            Assert.Equal(("PASSED", 2), (status.status, status.assessementAttempts));
            Assert.Equal((40L, 900L), (Sent("API.GetUserAssessmentDetails")["@AssessID"], Sent("API.GetUserAssessmentDetails")["@AssignmentID"]));
        }

        [Fact]
        public async Task AnAttemptIsStartedItsQuestionsComeEncryptedAndItsAnswersArePacked()
        {
            Answer("dbo.SetUserAssessmentAttempts", Scalar(55L));
            // The procedure's scalar 55 becomes ObjectID with the message Success. The fifth
            // argument, 10, reaches @QuestionThrown.
            var started = await dal.SetUserAssessmentAttempts(3, "u1", 40, 900, 10, "C");
            Assert.Equal(("Success", 55L), (started.message, started.ObjectID));
            Assert.Equal(10, Sent("dbo.SetUserAssessmentAttempts")["@QuestionThrown"]);

            // Eight result sets, in order. They hold the assessment, the config with three extra
            // marking columns, attempts, one question of type MCQ, and no attachments. Next come
            // option rows for questions 71 and 72, then a match row pointing question 71 at option
            // 5, and finally the categories.
            Answer("dbo.GetAssessmentQuestionOptionList",
                One(PlayerAssessment, "Ref_Assestment_ID", 40L, "Assessment_Name", "Safety"), One(PlayerConfig + ", ShowRank:bit, MarkingType, Deduction:decimal", "MarkingType", "NEGATIVE", "Deduction", 0.25m),
                One(PlayerAttempts), One(PlayerQuestions + ", QuestionType_Name", "Ref_QuestionBank_ID", 71L, "QuestionType_Name", "MCQ"), Many(PlayerAttachments),
                Many(PlayerOptions, new object[] { "Ref_QuestionBank_ID", 71L, "Question_Option", "Water" }, new object[] { "Ref_QuestionBank_ID", 72L }),
                One("Ref_QuestionBank_ID:bigint, Ref_LeftOption_ID:bigint, Ref_AssQOption_ID:bigint", "Ref_QuestionBank_ID", 71L, "Ref_AssQOption_ID", 5L), One(PlayerCategories));
            string encrypted = await dal.GetAssessmentQuestionOptionList(3, "u1", 40, 900);
            // The player comes back as an AES-encrypted string. It is decrypted with a
            // 16-character key taken from the start of the passphrase text and parsed as JSON.
            JObject player = JObject.Parse(ClsEncryption.JSDecryptStringAES(encrypted, "PASS_PHRASE_PLACEHOLDER_VALUE".Substring(0, 16)));
            Assert.Equal(("Safety", "NEGATIVE", 0.25m, "MCQ"), ((string)player["name"], (string)player["config"]["MarkingType"], (decimal)player["config"]["Deduction"], (string)player["questions"][0]["type"]));
            // Only one option lands under question 71, so the row for 72 is not attached to it.
            // The match row's Ref_AssQOption_ID shows up as rightOptionId in that option's
            // answerList.
            Assert.Equal(("Water", 5L), ((string)Assert.Single(player["questions"][0]["options"])["name"], (long)player["questions"][0]["options"][0]["answerList"][0]["rightOptionId"]));
            Assert.Equal(900L, Sent("dbo.GetAssessmentQuestionOptionList")["@AssignmentID"]);

            var status = new ClsUserAssessmentStatus
            {
                domainId = 3, assignmentId = 900, assessmentId = 40, attemptLogId = 55, status = "COMPLETED", score = "8", outOfMark = "10",
                answers = new List<Answer> { new Answer { questionId = "71", selectedOptionID = "5" }, new Answer { questionId = "72", selectedOptionID = "6" } },
                matchTheColumn = new List<MatchTheColumn> { new MatchTheColumn { questionId = "73", optionId = "1", selectedOptionId = "2" } },
            };
            Answer("dbo.SetUserAssessmentAttemptTrack");
            // Each answer is packed as questionId#selectedOptionID followed by a bar, giving
            // 71#5|72#6|. Each match row is packed as questionId,optionId#selectedOptionId|,
            // giving 73,1#2|.
            Assert.Equal("Success", await dal.SetUserAssessmentAttemptTrack("u1", status, "C"));
            var track = Sent("dbo.SetUserAssessmentAttemptTrack");
            Assert.Equal(("71#5|72#6|", "73,1#2|", 55L), (track["@QuestionAnswerSting"], track["@MatchTheColumnSting"], track["@AttemptLogID"]));

            Answer("dbo.SetUserAssessmentStatus");
            // The status call sends the same packed answer string. No assessment type is set, so
            // the subjective procedure is never called.
            Assert.Equal("Success", await dal.SetUserAssessmentStatus("u1", status, "C"));
            Assert.Equal(("71#5|72#6|", "COMPLETED"), (Sent("dbo.SetUserAssessmentStatus")["@QuestionAnswerSting"], Sent("dbo.SetUserAssessmentStatus")["@Status"]));
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "dbo.SetUserSubjectiveAssessmentStatus");
        }

        [Theory]
        [InlineData("Subjective")]
        [InlineData("TYPING")]
        public async Task SubjectiveAndTypingAnswersAreSavedOneByOneBeforeTheStatus(string type)
        {
            Answer("dbo.SetUserAssessmentStatus");
            // Set answers the per-answer procedure without forgetting the call made by the status
            // setup above it.
            Set("dbo.SetUserSubjectiveAssessmentStatus");
            var status = new ClsUserAssessmentStatus
            {
                domainId = 3, attemptLogId = 55, assessmenttype = type, matchTheColumn = new List<MatchTheColumn>(),
                answers = new List<Answer> { new Answer { questionId = "71", selectedOptionID = "0", option = new List<Option> { new Option { questionId = 71, id = 5, otherValue = "Use water", WPM = 40 }, new Option { questionId = 71, id = 6 } } } },
            };
            // Each option of the answer produces one call. The first option's otherValue becomes
            // @Answer and its WPM 40 is sent as a short. The second option has no text and sends
            // an empty string.
            await dal.SetUserAssessmentStatus("u1", status, null);
            var saved = AllSent("dbo.SetUserSubjectiveAssessmentStatus");
            Assert.Equal(("Use water", (short)40, ""), (saved[0]["@Answer"], saved[0]["@WPM"], saved[1]["@Answer"]));
            // The status procedure is the last call, after both per-option saves.
            Assert.Equal("dbo.SetUserAssessmentStatus", Db.Calls.Last().Procedure);
        }

        [Fact]
        public async Task AttemptActivityIsRecordedAndReadAndCapturesAreSaved()
        {
            Answer("dbo.SetUserAssessmentAttemptActivity");
            // The activity JSON is passed through to @ActivityJson unchanged.
            Assert.Equal("Success", await dal.SetUserAssessmentAttemptActivity("u1", new ClsUserAssessmentActivity { domainId = 3, assignmentId = 900, assessmentId = 40, activityjson = "{\"q\":71}" }));
            Assert.Equal("{\"q\":71}", Sent("dbo.SetUserAssessmentAttemptActivity")["@ActivityJson"]);

            Answer("dbo.GetUserAssessmentAttemptActivity", One("ActivityJson", "ActivityJson", "{\"q\":71}"));
            Assert.Equal("{\"q\":71}", (await dal.GetUserAssessmentAttemptActivity("u1", 3, 40, 900)).activityjson);
            Assert.Equal(40L, Sent("dbo.GetUserAssessmentAttemptActivity")["@AssessmentID"]);

            Answer("dbo.SetUserAssessmentCameraCapture");
            await dal.SetUserAssessmentCameraCapture("u1", new ClsUserAssessmentScreenshot { domainId = 3, assignmentId = 900, assessmentId = 40, captureType = "IMAGE", captureUrl = "c.jpg" });
            Assert.Equal(("IMAGE", "c.jpg"), (Sent("dbo.SetUserAssessmentCameraCapture")["@CaptureType"], Sent("dbo.SetUserAssessmentCameraCapture")["@CaptureUrl"]));
        }

        [Fact]
        public async Task RankAndAttemptHistoryAreRead()
        {
            Answer("API.GetUserAssessmentRank", One("UserName, Rank:int", "UserName", "Ann", "Rank", 1));
            // The rank comes back as JSON text of the rows, and the row's Rank 1 reads back as an
            // int.
            Assert.Equal(1, (int)JArray.Parse(await dal.GetUserAssessmentRank("u1", 3, 40))[0]["Rank"]);
            Assert.Equal(40L, Sent("API.GetUserAssessmentRank")["@AssessmentID"]);
            Answer("API.GetUserAssessmentRank", Many("UserName"));
            // A result set with no rows makes the method return an empty string.
            Assert.Equal("", await dal.GetUserAssessmentRank("u1", 3, 40));

            Answer("API.GetAssessmentAttemptHistory", One("Ref_UserAssAttLog_ID:bigint, AssesmentAttempt:int, Assesment_Mark, Assesment_Status, CREATED_DATETIME, ReviewStatus, TotalDuration", "Ref_UserAssAttLog_ID", 55L, "AssesmentAttempt", 2));
            var history = Assert.Single(await dal.GetAssessmentAttemptHistory(3, "u1", 40, 900));
            // TotalDuration is not given and keeps its column name, while AssesmentAttempt maps to
            // attempt.
            Assert.Equal((55L, 2, "TotalDuration"), (history.attemptId, history.attempt, history.TotalDuration));
            Assert.Equal("u1", Sent("API.GetAssessmentAttemptHistory")["@Ref_UserCode"]);
        }
    }
}
