/*
 * Tests of the admin assignment data access class. Most steps answer a procedure with typed result
 * sets, call one method, and check the mapped objects and the parameters sent. Several methods
 * read three result sets in order: users, user masters, then the module's rows. Some methods send
 * one procedure call per list item, some add follow-up calls for template mappings or batch plans,
 * and the missing-data sync sends a single text batch. Answer forgets earlier calls, so counts
 * over Db.Calls cover only the calls made since the last Answer.
 */
using Galravia.API.DataAccessLayer.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.Audience.AudienceTests;

namespace Galravia.API.Tests.Audience
{
    public class AssignmentManagementTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own data access object.
        /// </summary>
        private readonly AssignmentDataAccessLayer dal = Create<AssignmentDataAccessLayer>();
        /// <summary>
        /// One fixed GUID used as assignment code, event code, template code and module code, so
        /// each check can compare against it.
        /// </summary>
        private static readonly Guid G1 = Guid.Parse("11111111-1111-1111-1111-111111111111");

        /// <summary>
        /// One active user, id 5, with a null middle name. The list methods read this set first.
        /// </summary>
        private static StubResultSet Users() => Table("Ref_User_ID:bigint, User_Code:nvarchar, User_Email:nvarchar, Salutation:nvarchar, User_FirstName:nvarchar, User_MiddleName:nvarchar, User_SurName:nvarchar, User_Type:nvarchar, User_Date_Of_Joining:nvarchar, User_Active:bit",
            new object[] { 5L, "u5", "u5@x.org", "Ms", "Ann", null, "Lee", "Learner", "2025-01-01", true });
        /// <summary>
        /// Maps user 5 to the Region master with value North. The list methods read this set
        /// second.
        /// </summary>
        private static StubResultSet Masters() => Table("Ref_User_ID:bigint, MasterName:nvarchar, UserMasterID:bigint, UserMaster:nvarchar", new object[] { 5L, "Region", 9L, "North" });

        [Fact]
        public async Task LockedAssessmentsAreListedAndUnlocked()
        {
            Answer("API.GetLockedAssessment", Users(), Masters(), Table("Ref_User_ID:bigint, Ref_Assessment_ID:bigint, Ref_UAssAign_ID:bigint, Topic_Name:nvarchar, AssessmentLevel:nvarchar, Assessment_Name:nvarchar, AssessmentLock:nvarchar, AssesmentAttempt:int, AssesmentScore:nvarchar, AssessmentStatus:nvarchar, AssessmentSequenceName:nvarchar, ExpiryComment:nvarchar, DueDate:nvarchar, OverdueCount:int, LastAccessedDate:nvarchar, AssessmentActive:bit, AssessmentMandatory:bit",
                new object[] { 5L, 70L, 700L, "Safety", "L1", "Fire quiz", "LOCKED", 3, "40", "Failed", "Pre", null, "2026-02-01", 1, "2026-01-20", true, false }));
            // The filter's AssessmentIDs and ScoreTo go out as @AssessmentIDs and @ScoreTo, and
            // the calling admin's code goes out as @UserCode.
            var locked = await dal.GetLockedAssessment("admin", new ClsLockedAssessmentFilters { DomainID = 3, AssessmentIDs = "70", ScoreTo = 50 });
            Assert.Equal(("Ann", "North"), (Assert.Single(locked.users).FirstName, Assert.Single(locked.userMasters).UserMaster));
            // Ref_UAssAign_ID 700 maps to AssessmentAssignIDs.
            Assert.Equal((700L, "LOCKED", 3), (locked.lockedAssessment[0].AssessmentAssignIDs, locked.lockedAssessment[0].AssessmentLock, locked.lockedAssessment[0].AssesmentAttempt));
            Assert.Equal(("70", 50, "admin"), (Sent("API.GetLockedAssessment")["@AssessmentIDs"], Sent("API.GetLockedAssessment")["@ScoreTo"], Sent("API.GetLockedAssessment")["@UserCode"]));

            Answer("API.UnlockUserAssessment", Scalar("UNLOCKED"));
            // The assignment ids go through as one comma-separated string, and the procedure's
            // scalar is returned unchanged.
            Assert.Equal("UNLOCKED", await dal.UnlockUserAssessment("admin", new ClsUnlockAssessment { DomainID = 3, AssessmentAssignIDs = "700,701" }));
            Assert.Equal("700,701", Sent("API.UnlockUserAssessment")["@AssessmentAssignIDs"]);
        }

