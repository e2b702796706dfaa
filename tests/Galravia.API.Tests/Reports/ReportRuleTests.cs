/*
 * Tests the rules that the report data-access classes follow against the stubbed database. They
 * cover whether a request is queued through API.AddModifyReportRequest or run inline, which
 * procedure a report name selects, how the domain row limit leads to an inline result, a queued
 * request or EXCEEDED, and what the shaping helpers return. Each test starts from the
 * ReportTestBase constructor, which sets a row limit of 100 and a queue answer of "QUEUED". Set
 * and Run install procedure answers, and Sent and Db.Calls read back what was called. A test that
 * counts calls clears the log first, because setting an answer does not forget earlier calls.
 */
using System.Data;
using System.Text;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;
using LearnerReports = Galravia.API.DataAccessLayer.Report.ReportDataAccessLayer;

namespace Galravia.API.Tests.Reports
{
    /// <summary>The rules the report jobs rest on: queue or run, the procedure by report name, the row limit, the shaping branches.</summary>
    public class ReportRuleTests : ReportTestBase
    {
        /// <summary>
        /// The learner-side report class, used where a test calls the same report through both the
        /// admin and the learner class.
        /// </summary>
        private readonly LearnerReports learner = Create<LearnerReports>();

        public static TheoryData<string, string, string> Queued => new()
        {
            { "AdminElearn", "ELEARN", "[API].[CourseTimeSpentHistoryReport]" },
            { "LearnerElearn", "ELEARN", "[API].[CourseTimeSpentHistoryReport]" },
            { "SurveySummary", "SURVEY", "[API].[USP_SurveyDetailSummeryReport]" },
            { "Registration", "USERREGISTRATION", "[API].[UserRegistrationIndividualReport]" },
            { "LearnerBatch", "LEARNINGPATH", "[API].[GetTrainerLPAssignmentStatisticsReport]" },
            { "CoinStatus", "USERCOINS", "[API].[GetUserCoinsStatusReport]" },
        };

