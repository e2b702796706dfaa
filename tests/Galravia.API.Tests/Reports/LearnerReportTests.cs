using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Report;
using static Galravia.API.Tests.TestConfig;
using LearnerReports = Galravia.API.DataAccessLayer.Report.ReportDataAccessLayer;

namespace Galravia.API.Tests.Reports
{
    /// <summary>The learner ReportDataAccessLayer, built as the start builds it.</summary>
    public class LearnerReportTests : ReportTestBase
    {
        /// <summary>
        /// A single instance per test class, created through Create, is used by every test below.
        /// </summary>
        private readonly LearnerReports learner = Create<LearnerReports>();

        [Fact]
        public async Task TheReportTabsAreListed()
        {
            Set("API.GetUserReportsTab", Table("TabID:nvarchar, TabName:nvarchar, ReportType:nvarchar", new object[] { "T1", "My courses", "Individual" }));
            var tab = Assert.Single(await learner.GetUserReportsTab("u1", Domain));
            Assert.Equal(("T1", "My courses"), (tab.TabID, tab.TabName));
            // The domain is sent as @DomainID.
            Assert.Equal(Domain, Sent("API.GetUserReportsTab")["@DomainID"]);
        }

        [Fact]
        public async Task TheLearnersOwnReportsRun()
        {
            // The assessment IDs reach @AssessmentIDs as the same comma-free string that was
            // given.
            IsFlat(await Run("dbo.GetUserAssessmentIndividualReport", () => learner.GetAssessmentReports("u1", new ClsUserAssessmentReportFilters { DomainID = Domain, AssessmentIDs = "2" }), Flat()));
            Assert.Equal("2", Sent("dbo.GetUserAssessmentIndividualReport")["@AssessmentIDs"]);
            IsFlat(await Run("dbo.GetUserLearningPathIndividualReport", () => learner.GetLearningPathReports("u1", new ClsUserLearningPathReportFilters { DomainID = Domain, LearningPathIDs = "12" }), Flat()));
            IsFlat(await Run("dbo.GetUserClassRoomTrainingIndividualReport", () => learner.GetClassRoomTrainingReport("u1", new ClsUserTrainingReportFilters { DomainID = Domain, BatchIds = "6" }), Flat()));
            // The organisation report answers with two tables that are joined into one JSON
            // result.
            IsJoined(await Run("API.CourseOrganizationReport", () => learner.GetElearnReports("u1", new ClsElearnFilters { DomainID = Domain, ReportName = "CourseOrganizationReport" }), Pair()));
            Set("API.GetAvgTimeSpentOnEachDecisionTreeReport", Flat());
            // The decision tree report is seeded with Set and called directly, and its FilterKey
            // is passed through as @FilterKey.
            IsFlat(await learner.GetAvgTimeSpentOnEachDecisionTreeReport("u1", new ClsWidgetDecisionTreeReportFilters { DomainID = Domain, FilterKey = "TREE" }));
            Assert.Equal("TREE", Sent("API.GetAvgTimeSpentOnEachDecisionTreeReport")["@FilterKey"]);
        }

        [Theory]
        [InlineData("TrainerAssignmentStatistics", "API.GetTrainerLPAssignmentStatisticsReport")]
        [InlineData("LearningPathAttendanceReport", "API.GetLearningPathAttendanceReport")]
        [InlineData("TrainerAssignmentLastStatus", "API.GetTrainerAssignmentLastStatusReport")]
        [InlineData("TrainerLearningAssignmentAverage", "API.GetTrainerLearningAssignmentAverageReports")]
        public async Task ABatchReportRunsTheProcedureOfItsName(string reportName, string procedure)
        {
            // Each report name picks its own procedure, for example "TrainerAssignmentStatistics"
            // runs API.GetTrainerLPAssignmentStatisticsReport.
            IsFlat(await Run(procedure, () => learner.GetLearningAssignmentBatchReport("u1", new ClsLearningAssignmentBatchReportFilters { DomainID = Domain, ReportName = reportName }), Flat()));
            // The report name is also sent to that procedure as @ReportName.
            Assert.Equal(reportName, Sent(procedure)["@ReportName"]);
        }

        [Fact]
        public async Task ArchivedNotificationsAreListed()
        {
            Set("dbo.USP_GetUserArchievedNotifications", Table("Log_Code:nvarchar, Heading:nvarchar, Text:nvarchar, Mode:nvarchar, Initiated_Date:nvarchar, Status:nvarchar, Body:nvarchar, Initiated_DateTime:datetime, Type:nvarchar, LinkURL:nvarchar, ButtonLabel:nvarchar, InlineImages:nvarchar",
                new object[] { "L1", "Welcome", "Hi", "INAPP", "01 Mar", "READ", "Body", new DateTime(2024, 3, 1, 9, 0, 0), "INFO", null, null, null }));
            // The flag "A" is passed as @Flag, and the seeded datetime maps to the nullable
            // Initiated_DateTime.
            var note = Assert.Single(await learner.GetUserArchievedNotifications(Domain, "A", "u1"));
            Assert.Equal(("Welcome", new DateTime(2024, 3, 1, 9, 0, 0)), (note.Heading, note.Initiated_DateTime.Value));
            Assert.Equal("A", Sent("dbo.USP_GetUserArchievedNotifications")["@Flag"]);
        }

        [Fact]
        public async Task AReportRequestIsQueued()
        {
            // The learner layer queues requests through the same API.AddModifyReportRequest
            // procedure as the admin layer.
            Assert.Equal("QUEUED", await learner.SendReportRequest("u1", "ELEARN", new ClsCommonReportFilters { DomainID = Domain, ReportName = "CourseOrganizationReport", ReportFilters = "{}", MasterDataIDs = "20" }));
            // MasterDataIDs is forwarded as @MasterDataIDs together with the module name.
            Assert.Equal(("ELEARN", "20"), (Sent("API.AddModifyReportRequest")["@ModuleName"], Sent("API.AddModifyReportRequest")["@MasterDataIDs"]));
        }

        [Fact]
        public async Task SummaryAndDetailTablesAreJoinedIntoJson()
        {
            // Unlike the admin version, this join is awaited, and it yields the same joined JSON
            // from the Pair() tables.
            IsJoined(await learner.JoinReportDataTable(Mem(Pair())));
        }
    }
}