        [Fact]
        public async Task InterventionsAreAssignedAndTheirTemplatesMappedToTheNewAssignment()
        {
            Answer("API.AssignLearningInterventionsToUsers", Table("UserCode:nvarchar, Response:nvarchar, AssignmentCode:nvarchar", new object[] { "u5", "ASSIGNED", "as-1" }, new object[] { "u6", "EXISTS", "as-1" }));
            // Answers the mapping procedure, which the method calls after the assignment.
            Also("API.AddModifyObjectTemplateMapping", Scalar("OK"));
            var request = new ClsLearningInterventionsToUsers { DomainID = 3, UserCode = "u5,u6", CourseIDs = "c1", DueDays = 10, IsMail = "Y",
                templateMapping = new List<TemplateMapping> { new TemplateMapping { DomainID = 3, ConfigureCode = "ignored", EventCode = G1, TemplateCode = G1, DaysFormDate = 2 } } };
            // The two result rows become two responses, in row order.
            var answer = await dal.AssignLearningInterventionsToUsers("admin", request);
            Assert.Equal(new[] { ("u5", "ASSIGNED"), ("u6", "EXISTS") }, answer.Select(a => (a.UserCode, a.Response)));
            Assert.Equal(("admin", "u5,u6", "c1", 10), (Sent("API.AssignLearningInterventionsToUsers")["@AssignedBy"], Sent("API.AssignLearningInterventionsToUsers")["@UserCode"], Sent("API.AssignLearningInterventionsToUsers")["@CourseIDs"], Sent("API.AssignLearningInterventionsToUsers")["@DueDays"]));
            // The mapping's own ConfigureCode is not sent. @ConfigureCode gets the AssignmentCode
            // from the assignment result, as-1, and the admin's code goes to @UserCode.
            Assert.Equal(("as-1", G1, "admin"), (Sent("API.AddModifyObjectTemplateMapping")["@ConfigureCode"], Sent("API.AddModifyObjectTemplateMapping")["@TemplateCode"], Sent("API.AddModifyObjectTemplateMapping")["@UserCode"]));

            Answer("API.AssignLearningInterventionsToUsers", Table("UserCode:nvarchar, Response:nvarchar", new object[] { "u5", "ASSIGNED" }));
            request.templateMapping = null;
            // With no template mappings, only the assignment procedure is called.
            Assert.Single(await dal.AssignLearningInterventionsToUsers("admin", request));
            Assert.Single(Db.Calls);
        }

