/*
 * Checks the dashboard data layer against stubbed stored procedures. Each test sets the result
 * sets a procedure will answer with, calls one data-layer method, and then checks two things: the
 * mapped objects, and the parameters recorded for that procedure. Column lists such as Stats,
 * Ranker and Journey name each column with an optional SQL type. Rows built from them set only the
 * values a test cares about, and the builder fills the rest. The tests cover statistics, rankers,
 * journeys, badges, logins and widget feeds, including what comes back when a procedure returns no
 * rows.
 */
using Galravia.API.DataAccessLayer.Dashboard;
using Galravia.API.Entity.Dashboard;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Dashboards: domain statistics, leaderboards, the learner's journey, badges, logins and analytics widgets.
    /// </summary>
    public class DashboardTests
    {
        /// <summary>
        /// xUnit makes a new instance of this class for every test, so each test gets its own data
        /// layer from Create.
        /// </summary>
        private readonly DashboardDataAccessLayer dal = Create<DashboardDataAccessLayer>();

        // Every column any statistics type reads; each branch reads its own.
        private const string Stats = "Ref_Domain_ID:bigint, DomainName, TrainingMDs:int, CompleteTrainingMDs:int, FutureTrainingMDs:int, ActiveAdminUsers:int, ActiveSessions:int, ActiveUsers:int, AssignmentPerCourse:float, AssignmentPerUser:float, Assignments:int, Completed:int, CompletePercentage:float, InProgress:int, InProgressPercentage:float, MDs:float, NotStarted:int, NotStartedPercentage:float, Rating:float, AverageScore:float, Attempted:int, Failed:int, FailedPercentage:float, Passed:int, PassedPercentage:float, ReAttempted:int, ReAttemptPercentage:float, AssignmentPerLearningPath:float, TotalSteps:int, Download:int, DownloadPercentage:float, NeverDownload:int, NeverDownloadPercentage:float, AllBatches:int, AdhocVSPlanned, Attendance:float, CompleteBatchPercentage:float, CompletedBatch:int, OnGoingBatchPercentage:float, OnGoingBatches:int, Planned:int, PlannedBatchPercentage:float, UpComingBatchPercentage:float, UpComingBatches:int, InternalTrainings:int, ExternalTrainings:int, VirtualTrainings:int, Participants:int, AppVsWeb, InActiveUsers:int, TotalUsers:int, UserAccessRatio, AssignmentEmails:int, ReminderEmails:int, WelcomeEmails:int";
        /// <summary>
        /// Ranker rows feed all three leaderboards. The assertions read CurrentRank, FullName,
        /// TotalPoint, Ref_Rating_ID and Rating back under other property names.
        /// </summary>
        private const string Ranker = "Ref_User_ID:bigint, Ref_Rating_ID:bigint, CurrentRank:int, LastRank:int, TotalPoint:int, Rating:int, FullName, ProfilePicture";
        /// <summary>
        /// Journey rows form the first result set of the journey procedure; the per-module
        /// certificate counts come as a second, separate set.
        /// </summary>
        private const string Journey = "UserName, ModuleID:bigint, ModuleName, ModuleType, ModuleScore, CompletionDate, IsCertificate:bit, CompletionYear, BadgeImage";

        [Fact]
        public async Task OverallStatisticsGiveDomainRowsAndAllDomainTotals()
        {
            // There are two result sets: the first becomes the per-domain Overall list and the
            // second the all-domain totals. That is why ActiveSessions 12 must surface on
            // overallUser rather than on a domain row.
            Answer("API.GetDomainStatistics", One(Stats, ("DomainName", "Acme"), ("FutureTrainingMDs", 4)), One(Stats, ("ActiveSessions", 12)));
            var stats = await dal.GetDomainStatistics(3, "admin", "OVERALL", "2024-01-01", "2024-12-31");
            Assert.Equal(("Acme", 4, 12), (Assert.Single(stats.Overall).DomainName, stats.Overall[0].FutureTrainingMDs, stats.overallUser.AllDomainActiveSessions));
            // The OVERALL type also builds the activity tab, with its classroom training switch
            // on.
            Assert.True(stats.objActivityTab.classroomtraining);
            // The statistics type, the from date and the user code pass through unchanged as
            // procedure parameters.
            Assert.Equal(("OVERALL", "2024-01-01", "admin"), (Sent("API.GetDomainStatistics")["@StatisticsType"], Sent("API.GetDomainStatistics")["@FromDate"], Sent("API.GetDomainStatistics")["@UserCode"]));
        }

        /// <summary>
        /// Type matching ignores case, so elearn and LEARNINGPATH pick the Elearn and LearningPath
        /// lists, while an unmatched type leaves every list empty.
        /// </summary>
        [Theory]
        [InlineData("elearn", "Elearn")]
        [InlineData("Assess", "Assess")]
        [InlineData("LEARNINGPATH", "LearningPath")]
        [InlineData("Library", "Library")]
        [InlineData("ClassroomTraining", "ClassroomTraining")]
        [InlineData("Usability", "Usability")]
        [InlineData("Communication", "Communication")]
        [InlineData("Unknown", null)]
        public async Task EachStatisticsTypeFillsOnlyItsOwnList(string type, string filled)
        {
            Answer("API.GetDomainStatistics", One(Stats, ("Rating", 4.5)));
            var s = await dal.GetDomainStatistics(3, "admin", type, "", "");
            // Counting every list at once proves that the chosen branch writes its own list and
            // leaves the other seven empty.
            var counts = new Dictionary<string, int> { ["Overall"] = s.Overall.Count, ["Elearn"] = s.Elearn.Count, ["Assess"] = s.Assess.Count, ["LearningPath"] = s.LearningPath.Count, ["Library"] = s.Library.Count, ["ClassroomTraining"] = s.ClassroomTraining.Count, ["Usability"] = s.Usability.Count, ["Communication"] = s.Communication.Count };
            Assert.Equal(filled == null ? new string[0] : new[] { filled }, counts.Where(c => c.Value > 0).Select(c => c.Key));
            // Among these types only Usability creates objActivityTab; for the rest it stays null.
            Assert.Equal(filled == "Usability", s.objActivityTab != null);
            // The Rating of 4.5 from the stubbed row is copied onto the Elearn entry.
            if (filled == "Elearn")
                Assert.Equal(4.5, s.Elearn[0].Rating);
        }

        [Fact]
        public async Task LeaderboardsRankOverallByMasterAndByACustomCondition()
        {
            // Rows come back in the order the procedure gives them, with CurrentRank read as
            // RankNo and FullName as full_name.
            Answer("API.GetOverallTopRankers", Many(Ranker, Fill(Ranker, ("CurrentRank", 1), ("FullName", "Ann")), Fill(Ranker, ("CurrentRank", 2), ("FullName", "Bob"))));
            Assert.Equal(new[] { (1, "Ann"), (2, "Bob") }, (await dal.GetOverallTopRankers(3, "u1", 2)).Select(r => (r.RankNo, r.full_name)));
            // The domain id is sent as a long and the requested count as an int.
            Assert.Equal((3L, 2), (Sent("API.GetOverallTopRankers")["@Ref_Domain_ID "], Sent("API.GetOverallTopRankers")["@Count "]));

            Answer("API.GetUserMasterWiseRankers", One(Ranker, ("TotalPoint", 90)));
            var byMaster = Assert.Single(await dal.GetUserMasterWiseRankers("u1", new ClsRankFilter { DomainID = 3, MasterName = "Region", Count = 5 }));
            // TotalPoint maps to Total_Point, but ratingId stays 0 on the master-wise board even
            // though the row carries a Ref_Rating_ID column.
            Assert.Equal((90, 0L), (byMaster.Total_Point, byMaster.ratingId));
            Assert.Equal(("Region", 5), (Sent("API.GetUserMasterWiseRankers")["@MasterName"], Sent("API.GetUserMasterWiseRankers")["@Count "]));

            // Only the custom board carries the rating it ranks by.
            Answer("API.GetCustomTopRankers", One(Ranker, ("Ref_Rating_ID", 7L), ("Rating", 5)));
            var custom = Assert.Single(await dal.GetCustomTopRankers("u1", new ClsRankFilter { DomainID = 3, Condition = "Rating", Value = "5", Count = 10 }));
            // Ref_Rating_ID 7 and Rating 5 reach ratingId and rating on this board.
            Assert.Equal((7L, 5), (custom.ratingId, custom.rating));
            // The filter's condition and value are sent as given, and the count as an int.
            Assert.Equal(("Rating", "5", 10), (Sent("API.GetCustomTopRankers")["@Condition"], Sent("API.GetCustomTopRankers")["@Value"], Sent("API.GetCustomTopRankers")["@Count"]));

            // A result set with columns but no rows yields an empty list, not null.
            Answer("API.GetOverallTopRankers", Many(Ranker));
            Assert.Empty(await dal.GetOverallTopRankers(3, "u1", 2));
        }

        [Fact]
        public async Task PerformanceAchievementsAndTheJourneyAreRead()
        {
            // Performance rows carry Status, value and color; Status is read as UserCourse.
            Answer("API.GetPerformanceReport", Many("Status, value:int, color", new object[] { "Completed", 4, "green" }, new object[] { "Pending", 2, "red" }));
            var report = await dal.GetPerformanceReport(3, "u1", "User", "Elearn");
            Assert.Equal(new[] { ("Completed", 4), ("Pending", 2) }, report.Elearn.Select(e => (e.UserCourse, e.value)));
            // The same two rows also fill LearningPath, though the object type asked for was
            // Elearn.
            Assert.Equal(2, report.LearningPath.Count);
            // The report type and the object type are both forwarded as parameters.
            Assert.Equal(("User", "Elearn"), (Sent("API.GetPerformanceReport")["@ReportType"], Sent("API.GetPerformanceReport")["@ObjectType"]));

            Answer("API.GetAchievement", One("USERACHIEVEMENT, TEAMACHIEVEMENT, ORGANISATIONACHIEVEMENT", ("TEAMACHIEVEMENT", "80%")));
            // TEAMACHIEVEMENT arrives as the string 80% and is kept as text in TeamAchievement.
            Assert.Equal("80%", Assert.Single(await dal.GetAchievement(3, "u1", "Course")).TeamAchievement);
            Assert.Equal(("u1", "Course"), (Sent("API.GetAchievement")["@User_Code"], Sent("API.GetAchievement")["@AchievementType "]));

            // Journey rows come first and certificate counts per module type second; both hang off
            // one returned entry.
            Answer("API.GetUserAndTeamJourney", One(Journey, ("CompletionYear", "2024"), ("IsCertificate", true)), Many("ModuleType, Count:int", new object[] { "Course", 3 }));
            var journey = Assert.Single(await dal.GetUserAndTeamJourney(3, "u1", "Team"));
            // CompletionYear is read as Year and IsCertificate as a bool, while the Count of 3
            // lands in CertificateCount.
            Assert.Equal(("2024", true, 3), (Assert.Single(journey.Journey).Year, journey.Journey[0].IsCertificate, Assert.Single(journey.CertificateCount).Count));
            Assert.Equal("Team", Sent("API.GetUserAndTeamJourney")["@JourneyView"]);
        }

        [Fact]
        public async Task AnEmptyJourneyIsStillOneEntryWithNothingSet()
        {
            // A journey set with no rows leaves Journey null rather than an empty list, yet the
            // entry itself is still returned.
            Answer("API.GetUserAndTeamJourney", Many(Journey), Many("ModuleType, Count:int", new object[] { "Course", 1 }));
            var journey = Assert.Single(await dal.GetUserAndTeamJourney(3, "u1", "User"));
            Assert.Null(journey.Journey);
            Assert.Single(journey.CertificateCount);

            // With both sets empty, both lists stay null and the single entry remains.
            Answer("API.GetUserAndTeamJourney", Many(Journey), Many("ModuleType, Count:int"));
            var none = Assert.Single(await dal.GetUserAndTeamJourney(3, "u1", "User"));
            Assert.Equal((null, null), (none.Journey, none.CertificateCount));
        }

        [Fact]
        public async Task BadgesAndCertificatesAreListed()
        {
            Answer("dbo.USP_GetUserBadges", One("Badge_Name, Image_Path, TotalBadge:int, Badge_Type", ("TotalBadge", 3)));
            // TotalBadge becomes the badge's Count.
            Assert.Equal(3, Assert.Single(await dal.GetUserBadgesList(11, 3)).Count);
            // The user and domain ids go out as longs.
            Assert.Equal((11L, 3L), (Sent("dbo.USP_GetUserBadges")["@Ref_User_ID"], Sent("dbo.USP_GetUserBadges")["@Ref_Domain_ID"]));

            Answer("API.GetUserCertificateList", One("ModuleID:bigint, ObjectType, ObjectName, ObjectScore, CertificateDate, CertificateUrl", ("CertificateUrl", "c.pdf")));
            // CertificateUrl passes through, and the certificate type and coupon code are sent as
            // given.
            Assert.Equal("c.pdf", Assert.Single(await dal.GetUserCertificateList("u1", 3, "Course", "Elearn", "CP1")).CertificateUrl);
            Assert.Equal(("Course", "CP1"), (Sent("API.GetUserCertificateList")["@CertificateType"], Sent("API.GetUserCertificateList")["@CouponCode"]));
        }

        [Fact]
        public async Task WeeklyLoginsComeBackAsJsonOrEmpty()
        {
            Answer("API.GetUserWeeklyLoginTrack", Many("Day, Count:int", new object[] { "Mon", 2 }, new object[] { "Tue", 0 }));
            // The rows come back as a JSON array with one object per row, keyed by column name.
            var track = JArray.Parse(await dal.GetUserWeeklyLoginTrack(3, "u1"));
            Assert.Equal(new[] { "Mon", "Tue" }, track.Select(d => (string)d["Day"]));
            Assert.Equal("u1", Sent("API.GetUserWeeklyLoginTrack")["@UserCode"]);

            Answer("API.GetUserWeeklyLoginTrack", Many("Day, Count:int"));
            // No rows gives an empty string rather than an empty JSON array.
            Assert.Equal("", await dal.GetUserWeeklyLoginTrack(3, "u1"));
        }

        [Fact]
        public async Task AnalyticsWidgetsAreListedAndTheirDataComesBackAsJson()
        {
            Answer("API.GetUserAnalyticsWidgets", One("Ref_Widget_ID:bigint, WidgetType, DataSource, WidgetName, TagLine, WidgetInfo, ImageUrl, Location, Frequency, Interval:int, Sequence:int, UserWidgetValue, UserWidgetValue1, DomainWidgetValue, DomainWidgetValue1", ("Ref_Widget_ID", 5L), ("Sequence", 2)));
            var widget = Assert.Single(await dal.GetUserAnalyticsWidgets(3, "u1"));
            // Ref_Widget_ID is read as WidgetID, and Sequence stays an int.
            Assert.Equal((5L, 2), (widget.WidgetID, widget.Sequence));

            Answer("API.GetDomainAnalyticsWidgets", One("AnalyticsTab, WidgetIdentifier, WidgetName, WidgetUI, WidgetType, WidgetInfo, WidgetGroupBy, WidgetFilters, WidgetAPIUrl, WidgetSequence:int", ("WidgetIdentifier", "LOGINS")));
            // Widget type and tab select the domain widgets and are both forwarded.
            Assert.Equal("LOGINS", Assert.Single(await dal.GetDomainAnalyticsWidgets(3, "admin", "Chart", "Usage")).WidgetIdentifier);
            Assert.Equal(("Chart", "Usage"), (Sent("API.GetDomainAnalyticsWidgets")["@WidgetType"], Sent("API.GetDomainAnalyticsWidgets")["@WidgetTab"]));

            // The trainer and admin readers take this filter object instead of loose arguments, so
            // their domain id 3 and identifier LOGINS come from it.
            var filters = new ClsAnalyticsWidgetFilters { DomainID = 3, WidgetIdentifier = "LOGINS", WidgetFilters = "Year", WidgetFilterValues = "2024", MasterDataIDs = "1,2" };
            // Each pair holds a procedure and the reader that calls it. Every reader must turn
            // rows into JSON and no rows into an empty string.
            foreach (var (procedure, read) in new (string, Func<Task<string>>)[]
            {
                ("API.GetDomainAnalyticsWidgetData", () => dal.GetDomainAnalyticsWidgetData("u1", 3, "LOGINS", "2024", "5")),
                ("API.GetManagerAnalyticsWidgetData", () => dal.GetManagerAnalyticsWidgetData("u1", 3, "LOGINS", "2024", "5")),
                ("API.GetUserAnalyticsWidgetData", () => dal.GetUserAnalyticsWidgetData("u1", 3, "LOGINS", "2024", "5")),
                ("API.GetTrainerAnalyticsWidgetData", () => dal.GetTrainerAnalyticsWidgetData("u1", filters)),
                ("API.GetAdminAnalyticsWidgetData", () => dal.GetAdminAnalyticsWidgetData("u1", filters)),
            })
            {
                Answer(procedure, Many("Label, Value:int", new object[] { "May", 42 }));
                Assert.Equal(42, (int)JArray.Parse(await read())[0]["Value"]);
                // Readers that take loose arguments and readers that take the filter object both
                // send the identifier as @WidgetIdentifier and the domain as a long @DomainID.
                Assert.Equal(("LOGINS", 3L), (Sent(procedure)["@WidgetIdentifier"], Sent(procedure)["@DomainID"]));
                Answer(procedure, Many("Label, Value:int"));
                Assert.Equal("", await read());
            }
            // Only the admin reader is checked for this: it forwards the filter's MasterDataIDs
            // string as is.
            Assert.Equal("1,2", Sent("API.GetAdminAnalyticsWidgetData")["@MasterDataIDs"]);
        }
    }
}
