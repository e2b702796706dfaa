/*
 * Runs each admin learning report of the data access layer against scripted SQL Server results and
 * checks two things: the shape of what comes back and the parameters sent to each stored
 * procedure. Helpers from the base class and TestConfig drive the flow. Set scripts a procedure's
 * result sets, and Run takes the expected procedure name, a lambda calling the report and a
 * fixture. Sent returns the parameters recorded for a procedure by name. Tests are grouped by
 * report family, and some script typed tables to check how columns map to properties. One test
 * calls Limit(0) and sees the report queued instead of returning rows.
 */
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Reports
{
    /// <summary>Admin learning reports, run inline against the stand-in.</summary>
    public class AdminLearningReportTests : ReportTestBase
    {
        [Fact]
        public async Task ElearningAndAuthoringReportsRun()
        {
            // Each Run names the procedure the report should call. Across the file, Pair() always
            // goes with IsJoined, Flat() with IsFlat and Users() with IsFlattened.
            IsJoined(await Run("API.UserCourseIndividualReport", () => dal.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "CourseIndividualReport", AuthorIDs = "4" }), Pair()));
            // The AuthorIDs filter reaches the procedure unchanged as @AuthorIDs.
            Assert.Equal("4", Sent("API.UserCourseIndividualReport")["@AuthorIDs"]);
            IsFlat(await Run("API.GetUserScormLogDataReport", () => dal.GetUserScormLogDataReport("u1", new ClsUserScormLogFilters { DomainID = Domain, CourseIDs = "8" }), Flat()));
            Assert.Equal("8", Sent("API.GetUserScormLogDataReport")["@CourseIDs"]);
            IsFlattened(await Run("dbo.CourseSuggestionsReport", () => dal.CourseSuggestionsReport("u1", new ClsCourseSuggestionsReportFilters { DomainID = Domain, Suggestion = "More" }), Users()));
            Assert.Equal("More", Sent("dbo.CourseSuggestionsReport")["@Suggestion"]);
            IsFlattened(await Run("API.USP_AuthoringIndividualReport", () => dal.GeAuthoringIndivisualReport("u1", new ClsAuthoringIndividualFilters { DomainID = Domain, CourseStatus = "Published" }), Users()));
            // Besides its own procedure, the authoring individual report looks up the
            // txtReportRowCount domain setting. The parameter key is matched exactly as written,
            // trailing space included.
            Assert.Equal("txtReportRowCount", Sent("API.GetDomainSettingsUsingSwitchName")["@SwitchName "]);
            IsFlat(await Run("API.USP_GetAuthoringOrganizationalReport", () => dal.GetAuthoringOrganizationalReport("u1", new ClsAuthoringOrganizationalFilters { DomainID = Domain }), Flat()));
        }

        [Fact]
        public async Task AssessmentReportsRun()
        {
            IsJoined(await Run("API.UserAssessmentIndividualReport", () => dal.GetAssessmentReports("u1", new ClsAssessmentFilters { DomainID = Domain, ReportName = "ManagerAssessmentIndividualReport" }), Pair()));
            // The report name is not passed through as given. ManagerAssessmentIndividualReport
            // arrives as ASSESSMENTINDIVIDUALREPORT: upper-cased and without the Manager prefix.
            Assert.Equal("ASSESSMENTINDIVIDUALREPORT", Sent("API.UserAssessmentIndividualReport")["@ReportName"]);
            IsFlat(await Run("API.GetUlearnUserAssessmentReport", () => dal.GetUlearnUserAssessmentReport("u1", new ClsAssessmentFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetUlearnUserFinalAssessmentReport", () => dal.GetUlearnUserFinalAssessmentReport("u1", new ClsAssessmentFilters { DomainID = Domain }), Flat()));

            // These are the column headers the candidate summary reads, with spaces and
            // punctuation. The mapped properties drop the spaces, so CANDIDATE NAME lands in
            // CANDIDATENAME and TOTAL SCORE in TOTALSCORE.
            string[] columns = { "USER CODE", "CANDIDATE NAME", "RECRUITMENT VENUE", "RECRUITMENT DATE", "SCORE C (Numerical Aptitude)", "SCORE D (General and Social Awareness)", "TOTAL SCORE", "RESULT PASS / FAIL", "IT SCORE",
                "SCORE A (Reasoning)", "SCORE B (English Comprehension)", "SECONDARY PANELIST USER CODE", "CTD-1 Date", "CTD-2 Date", "CTD-3 Date", "CTD-4 Date", "CTD-5 Date", "ADDRESS", "AGE IN YEARS",
                "CTD-1 ATTENDANCE P/A", "CTD-2 ATTENDANCE P/A", "CTD-3 ATTENDANCE P/A", "CTD-4 ATTENDANCE P/A", "CTD-5 ATTENDANCE P/A", "BRANCH NAME FOR FIELD TRAINING", "CLASSROOM TRAINING BATCH ID",
                "CONTACT NUMBER", "CORRESPONDENCE ADDRESS", "DATE OF BIRTH", "EDUCATIONAL QUALIFICATION", "FATHER'S NAME", "FIELD TRAINING BATCH ID", "FTD-1 ATTENDANCE P/A", "FTD-1 Date", "FTD-2 ATTENDANCE P/A",
                "FTD-2 Date", "FTD-3 ATTENDANCE P/A", "FTD-3 Date", "FTD-4 ATTENDANCE P/A", "FTD-4 Date", "FTD-5 ATTENDANCE P/A", "FTD-5 Date", "INTERVIEW FOR POST", "IT RESULT Pass / Fail", "PANELIST USER CODE",
                "POST APPLIED FOR", "POST TRAINING ASSESSMENT DATE", "REFERRER EMPLOYEE NAME", "REFERRER EMPLOYEE'S EIN", "SCORE OF POST TRAINING ASSESSMENT", "STATUS", "STATUS OF POST TRAINING ASSESSMENT",
                "TRAINING VENUE", "USER PHOTO" };
            StubResultSet candidate = new StubResultSet();
            // Every column is typed nvarchar, so even the score comes back as the string 71.
            foreach (string column in columns)
                candidate.Column(column, "nvarchar");
            // One row fills each column by header: Asha under CANDIDATE NAME, 71 under TOTAL SCORE
            // and a dash everywhere else. A value read from the wrong column therefore shows up as
            // a dash.
            candidate.Row(columns.Select(c => (object)(c == "CANDIDATE NAME" ? "Asha" : c == "TOTAL SCORE" ? "71" : "-")).ToArray());
            // The candidate summary calls the same procedure as the user assessment report, so
            // scripting that procedure feeds it.
            Set("API.GetUlearnUserAssessmentReport", candidate);
            var summary = await dal.GetCandidateSummaryReport("u1", new ClsAssessmentFilters { DomainID = Domain, UserFieldCode = "EIN" });
            Assert.Equal(("Asha", "71"), (summary.CANDIDATENAME, summary.TOTALSCORE));
            Assert.Equal("EIN", Sent("API.GetUlearnUserAssessmentReport")["@UserFieldCode"]);
        }

        [Fact]
        public async Task LearningPathReportsRun()
        {
            IsJoined(await Run("dbo.UserLearningPathSummaryReport", () => dal.GetLearningPathReports("u1", new ClsLearningPathFilters { DomainID = Domain, ReportName = "ManagerLearningPathIndividualReport", PathIDs = "12", CouponCode = "C1" }), Pair()));
            // PathIDs is sent under the name @LearningPathIDs, while CouponCode keeps its own
            // name.
            Assert.Equal(("12", "C1"), (Sent("dbo.UserLearningPathSummaryReport")["@LearningPathIDs"], Sent("dbo.UserLearningPathSummaryReport")["@CouponCode"]));
            IsFlat(await Run("API.GetLearningPathReferenceReport", () => dal.GetLearningPathReferenceReport("u1", new ClsLPReferenceReportFilter { DomainID = Domain, LearningPathIDs = "12" }), Flat()));

            // The PDF download report also consults a counts procedure, scripted here to return
            // one user row with Ref_User_ID 1.
            Set("dbo.AnthemPDFDownloadReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlattened(await Run("dbo.AnthemPDFDownloadReport", () => dal.AnthemPDFDownloadReport("u1", new ClsLearningPathFilters { DomainID = Domain, PathIDs = "12" }), Users()));
            // The path filter reaches the counts procedure as @LearningPathIDs as well.
            Assert.Equal("12", Sent("dbo.AnthemPDFDownloadReportCounts")["@LearningPathIDs"]);
            // With the limit at 0, the same report returns no rows. It answers QUEUED, and the
            // procedure is recorded as queued under its bracketed, schema-qualified name.
            Limit(0);
            Assert.Equal("QUEUED", await dal.AnthemPDFDownloadReport("u1", new ClsLearningPathFilters { DomainID = Domain }));
            Assert.Equal("[dbo].[AnthemPDFDownloadReport]", QueuedProc());
        }

        [Fact]
        public async Task ClassroomTrainingReportsRun()
        {
            IsJoined(await Run("API.ClassRoomTrainingIndividualReport", () => dal.GetClassroomTrainingReport("u1", new ClassroomTrainingBO { DomainID = Domain, ReportName = "ClassroomTrainingIndividualReport", TrainingIDs = "3" }), Pair()));
            Assert.Equal("3", Sent("API.ClassRoomTrainingIndividualReport")["@TrainingIDs"]);
            IsFlat(await Run("API.GetUserTrainingNameReport", () => dal.GetTrainingNameReport("u1", new ClsTrainingRequestFilters { DomainID = Domain, ReportName = "UserTrainingNameReport" }), Flat()));
            IsFlattened(await Run("API.GetTrainerList", () => dal.GetTrainerList("u1", new ClsTrainerFilters { DomainID = Domain, ReportName = "TrainerList" }), Users()));
            IsJoined(await Run("API.GetUserLearningBatchScoreReport", () => dal.GetLearningLinkReports("u1", new ClsLinkReportFilters { DomainID = Domain, ReportName = "UserLearningBatchScoreReport" }), Pair()));
            IsFlattened(await Run("API.UserLearningSimulationReport", () => dal.GetUserLearningSimulationReport("u1", new ClsLearningSimulationReportFilters { DomainID = Domain, ReportName = "UserLearningSimulationReport" }), Users()));

            // Each header entry is name:type, and the row's values follow the header order.
            Set("API.GetTrainingRequestReport", Table("TrainingName:nvarchar, FinancialYear:nvarchar, Role:nvarchar, User_Code:nvarchar, UserName:nvarchar, Reason:nvarchar, DateTime:nvarchar",
                new object[] { "Safety", "2024", "Agent", "u2", "Ravi", "New", "2024-05-01" }));
            // The report is called twice, once per field, and both calls must read the scripted
            // row.
            Assert.Equal(("Safety", "Ravi"), ((await dal.GetTrainingRequestReport("u1", Domain))[0].TrainingName, (await dal.GetTrainingRequestReport("u1", Domain))[0].UserName));
            // The domain goes out as @DomainID.
            Assert.Equal(Domain, Sent("API.GetTrainingRequestReport")["@DomainID"]);
            // The three null entries leave RequestRemark, Reason and DateTime empty, while the
            // other columns still map.
            Set("API.GetTrainingRoleMappingReport", Table("FinancialYear:nvarchar, Competency_Type:nvarchar, TrainingName:nvarchar, Role:nvarchar, User_Code:nvarchar, UserName:nvarchar, ZonalHead:nvarchar, ReportType:nvarchar, RequestStatus:nvarchar, RequestRemark:nvarchar, Reason:nvarchar, DateTime:nvarchar, ZonalHeadName:nvarchar",
                new object[] { "2024", "Core", "Safety", "Agent", "u2", "Ravi", "z1", "R", "APPROVED", null, null, null, "Zed" }));
            var mapping = Assert.Single(await dal.GetTrainingRoleMappingReport("u1", Domain));
            // Competency_Type is read into CompetencyType, and ZonalHeadName keeps the last
            // column's value, Zed.
            Assert.Equal(("Core", "APPROVED", "Zed"), (mapping.CompetencyType, mapping.RequestStatus, mapping.ZonalHeadName));
        }

        [Fact]
        public async Task LibraryReportsRun()
        {
            // The library individual report also calls a counts procedure, scripted here with a
            // single user row.
            Set("API.GetUserLibraryReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlattened(await Run("API.UserLibraryIndividualReport", () => dal.GetLibraryReports("u1", new ClsLibraryReportFilters { DomainID = Domain, ReportName = "LibraryIndividualReport" }), Users()));
            // The domain reaches the counts procedure as @Ref_Domain_ID, not the @DomainID name
            // used by the training reports.
            Assert.Equal(Domain, Sent("API.GetUserLibraryReportCounts")["@Ref_Domain_ID"]);
        }

        [Fact]
        public async Task SurveyReportsRun()
        {
            IsFlattened(await Run("API.SurveyQuestionWiseReport", () => dal.GetSurveyQuestionWiseReport("u1", new SurveyQuestionWiseReportFilters { DomainID = Domain, ReportName = "SurveyQuestionWiseReport", FormCode = "F1" }), Users()));
            // FormCode is sent as @SurveyName to the question-wise procedure, but as @FormCode to
            // the detail summary procedure below.
            Assert.Equal("F1", Sent("API.SurveyQuestionWiseReport")["@SurveyName"]);
            IsFlat(await Run("API.USP_GetOrganizationalReport", () => dal.GetSurveyOrganizationalReport("u1", new ClsOrganizationalFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.USP_SurveyDetailSummeryReport", () => dal.GetSurveyDetailSummeryReport("u1", new ClsSurveyDetailSummeryFilters { DomainID = Domain, FormCode = "F1" }), Flat()));
            Assert.Equal("F1", Sent("API.USP_SurveyDetailSummeryReport")["@FormCode"]);
        }

        [Fact]
        public async Task AssignmentReportsRun()
        {
            IsFlattened(await Run("API.UserAssignmentIndividualReport", () => dal.GetAssignmentReports("u1", new ClsAssignmentFilters { DomainID = Domain, ReportName = "AssignmentIndividualReport" }), Users()));
            // The trainer assignment report returns the joined shape, unlike the individual
            // assignment report above.
            IsJoined(await Run("API.GetTrainerLearningAssignmentReports", () => dal.GetTrainerLearningAssignmentReports("u1", new ClsTrainerLearningPathFilters { DomainID = Domain, ReportName = "TrainerLearningAssignmentReport" }), Pair()));
        }

        [Fact]
        public async Task OjtReportsRun()
        {
            IsFlattened(await Run("API.GetUserOJTHoursReport", () => dal.GetUserOJTReport("u1", new ClsUserOJTHoursFilters { DomainID = Domain, ReportName = "UserOJTHours" }), Users()));

            // Three result sets arrive in order: users, their master values, then task rows. The
            // report maps them in that order into users, userMasters and OJTIndivisualReport.
            Set("API.GetOJTIndividualReport",
                Table("Ref_User_ID:bigint, User_Code:nvarchar, UserEmail:nvarchar, Salutation:nvarchar, User_FirstName:nvarchar, User_MiddleName:nvarchar, User_SurName:nvarchar, User_Type:nvarchar, User_Date_Of_Joining:nvarchar, User_Active:bit",
                    new object[] { 1L, "u2", "a@x", "Ms", "Asha", null, "Rao", "Agent", "2024-01-01", true }),
                Table("Ref_User_ID:bigint, MasterName:nvarchar, UserMasterID:bigint, UserMaster:nvarchar", new object[] { 1L, "Region", 20L, "North" }),
                Table("Form_Name:nvarchar, TaskGroup_Name:nvarchar, Objectives:nvarchar, Task_Name:nvarchar, Status:nvarchar, CompletedDate:nvarchar, Rating:int, Comment:nvarchar",
                    new object[] { "Floor", "Week 1", "Greet", "Greet a guest", "DONE", "2024-02-01", 4, "Good" }));
            // OBPFCodes travels as @OBPF_Codes.
            var ojt = await dal.GetOJTIndivisualReport("u1", new ClsOJTFilters { DomainID = Domain, OBPFCodes = "OB1" });
            // Assert.Single also proves that each list held exactly the one scripted row.
            // User_FirstName is read into FirstName, and the int Rating keeps its value 4.
            Assert.Equal(("Asha", "North", 4), (Assert.Single(ojt.users).FirstName, Assert.Single(ojt.userMasters).UserMaster, Assert.Single(ojt.OJTIndivisualReport).Rating));
            Assert.Equal("OB1", Sent("API.GetOJTIndividualReport")["@OBPF_Codes"]);

            // Form_Name is read into FormName on the returned list.
            Set("API.GetOJTFormsList", Table("FormCode:nvarchar, Form_Name:nvarchar", new object[] { "OB1", "Floor" }));
            Assert.Equal("Floor", Assert.Single(await dal.GetOJTFormsList("u1", Domain)).FormName);
        }

        [Fact]
        public async Task ForumReportsRun()
        {
            IsFlattened(await Run("API.USP_GetPostsReport", () => dal.GetPostsReport("u1", new ClsForumReportFilters { DomainID = Domain, ReportName = "PostsReport" }), Users()));
            IsFlattened(await Run("API.USP_GetAnswersRepliesReport", () => dal.GetAnswersRepliesReport("u1", new ClsForumReportFilters { DomainID = Domain, ReportName = "AnswersRepliesReport" }), Users()));
        }

        [Fact]
        public async Task DecisionTreeReportsRun()
        {
            IsFlattened(await Run("API.GetUserDecisionTreeCommentReport", () => dal.GetUserDecisionTreeReport("u1", new ClsDecisionTreeReportFilters { DomainID = Domain, ReportName = "UserDecisionTreeCommentReport" }), Users()));
        }

        [Fact]
        public async Task ReviewReminderReportsRun()
        {
            // The three review reminder reports take the same filter type, and all of them return
            // the flat shape.
            IsFlat(await Run("API.GetReviewReminderReport", () => dal.GetReviewReminderReport("u1", new ClsSPOCReviewReminderFilters { DomainID = Domain, ReportName = "ReviewReminderReport" }), Flat()));
            IsFlat(await Run("API.GetInactiveUserReviewReminderReport", () => dal.GetInactiveUserReviewReminderReport("u1", new ClsSPOCReviewReminderFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetDepartmentReviewReminderReport", () => dal.GetDepartmentReviewReminderReport("u1", new ClsSPOCReviewReminderFilters { DomainID = Domain }), Flat()));
        }
    }
}