        [Fact]
        public async Task TrainerBatchesAreListedAssignedPlannedManagedAndViewed()
        {
            Answer("API.GetAssignedBatchList", Table("Ref_TBUND_ID:bigint, Ref_TrainingBatch_ID:nvarchar, BatchID:nvarchar, TrainingName:nvarchar, Category_Name:nvarchar, NominationType:nvarchar, IsAutoAccepted:nvarchar, User_Code:nvarchar, UserName:nvarchar, User_Email:nvarchar, TrainerName:nvarchar, AvailableSeats:nvarchar, WaitingSeats:nvarchar, BatchStatus:nvarchar, UserConfirmed:nvarchar, UserStatus:nvarchar, UserRejectionReason:nvarchar, ManagerRejectionReason:nvarchar, ManagerStatus:nvarchar, AcceptanceRange:nvarchar, IsSelfNominate:nvarchar, IsSendNominate:nvarchar, SelfNominationRange:nvarchar, SendNominationRange:nvarchar",
                new object[] { 31L, "tb1", "B-1", "First aid", "Health", "SELF", "Y", "u5", "Ann", "u5@x.org", "Tom", "4", "0", "OPEN", "Y", "ACCEPTED", null, null, "APPROVED", "7", "Y", "N", "1-5", null }));
            // Ref_TBUND_ID 31 maps to Ref_Assignment_ID, and the filter's BatchIDs is sent as
            // @BatchID.
            var batch = Assert.Single(await dal.GetAssignedBatchList("admin", new ClsAssignedBatchFilter { DomainID = 3, BatchIDs = "B-1" }));
            Assert.Equal((31L, "First aid", "4"), (batch.Ref_Assignment_ID, batch.TrainingName, batch.AvailableSeats));
            Assert.Equal("B-1", Sent("API.GetAssignedBatchList")["@BatchID"]);

            Answer("API.AssignLearningBatchToTrainer", Table("AssignmentID:bigint, Response:nvarchar", new object[] { 88L, "SAVED" }));
            Also("API.AddModifyTrainerBatchPlan", Scalar("PLANNED"));
            // The plan has one step, so one plan row is written for assignment 88.
            var json = await dal.AssignLearningBatchToTrainer("admin", new ClsAssignLearningBatchToTrainer { DomainID = 3, AssignmentName = "OJT", BatchNo = 2, assignmentPlan = new List<AssignmentPlan> { new AssignmentPlan { StepID = 4, BatchPlanKey = "day", BatchPlanValue = "1" } } });
            Assert.Equal("SAVED", (string)JArray.Parse(json)[0]["Response"]);
            // BatchNo 2 reaches the procedure as the string "2".
            Assert.Equal(("OJT", "2"), (Sent("API.AssignLearningBatchToTrainer")["@AssignmentName"], Sent("API.AssignLearningBatchToTrainer")["@BatchNo"]));
            // The plan rows are written by a callback the method does not await.
            SpinWait.SpinUntil(() => Db.Calls.Any(c => c.Procedure == "API.AddModifyTrainerBatchPlan"), 5000);
            // The new AssignmentID 88 from the first call becomes @Ref_LA_ID, and StepID 4 is sent
            // as a long.
            Assert.Equal((88L, 4L, "day"), (Sent("API.AddModifyTrainerBatchPlan")["@Ref_LA_ID"], Sent("API.AddModifyTrainerBatchPlan")["@Ref_Step_ID"], Sent("API.AddModifyTrainerBatchPlan")["@BatchPlanKey"]));

            Answer("API.ManageTrainerLearningAssignments", Scalar("HANDED OVER"));
            // The procedure's scalar is returned as the method's result.
            Assert.Equal("HANDED OVER", await dal.ManageTrainerLearningAssignments("admin", new ClsManageLearningAssignmentTrainer { DomainID = 3, LearningAssignmentID = 88, Action = "HANDOVER" }));
            Assert.Equal((88L, "HANDOVER"), (Sent("API.ManageTrainerLearningAssignments")["@LearningAssignmentID"], Sent("API.ManageTrainerLearningAssignments")["@Action"]));

            Answer("API.GetLearningBatchAssignments", Table("StepID:bigint, Trainee:nvarchar", new object[] { 4L, "u5" }));
            // The rows come back as JSON text. The assignment id 88 is sent as the string "88".
            Assert.Equal("u5", (string)JArray.Parse(await dal.GetLearningBatchAssignments("admin", 3, 88, "STEPS"))[0]["Trainee"]);
            Assert.Equal(("88", "STEPS"), (Sent("API.GetLearningBatchAssignments")["@AssignmentID"], Sent("API.GetLearningBatchAssignments")["@ViewType"]));

            Answer("API.GetAssignedTrainerLearningBatchList", Table("Ref_LearningAssignment_ID:bigint, TrainerCode:nvarchar, AssignmentName:nvarchar, BatchNo:int, ObjectType:nvarchar, ObjectName:nvarchar, UserCount:nvarchar, AssignmentStartDate:nvarchar, AssignmentEndDate:nvarchar, IsActive:nvarchar",
                new object[] { 88L, "t1", "OJT", 2, "Course", "Safety", "12", "2026-01-01", "2026-02-01", "Y" }));
            var trainerBatch = Assert.Single(await dal.GetAssignedTrainerLearningBatchList("admin", new ClsLearningBatchFilter { DomainID = 3, LearningTrainerIDs = "1" }));
            // ObjectName maps to ObjectID and UserCount maps to UserIDs, so Safety and 12 read
            // back under those names.
            Assert.Equal((2, "Safety", "12"), (trainerBatch.BatchNo, trainerBatch.ObjectID, trainerBatch.UserIDs));
            Assert.Equal("1", Sent("API.GetAssignedTrainerLearningBatchList")["@LearningTrainerIDs"]);
        }