        [Theory]
        [MemberData(nameof(Queued))]
        public async Task ExeQueuesTheFiltersAsJsonAndRunsNoReport(string report, string module, string procName)
        {
            // Cleared so that the single call found below can only be the queue request made by
            // this report.
            Db.ClearCalls();
            // Every arm passes executeProcess "exe". The registration report returns a pair, and
            // its true Key becomes "QUEUED", so all six cases compare against one string.
            // "Registration" reaches the default arm.
            object result = report switch
            {
                "AdminElearn" => await dal.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "CourseTimeSpentHistoryReport", executeProcess = "exe", SearchBy = "Name" }),
                "LearnerElearn" => await learner.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "CourseTimeSpentHistoryReport", executeProcess = "exe", SearchBy = "Name" }),
                "LearnerBatch" => await learner.GetLearningAssignmentBatchReport("u1", new Galravia.API.Entity.Report.ClsLearningAssignmentBatchReportFilters { DomainID = Domain, ReportName = "TrainerAssignmentStatistics", executeProcess = "exe", SearchBy = "Name" }),
                "CoinStatus" => await dal.GetUserCoinsReport("u1", new ClsUserCoinReportFilters { DomainID = Domain, ReportName = "UserCoinsStatusReport", executeProcess = "exe", SearchBy = "Name" }),
                "SurveySummary" => await dal.GetSurveyDetailSummeryReport("u1", new ClsSurveyDetailSummeryFilters { DomainID = Domain, executeProcess = "exe", SearchBy = "Name" }),
                _ => (await dal.GetUserRegistrationIndividualReports("u1", new ClsUserRegistrationFilter { DomainID = Domain, executeProcess = "exe", SearchBy = "Name" })).Key ? "QUEUED" : "",
            };
            Assert.Equal("QUEUED", result);
            var call = Assert.Single(Db.Calls);
            Assert.Equal("API.AddModifyReportRequest", call.Procedure);
            // The tuple compares the domain 5, the module from the theory data and the SearchBy
            // value "Name", which is sent as @RequestFilter.
            Assert.Equal((Domain, module, "Name"), (call.Parameters["@Ref_Domain_ID"], call.Parameters["@ModuleName"], call.Parameters["@RequestFilter"]));
            // The filters travel as a JSON string. Parsing them shows that the procedure, the
            // domain (as a number) and "exe" survive the trip.
            JObject filters = JObject.Parse((string)call.Parameters["@ReportFilters"]);
            Assert.Equal((procName, Domain, "exe"), ((string)filters["procName"], (long)filters["DomainID"], (string)filters["executeProcess"]));
        }

        [Fact]
        public async Task OnlyLowerCaseExeQueues()
        {
            // With "EXE" in upper case the report is expected to run inline and return the flat
            // row. Run clears the log first, so the check below covers only this call.
            IsFlat(await Run("API.GetObjectFeedbackReport", () => dal.GetObjectFeedbackReport("u1", new ClsObjectFeedbackReportFilters { DomainID = Domain, executeProcess = "EXE" }), Flat()));
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "API.AddModifyReportRequest");
        }

        [Theory]
        [InlineData("AssessmentIndividualReport", "API.UserAssessmentIndividualReport")]
        [InlineData("assessmentorganizationreport", "API.AssessmentOrganizationReport")]
        [InlineData("AssessmentFeedbackReport", "API.AssessmentListForDownloadFeedbackReport")]
        public async Task TheReportNameChoosesTheProcedureIgnoringCase(string reportName, string procedure)
        {
            // The second case is written in lower case, so a match means the name is compared
            // without regard to case. Run also checks that @Ref_Domain_ID was 5.
            IsFlat(await Run(procedure, () => dal.GetAssessmentReports("u1", new ClsAssessmentFilters { DomainID = Domain, ReportName = reportName }), Flat()));
        }

        [Fact]
        public async Task AnUnknownReportNameFailsReturnsNothingOrIsTheProcedure()
        {
            // Cleared so the Assert.Empty below proves that none of these six calls reached the
            // database.
            Db.ClearCalls();
            // The Elearn and LearningPath reports throw ArgumentException for an unknown name. The
            // learner Elearn report also throws for a name written as a bracketed procedure.
            await Assert.ThrowsAsync<ArgumentException>(() => dal.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "Nope" }));
            await Assert.ThrowsAsync<ArgumentException>(() => dal.GetLearningPathReports("u1", new ClsLearningPathFilters { DomainID = Domain, ReportName = "Nope" }));
            await Assert.ThrowsAsync<ArgumentException>(() => learner.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "[API].[MyCourseReport]" }));
            // The trainer, classroom and info reports return an empty string for the same kind of
            // names instead of throwing. The info report does so even with procName and "exe" set.
            Assert.Equal("", await dal.GetTrainerList("u1", new ClsTrainerFilters { DomainID = Domain, ReportName = "Nope" }));
            Assert.Equal("", await dal.GetClassroomTrainingReport("u1", new ClassroomTrainingBO { DomainID = Domain, ReportName = "[API].[MyCourseReport]" }));
            Assert.Equal("", await dal.GetInfoReports("u1", new ClsInfoReportFilters { DomainID = Domain, ReportName = "Nope", procName = "[API].[MyCourseReport]", executeProcess = "exe" }));
            Assert.Empty(Db.Calls);

            // The LearningPath report does accept a bracketed procedure name, and it is called
            // without brackets as dbo.UserLearningPathOrgReport.
            IsFlat(await Run("dbo.UserLearningPathOrgReport", () => dal.GetLearningPathReports("u1", new ClsLearningPathFilters { DomainID = Domain, ReportName = "[dbo].[UserLearningPathOrgReport]" }), Flat()));
        }

        [Fact]
        public async Task ARowCountOverTheSwitchQueuesTheReportAndOneAtTheLimitRunsInline()
        {
            // Flat returns one row, and one row at a limit of 1 still runs inline.
            Limit(1);
            IsFlat(await Run("API.GetUserScormLogDataReport", () => dal.GetUserScormLogDataReport("u1", new ClsUserScormLogFilters { DomainID = Domain }), Flat()));

            // At a limit of 0 the same single row is over the limit, so the report is queued under
            // its bracketed procedure name.
            Limit(0);
            Assert.Equal("QUEUED", await Run("API.GetUserScormLogDataReport", () => dal.GetUserScormLogDataReport("u1", new ClsUserScormLogFilters { DomainID = Domain }), Flat()));
            Assert.Equal("[API].[GetUserScormLogDataReport]", QueuedProc());

            Db.ClearCalls();
            // With a limit of 0, only the count procedure's row decides the outcome. The report
            // procedure itself is expected never to be called.
            Set("API.GetUserLoginHistoryReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            Assert.Equal("QUEUED", await dal.GetUserLoginHistoryReports("u1", new ClsLoginReportFilters { DomainID = Domain }));
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "API.GetUserLoginHistoryReports");

            // The data dump answers the pair (false, "EXCEEDED") yet still sends a queue request
            // under the module USERDATADUMP.
            Set("API.GetUserDataDumpReport", Flat());
            Assert.Equal(new KeyValuePair<bool, string>(false, "EXCEEDED"), await dal.GetUserDataReports("u1", new UserDumpDataFilters { DomainID = Domain }));
            Assert.Equal("USERDATADUMP", Sent("API.AddModifyReportRequest")["@ModuleName"]);
        }

        [Fact]
        public async Task ARowCountOverTheDomainSettingAnswersExceededWithoutQueueing()
        {
            // A limit of 0 again. Here the test expects EXCEEDED and no queue request, unlike the
            // queued reports above.
            Limit(0);
            Db.ClearCalls();
            Assert.Equal("EXCEEDED", await Run("API.USP_GetPostsReport", () => dal.GetPostsReport("u1", new ClsForumReportFilters { DomainID = Domain }), Users()));
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "API.AddModifyReportRequest");
            Assert.Equal("EXCEEDED", await Run("API.GetUserBadgeReport", () => dal.GetUserBadgeReport("u1", new ClsUserBadgeReportFilters { DomainID = Domain }), Flat()));

            // The domain settings now return no rows, while the switch value stays 0. With an
            // empty third set, the posts report answers NORECORDSFOUND.
            Set("API.GetDomainSettingsUsingSwitchName", Table("Switch_Options:nvarchar"));
            var users = Users();
            Assert.Equal("NORECORDSFOUND", await Run("API.USP_GetPostsReport", () => dal.GetPostsReport("u1", new ClsForumReportFilters { DomainID = Domain }), users[0], users[1], Table("Ref_User_ID:bigint, Score:int")));
        }

        [Fact]
        public async Task AnArchiveRangeOver31DaysIsRefusedAndNoRangeMeansTheLast31Days()
        {
            Db.ClearCalls();
            // 2024/01/01 to 2024/03/01 spans 31 + 29 = 60 days, which is over 31, so the request
            // is refused before any database call.
            Assert.Equal("DATE31DAYEXCEEDED", await dal.ArchiveCommunicationLogReport(new ClsCommunicationLogReport { DomainID = Domain, SendDateTime = "2024/01/01#2024/03/01" }, "u1"));
            Assert.Empty(Db.Calls);

            var users = Users();
            // With no SendDateTime, the procedure receives "31 days ago#today", both dates in
            // yyyy/MM/dd form.
            IsFlat(await Run("API.ArchiveCommunicationLogReport", () => dal.ArchiveCommunicationLogReport(new ClsCommunicationLogReport { DomainID = Domain }, "u1"), users[0], users[1], Flat()));
            Assert.Equal(DateTime.Now.AddDays(-31).ToString("yyyy/MM/dd") + "#" + DateTime.Now.ToString("yyyy/MM/dd"), Sent("API.ArchiveCommunicationLogReport")["@SendDateTime"]);
        }

        [Fact]
        public async Task TheImportReportTypeChoosesSummaryOrNothing()
        {
            // A single summary row. Its STATUS column is expected to fill Status, and
            // CurrentCheckpoint stays null.
            Set("API.GetUserImportSummaryReport", Table("DomainName:nvarchar, STATUS:nvarchar, createdate:nvarchar", new object[] { "acme", "DONE", "2024-01-05" }));
            var summary = Assert.Single(await dal.GetUserImportDetailedReport("u1", new ClsUserImportDetailedReport { DomainID = Domain, ReportType = "Summary" }));
            Assert.Equal(("DONE", null), (summary.Status, summary.CurrentCheckpoint));
            // For the summary the @DATE parameter is sent as an empty string.
            Assert.Equal("", Sent("API.GetUserImportSummaryReport")["@DATE"]);

            Db.ClearCalls();
            // The report type "detailed" returns an empty list without any database call.
            Assert.Empty(await dal.GetUserImportDetailedReport("u1", new ClsUserImportDetailedReport { DomainID = Domain, ReportType = "detailed" }));
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task TheOnboardingSurveyPivotsAnswersIntoColumns()
        {
            // The answer set holds two enquiries for user 1, E1 "Night" and E2 "Day". Only the
            // user's own enquiry E1 is expected to supply the value.
            string json = await Run("API.SurveyEmployeeOnboardingReport", () => dal.GetSurveyQuestionWiseReport("u1", new SurveyQuestionWiseReportFilters { DomainID = Domain, ReportName = "EmployeeOnboardingReport" }),
                Table("Ref_User_ID:bigint, EnquiryNo:nvarchar, User_Name:nvarchar", new object[] { 1L, "E1", "Asha" }),
                Table("Ref_User_ID:bigint, EnquiryNo:nvarchar, ColumnName:nvarchar, Answer 1:nvarchar", new object[] { 1L, "E1", "Shift", "Night" }, new object[] { 1L, "E2", "Shift", "Day" }));
            var row = (JObject)Assert.Single(JArray.Parse(json));
            // Ref_User_ID is left out of the output, and each ColumnName value ("Shift") becomes a
            // column filled from "Answer 1".
            Assert.Equal(new[] { "EnquiryNo", "User_Name", "Shift" }, row.Properties().Select(p => p.Name));
            Assert.Equal("Night", (string)row["Shift"]);

            // At a limit of 0 this report is queued under its bracketed procedure name instead.
            Limit(0);
            Assert.Equal("QUEUED", await dal.GetSurveyQuestionWiseReport("u1", new SurveyQuestionWiseReportFilters { DomainID = Domain, ReportName = "EmployeeOnboardingReport" }));
            Assert.Equal("[API].[SurveyEmployeeOnboardingReport]", QueuedProc());
        }

        [Fact]
        public async Task TheShapingHelpersTakeTheirOtherBranches()
        {
            var users = Users();
            // The sets are passed as users, detail rows, then master data. Joined on Ref_User_ID,
            // the detail column Score is expected before the master value Region, the reverse of
            // the order IsFlattened checks.
            string questionnaireFirst = await dal.AllReport(Mem(users[0], users[2], users[1]), "Ref_User_ID");
            Assert.Equal(new[] { "User_Name", "Score", "Region" }, ((JObject)Assert.Single(JArray.Parse(questionnaireFirst))).Properties().Select(p => p.Name));

            // For a subjective question the newline is removed from the answer text. A null
            // IsCorrect is shown as "-".
            var subjective = JArray.Parse(dal.QuestionAttemptReport(Mem(Attempts("SUBJECTIVE", ("line one\nline two", null)))));
            Assert.Equal(("line oneline two", "-"), ((string)subjective[0]["User Selected Answer"], (string)subjective[0]["Correct Answer"]));
            // An empty DataSet gives the empty JSON array.
            Assert.Equal("[]", dal.QuestionAttemptReport(new DataSet()));

            DataTable staff = Mem(Table("ID:int, Name:nvarchar", new object[] { 1, "Asha" })).Tables[0];
            DataTable codes = Mem(Table("Code:int, Team:nvarchar", new object[] { 2, "Ops" }, new object[] { 1, "" })).Tables[0];
            // Staff ID 1 matches code 1 through the first condition, and code 2 passes the second
            // condition ("Ops"). The test expects a row for each: Team "Ops", then "-" for the
            // matched row whose Team is empty.
            DataTable joined = dal.JoinDataTables(staff, codes, (a, b) => (int)a["ID"] == (int)b["Code"], (a, b) => (string)b["Team"] == "Ops");
            Assert.Equal(new[] { "Ops", "-" }, joined.Rows.Cast<DataRow>().Select(r => (string)r["Team"]));

            // A null input gives a table with no columns.
            DataTable none = dal.AllInqReportData(null);
            Assert.Empty(none.Columns);
        }

        [Fact]
        public async Task EachReportClassAnswersThroughTheRoute()
        {
            // The grouping and graph columns are null, and the route is still expected to return
            // the row.
            Set("API.GetReportList", Table("ModuleCode:nvarchar, ReportName:nvarchar, ReportType:nvarchar, ReportView:nvarchar, GraphBasedOn:nvarchar, GroupingBasedOn:nvarchar, AggregateColumns:nvarchar, HideColumns:nvarchar",
                new object[] { "ELEARN", "CourseIndividualReport", "Individual", "Grid", null, null, null, null }));
            // The admin route takes a flat body. Its ModuleCode is expected to reach the procedure
            // unchanged.
            var admin = await Route().PostAsync("/api/Admin/Report/ReportDataAccessLayer/GetReportList",
                new StringContent("{\"UserCode\":\"u1\",\"DomainID\":5,\"ModuleCode\":\"ELEARN\",\"ReportType\":\"Individual\"}", Encoding.UTF8, "application/json"));
            Assert.Equal("CourseIndividualReport", (string)JArray.Parse(await admin.Content.ReadAsStringAsync())[0]["ReportName"]);
            Assert.Equal("ELEARN", Sent("API.GetReportList")["@ModuleCode"]);

            // This route nests the filters under ObjReportFilters. With "exe" the badge report is
            // queued under the module USERBADGE.
            var queued = await Route().PostAsync("/api/Admin/Report/ReportDataAccessLayer/GetUserBadgeReport",
                new StringContent("{\"UserCode\":\"u1\",\"ObjReportFilters\":{\"DomainID\":5,\"executeProcess\":\"exe\"}}", Encoding.UTF8, "application/json"));
            // The response is the JSON string "QUEUED", so it is parsed as a token rather than as
            // an array.
            Assert.Equal("QUEUED", JToken.Parse(await queued.Content.ReadAsStringAsync()).ToString());
            Assert.Equal("USERBADGE", Sent("API.AddModifyReportRequest")["@ModuleName"]);

            Set("API.GetUserReportsTab", Table("TabID:nvarchar, TabName:nvarchar, ReportType:nvarchar", new object[] { "T1", "My courses", "Individual" }));
            // The learner route, whose DomainID from the JSON body is sent as the number 5.
            var tabs = await Route().PostAsync("/api/Report/ReportDataAccessLayer/GetUserReportsTab", new StringContent("{\"UserCode\":\"u1\",\"DomainID\":5}", Encoding.UTF8, "application/json"));
            Assert.Equal("My courses", (string)JArray.Parse(await tabs.Content.ReadAsStringAsync())[0]["TabName"]);
            Assert.Equal(5L, Sent("API.GetUserReportsTab")["@DomainID"]);
        }
    }
}