        [Fact]
        public async Task EachModulesUserAssignmentsAreViewed()
        {
            Answer("API.GetUserAssignedCourseList", Users(), Masters(), Table("Ref_User_ID:bigint, Ref_Assignment_ID:bigint, Topic_Name:nvarchar, Course_ID:nvarchar, Course_Name:nvarchar, Course_Type:nvarchar, Category_Name:nvarchar, Level_Name:nvarchar, Language_Name:nvarchar, CourseRating:nvarchar, UserScore:nvarchar, CourseStatus:nvarchar, AssessmentStatus:nvarchar, AssessmentAttempts:nvarchar, Pre_AssesmentStatus:nvarchar, Post_AssesmentStatus:nvarchar, TotalAccessTime:nvarchar, LastAccessedDate:nvarchar, DueDate:nvarchar, OverdueCount:int, CourseCompletionDate:nvarchar, CourseMandatory:nvarchar, CourseActive:nvarchar, AssignmentStatus:nvarchar",
                new object[] { 5L, 51L, "Safety", "c1", "Fire", "SCORM", "Health", "L1", "English", "4", "80", "Completed", null, null, null, null, "01:00", null, null, 0, "2026-01-05", "Y", "Y", "Active" }));
            // Reads users, masters and course rows. The filter's CourseLevel is sent as @Level.
            var courses = await dal.GetUserAssignedCourseList("admin", new ClsElearnFilters { DomainID = 3, CourseLevel = "L1" });
            Assert.Equal(("u5", "Fire", 51L), (courses.users[0].UserCode, courses.assignedCourses[0].CourseName, courses.assignedCourses[0].Ref_Assignment_ID));
            Assert.Equal("L1", Sent("API.GetUserAssignedCourseList")["@Level"]);

            Answer("API.GetUserAssignedAssessmentList", Users(), Masters(), Table("Ref_User_ID:bigint, Ref_UAssAign_ID:bigint, Topic_Name:nvarchar, AssessmentLevel:nvarchar, Assessment_Name:nvarchar, AssessmentLock:nvarchar, AssesmentAttempt:int, AssesmentScore:nvarchar, AssessmentStatus:nvarchar, AssessmentSequenceName:nvarchar, ExpiryComment:nvarchar, DueDate:nvarchar, OverdueCount:int, LastAccessedDate:nvarchar, AssessmentActive:bit, AssessmentMandatory:bit, AssignmentStatus:nvarchar",
                new object[] { 5L, 700L, "Safety", "L1", "Fire quiz", "OPEN", 1, "90", "Passed", null, null, null, 0, null, true, true, "Active" }));
            // Ref_UAssAign_ID 700 maps to Ref_Assignment_ID on the assessment rows.
            var assessments = await dal.GetUserAssignedAssessmentList("admin", new ClsAssessmentFilters { DomainID = 3, ReportType = "DETAIL" });
            Assert.Equal((700L, "Passed"), (assessments.assignedAssessment[0].Ref_Assignment_ID, assessments.assignedAssessment[0].AssessmentStatus));
            Assert.Equal("DETAIL", Sent("API.GetUserAssignedAssessmentList")["@ReportType"]);

            Answer("API.GetUserAssignedLearningPathList", Users(), Masters(), Table("Ref_User_ID:bigint, Ref_UserLPMap_ID:bigint, LearningPath_Name:nvarchar, NoOfSteps:nvarchar, Percentage:int, StageCompleted:nvarchar, LearningPathStatus:nvarchar, CompletionDate:nvarchar, LastAccessedDate:nvarchar, ExpiryDate:nvarchar, DueDate:nvarchar, AssignedDate:nvarchar, AssignmentStatus:nvarchar",
                new object[] { 5L, 900L, "Onboarding", "4", 50, "2", "In progress", null, null, null, null, "2026-01-01", "Active" }));
            // Ref_UserLPMap_ID 900 maps to Ref_Assignment_ID, and Percentage stays an int.
            var paths = await dal.GetUserAssignedLearningPathList("admin", new ClsLearningPathFilters { DomainID = 3, VersionNoTo = 4, MangerFeedback = "good" });
            Assert.Equal((900L, 50), (paths.assignedLearningPath[0].Ref_Assignment_ID, paths.assignedLearningPath[0].Percentage));
            Assert.Equal((4, "good"), (Sent("API.GetUserAssignedLearningPathList")["@VersionNoTo "], Sent("API.GetUserAssignedLearningPathList")["@ManagerFeedback"]));

            Answer("API.GetUserAssignedSurvey", Users(), Masters(), Table("Ref_User_ID:bigint, Ref_Assignment_ID:bigint, SurveyName:nvarchar, AssignmentDate:nvarchar, DueDate:nvarchar, ExpiryDate:nvarchar, LastAttemptDate:nvarchar", new object[] { 5L, 61L, "Pulse", "2026-01-01", null, null, null }));
            // The filter's FormCode is sent as @SurveyName, and the masters set fills userMasters.
            var surveys = await dal.GetUserAssignedSurvey("admin", new SurveyQuestionWiseReportFilters { DomainID = 3, FormCode = "f1" });
            Assert.Equal(("Pulse", "North"), (surveys.assignedSurvey[0].SurveyName, surveys.userMasters[0].UserMaster));
            Assert.Equal("f1", Sent("API.GetUserAssignedSurvey")["@SurveyName"]);

            Answer("API.GetUserAssignedLibraryList", Table("Document_Name:nvarchar, User_Code:nvarchar", new object[] { "Handbook", "u5" }));
            // The library rows come back as JSON text rather than typed objects.
            Assert.Equal("Handbook", (string)JArray.Parse(await dal.GetUserAssignedLibraryList("admin", new ClsLibraryReportFilters { DomainID = 3, DocumentIDs = "d1" }))[0]["Document_Name"]);
            Assert.Equal(("d1", 3L), (Sent("API.GetUserAssignedLibraryList")["@DocumentIDs"], Sent("API.GetUserAssignedLibraryList")["@Ref_Domain_ID"]));

            Answer("API.GetAudienceRuleAssignedObjectList", Table("Rule_Name:nvarchar, Object:nvarchar", new object[] { "New hires", "Fire" }));
            Assert.Equal("Fire", (string)JArray.Parse(await dal.GetAudienceRuleAssignedObjectList("admin", new ClsCommonReportFilters { DomainID = 3, AudienceRuleIDs = "r1" }))[0]["Object"]);
            Assert.Equal("r1", Sent("API.GetAudienceRuleAssignedObjectList")["@AudienceRuleIDs"]);
            // A set with a column but no rows makes the method return an empty string.
            Answer("API.GetAudienceRuleAssignedObjectList", Table("Rule_Name:nvarchar"));
            Assert.Equal("", await dal.GetAudienceRuleAssignedObjectList("admin", new ClsCommonReportFilters { DomainID = 3 }));
        }

        [Fact]
        public async Task ThePendingQueueIsListedAndActedOn()
        {
            Answer("API.GetDomainPendingAssignmentQueue", Table("AssignmentCode:uniqueidentifier, Status:nvarchar", new object[] { G1, "PENDING" }));
            // The queue rows come back as JSON text. The status and module code go out as
            // @QueueStatus and @ModuleCode.
            Assert.Equal("PENDING", (string)JArray.Parse(await dal.GetDomainPendingAssignmentQueue("admin", 3, "PENDING", "COURSE"))[0]["Status"]);
            Assert.Equal(("PENDING", "COURSE"), (Sent("API.GetDomainPendingAssignmentQueue")["@QueueStatus"], Sent("API.GetDomainPendingAssignmentQueue")["@ModuleCode"]));

            Answer("API.ManagePendingAssignmentQueue", Scalar("CANCELLED"));
            // The assignment code is sent as a Guid, and the procedure's scalar text is returned.
            Assert.Equal("CANCELLED", await dal.ManagePendingAssignmentQueue("admin", 3, G1, "CANCEL"));
            Assert.Equal((G1, "CANCEL"), (Sent("API.ManagePendingAssignmentQueue")["@AssignmentCode"], Sent("API.ManagePendingAssignmentQueue")["@Action"]));
        }

        [Fact]
        public async Task UsersArePickedForAnAssignment()
        {
            Answer("API.GetUserListForTrainingAssignments", Table("User_Code:nvarchar", new object[] { "u5" }));
            // GetUserListForAssignments calls the training-assignment procedure, passing ObjectID
            // and RuleCode.
            Assert.Equal("u5", (string)JArray.Parse(await dal.GetUserListForAssignments("admin", new ClsUserAssignmentFilters { DomainID = 3, ObjectID = "o1", RuleCode = "r1" }))[0]["User_Code"]);
            Assert.Equal(("o1", "r1"), (Sent("API.GetUserListForTrainingAssignments")["@ObjectID"], Sent("API.GetUserListForTrainingAssignments")["@RuleCode"]));
            Answer("API.GetUserListForTrainingAssignments", Table("User_Code:nvarchar"));
            // No rows give an empty string here too.
            Assert.Equal("", await dal.GetUserListForAssignments("admin", new ClsUserAssignmentFilters { DomainID = 3 }));
        }

        [Fact]
        public async Task AnAssessmentDrivenPathIsAssignedStepByStep()
        {
            Answer("API.AssignAssessmentDrivenLearningPath", Table("UserCode:nvarchar, Response:nvarchar", new object[] { "u5", "ASSIGNED" }));
            var steps = new List<ClsLearningPathSteps> { new ClsLearningPathSteps { stepNo = 1, hours = 2, stepStartDateTime = new DateTime(2026, 1, 1), stepEndDateTime = new DateTime(2026, 1, 2) }, new ClsLearningPathSteps { stepNo = 2, hours = 3, stepStartDateTime = new DateTime(2026, 1, 2), stepEndDateTime = new DateTime(2026, 1, 3) } };
            // Two steps produce two calls. Each is answered with the same one-row set, so two
            // ASSIGNED responses come back.
            var answer = await dal.AssignAssessmentDrivenLearningPath("admin", new ClsAssessmentDriven { DomainID = 3, learningPathID = 77, userIDs = "5", isDeepLink = true, steps = steps });
            Assert.Equal(2, answer.Count(a => a.response == "ASSIGNED"));
            // Db.Calls holds only the two step calls, with @StepNo 1 then 2.
            Assert.Equal(new object[] { 1, 2 }, Db.Calls.Select(c => c.Parameters["@StepNo"]));
            // Sent shows the last call, so @StartDateTime is the second step's start time. Both
            // the deep-link flag and the admin's code are passed through.
            Assert.Equal((77L, true, new DateTime(2026, 1, 2), "admin"), (Sent("API.AssignAssessmentDrivenLearningPath")["@LearningPathID"], Sent("API.AssignAssessmentDrivenLearningPath")["@IsDeepLink"], Sent("API.AssignAssessmentDrivenLearningPath")["@StartDateTime"], Sent("API.AssignAssessmentDrivenLearningPath")["@AssignBy"]));
        }

        [Fact]
        public async Task AUsersAssignmentAndStatusAreReset()
        {
            Answer("API.ResetUserAssignmentAndStatus", Scalar("RESET"));
            Assert.Equal("RESET", await dal.ResetUserAssignmentAndStatus("admin", new ClsResetAssignmentAndStatus { DomainID = 3, ObjectCode = "c1", AssignmentIDs = "51", ResetType = "STATUS", KeepInHistory = true }));
            // IsReportView is not set on the request and is sent as false.
            Assert.Equal(("STATUS", true, false), (Sent("API.ResetUserAssignmentAndStatus")["@ResetType"], Sent("API.ResetUserAssignmentAndStatus")["@KeepInHistory"], Sent("API.ResetUserAssignmentAndStatus")["@IsReportView"]));
        }

        [Fact]
        public async Task ActivityPurchasesAndModuleTypesAreReadAndSaved()
        {
            // Rows map to purchase codes and checked flags in row order. A null code reads back as
            // a null Guid?.
            Answer("Usp_ManageActivitiesPurchase", Table("ActivityPurchase_Code:uniqueidentifier, ActivityPurchase_Name:nvarchar, Is_Checked:bit", new object[] { G1, "Points", true }, new object[] { null, "Badges", false }));
            var purchases = await dal.ModuleActivitiesPurchase(3, G1);
            Assert.Equal(new Guid?[] { G1, null }, purchases.Select(p => p.ActivityPurchase_Code));
            Assert.Equal(new[] { true, false }, purchases.Select(p => p.IsChecked));
            // Reading uses the same procedure with @Flag SELECT.
            Assert.Equal(("SELECT", G1), (Sent("Usp_ManageActivitiesPurchase")["@Flag"], Sent("Usp_ManageActivitiesPurchase")["@AssignmentModule_Code"]));
            Answer("Usp_ManageActivitiesPurchase", Scalar("SAVED"));
            // Saving through the same procedure sends @Flag INSERT and the concatenated codes, and
            // returns its scalar.
            Assert.Equal("SAVED", await dal.ModuleActivitiesPurchase(new ModuleActivitiesPurchase { Ref_Domain_ID = 3, AssignmentModule_Code = G1, ActivityPurchase_Code_Concatinated = "a,b" }, "admin"));
            Assert.Equal(("INSERT", "a,b"), (Sent("Usp_ManageActivitiesPurchase")["@Flag"], Sent("Usp_ManageActivitiesPurchase")["@ActivityPurchase_Code_Concatinated"]));

            Answer("SP_GetAssignmentModuleTypes", Table("Module_Type:nvarchar, Is_Checked:bit", new object[] { "LEARNING", true }));
            Assert.Equal(("LEARNING", true), (await dal.ModuleTypes(3)).Select(m => (m.Module_Type, m.IsChecked)).Single());
            Answer("SP_GetAssignmentModuleTypes", Scalar("SAVED"));
            // Reading and saving module types share one procedure. The save sends @Flag INSERT and
            // the joined type values.
            Assert.Equal("SAVED", await dal.AssignModuleTypes(new ModuleTypeAssignment { Ref_Domain_ID = 3, ModuleTypeValues = "LEARNING,REWARD" }, "admin"));
            Assert.Equal(("INSERT", "LEARNING,REWARD"), (Sent("SP_GetAssignmentModuleTypes")["@Flag"], Sent("SP_GetAssignmentModuleTypes")["@ModuleTypes"]));
        }

        [Fact]
        public async Task MissingUserCourseDataIsSyncedInOneBatch()
        {
            // Clearing calls makes the batch the only recorded call.
            Db.ClearCalls();
            var data = new ClsSyncUserCourseMissingData { missingData = new List<MissingData> {
                new MissingData { Ref_Assignment_ID = 42, CourseStatus = "Completed", AssessmentStatus = "Passed", RawScore = 80, TotalAccessTime = "01:10", CourseCompletionDate = "2026-01-05", LastAccessedDate = "2026-01-05", Reason = "O'Neil's import", DomainID = 7 },
                new MissingData { Ref_Assignment_ID = 43, DomainID = 7 } } };
            // The method returns the procedure's name when it has rows to send.
            Assert.Equal("SyncUserCourseMissingData", await dal.SyncUserCourseMissingData("admin", data));
            var batch = Assert.Single(Db.Calls);
            Assert.True(batch.IsBatch);
            // Each row becomes a leading "  EXEC [API].[SyncUserCourseMissingData] " and its
            // values. The assignment id, raw score and domain are bare numbers. Text values are in
            // single quotes, with each quote inside them doubled, and the admin's code sits before
            // the domain. The second row's missing text becomes '' and its RawScore 0.
            Assert.Equal("  EXEC [API].[SyncUserCourseMissingData] 42,'Completed', 'Passed', 80, '01:10', '2026-01-05', '2026-01-05', 'O''Neil''s import', 'admin', 7"
                + "  EXEC [API].[SyncUserCourseMissingData] 43,'', '', 0, '', '', '', '', 'admin', 7", batch.Text);

            Db.ClearCalls();
            // An empty list returns an empty string and sends nothing.
            Assert.Equal("", await dal.SyncUserCourseMissingData("admin", new ClsSyncUserCourseMissingData { missingData = new List<MissingData>() }));
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task TrainingBatchesAreAssignedToUsersOneByOne()
        {
            Answer("API.AssignTrainingBatchToUser", Table("UserCode:nvarchar, TrainingBatch:nvarchar, Response:nvarchar", new object[] { "u5", "tb1", "NOMINATED" }));
            var training = new List<ClsTrainingsAndUers> { new ClsTrainingsAndUers { DomainID = 3, TrainingBatchID = "tb1", UserCode = "u5", UserStatus = "Y" }, new ClsTrainingsAndUers { DomainID = 3, TrainingBatchID = "tb1", UserCode = "u6" } };
            // One call per training row. Both calls get the same NOMINATED row, so two responses
            // name batch tb1.
            var answer = await dal.AssignTrainingBatchToUser("admin", new ClsAssignedTrainingBatch { training = training });
            Assert.Equal(2, answer.Count(a => a.TrainingBatchID == "tb1" && a.Response == "NOMINATED"));
            // Calls follow list order, each with its own row's user code.
            Assert.Equal(new object[] { "u5", "u6" }, Db.Calls.Select(c => c.Parameters["@UserCode"]));
            // Every call sends the admin's code as @AcceptedBy.
            Assert.All(Db.Calls, c => Assert.Equal("admin", c.Parameters["@AcceptedBy"]));
        }
    }
}
