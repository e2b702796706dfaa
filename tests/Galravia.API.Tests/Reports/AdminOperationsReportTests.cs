using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Reports
{
    /// <summary>Admin operations, user, communication and commerce reports, run inline against the stand-in.</summary>
    public class AdminOperationsReportTests : ReportTestBase
    {
        /// <summary>
        /// Builds the common filter set for the test domain; when no report name is given
        /// ReportName stays null, so procedures that branch on it see no name.
        /// </summary>
        private static ClsCommonReportFilters Common(string reportName = null) => new ClsCommonReportFilters { DomainID = Domain, ReportName = reportName };

        [Fact]
        public async Task GamificationReportsRun()
        {
            // The three result tables of Run are the procedure's answer; gamification key values
            // and badges come back as flat JSON.
            IsFlat(await Run("API.GetUserGameKeyValuesReport", () => dal.GetUserGameKeyValuesReport("u1", new ClsGameKeyValuesReportFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetUserBadgeReport", () => dal.GetUserBadgeReport("u1", new ClsUserBadgeReportFilters { DomainID = Domain }), Flat()));
            // The coin report is checked with IsFlattened against the Users() tables, so its rows
            // are shaped per user like the other user reports.
            IsFlattened(await Run("API.GetUserCoinsReport", () => dal.GetUserCoinsReport("u1", new ClsUserCoinReportFilters { DomainID = Domain, ReportName = "UserCoinsReport" }), Users()));
        }

        [Fact]
        public async Task FeedbackAndRatingReportsRun()
        {
            IsFlat(await Run("API.GetObjectFeedbackReport", () => dal.GetObjectFeedbackReport("u1", new ClsObjectFeedbackReportFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetUserRatingReport", () => dal.GetUserRatingReport("u1", new ClsUserRatingReportFilters { DomainID = Domain }), Flat()));
        }

        [Fact]
        public async Task CommunicationReportsRun()
        {
            var log = new ClsCommunicationLogReport { DomainID = Domain };
            // The procedure answers with the two Users() tables followed by a flat table, and the
            // flat table is what comes back for this report.
            IsFlat(await Run("API.CommunicationLogReport", () => dal.CommunicationLogRpt(log, "u1"), Users()[0], Users()[1], Flat()));
            IsFlat(await Run("API.ArchiveCommunicationLogReport", () => dal.ArchiveCommunicationLogReport(new ClsCommunicationLogReport { DomainID = Domain, SendDateTime = "2024/01/01#2024/01/20" }, "u1"), Users()[0], Users()[1], Flat()));
            // The archive date range keeps its `#` separator and reaches @SendDateTime exactly as
            // the filter carried it.
            Assert.Equal("2024/01/01#2024/01/20", Sent("API.ArchiveCommunicationLogReport")["@SendDateTime"]);
            IsFlattened(await Run("Communication.GetUserUnsubscribeReport", () => dal.GetUserUnsubscribeReport("u1", new ClsTemplateWiseUserFilters { DomainID = Domain }), Users()));
            IsFlat(await Run("API.TemplateWiseUserCountReport", () => dal.GetTemplateWiseUserCountReport("u1", new ClsTemplateWiseUserFilters { DomainID = Domain }), Flat()));
            // Seeding the counts procedure with one user row gives the report a count to compare
            // against the row limit before it runs.
            Set("dbo.AnnouncementsUserTrackReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlattened(await Run("dbo.AnnouncementsUserTrackReport", () => dal.AnnouncementsUserTrackReport("u1", new ClsAnnouncementsReportFilters { DomainID = Domain }), Users()));
            // With the limit at 0 the one counted user exceeds it, so the same call is queued and
            // returns "QUEUED" in place of report data.
            Limit(0);
            Assert.Equal("QUEUED", await dal.AnnouncementsUserTrackReport("u1", new ClsAnnouncementsReportFilters { DomainID = Domain }));
            // The queued request records the procedure in bracketed schema form, as
            // "[dbo].[AnnouncementsUserTrackReport]".
            Assert.Equal("[dbo].[AnnouncementsUserTrackReport]", QueuedProc());
            // The limit goes back to 100 so the remaining calls in this test run inline again.
            Limit(100);

            Set("dbo.GetAllLIMailgunObjectList", Table("ObjectCodeOrID:nvarchar, ParentID:nvarchar, ObjectUniqueID:nvarchar, ObjectName:nvarchar, IsExpire:bit, IsActive:bit, IsVisible:bit, TotalObjects:int",
                new object[] { "C1", "0", "u-1", "Safety", false, true, true, 3 }));
            // This call returns typed objects, not JSON; Assert.Single checks that the one seeded
            // row maps to exactly one object.
            var objects = Assert.Single(await dal.GetAllLIMailgunObjectList("u1", new ClsLIObjectFilters { DomainID = Domain, ObjectCode = "COURSE" }));
            Assert.Equal(("Safety", 3), (objects.ObjectName, objects.TotalObjects));
            // The filter's ObjectCode is passed through as @ObjectCode.
            Assert.Equal("COURSE", Sent("dbo.GetAllLIMailgunObjectList")["@ObjectCode"]);

            // A fresh Guid is used so the check below proves the uniqueidentifier column is copied
            // into batch_Code rather than matching some default.
            Guid batch = Guid.NewGuid();
            Set("Communication.EventTriggersHistoryReport", Users()[0], Users()[1], Table("Event_Identifier:nvarchar, Batch_Code:uniqueidentifier, Template_Identifier:nvarchar, EventTrigger_On_Object:nvarchar, EventTrigger_For_User:nvarchar, Event_Status:nvarchar, Priority:int, Group_Code:uniqueidentifier, Event_Trigger_Date_Time:nvarchar, Event_Trigger_Processed_On:nvarchar",
                new object[] { "COURSE_ASSIGNED", batch, "T1", "Course", "u2", "SENT", 1, null, "2024-01-01", "2024-01-02" }));
            // The history report reads the third result set after the two user tables; startIndex
            // and count set its paging.
            var trigger = Assert.Single(await dal.EventTriggersHistoryReport(new EventTriggerReportParams { ref_Domain_ID = Domain, startIndex = 0, count = 10 }, "u1"));
            // A null Group_Code cell maps to a null Guid? rather than throwing or becoming
            // Guid.Empty.
            Assert.Equal(("COURSE_ASSIGNED", batch, (Guid?)null), (trigger.event_Identifier, trigger.batch_Code, trigger.group_Code));
            // The int count of 10 reaches the procedure as the long 10L, so @Count is sent as a
            // 64-bit value.
            Assert.Equal(10L, Sent("Communication.EventTriggersHistoryReport")["@Count"]);
        }

        [Fact]
        public async Task ChatbotAndSchedulerReportsRun()
        {
            // The chat history report name is passed in the filter and the procedure returns one
            // flat table.
            IsFlat(await Run("API.GetChatHistoryReport", () => dal.GetChatHistoryReport("u1", new ClsChatbotHistoryFilters { DomainID = Domain, ReportName = "ChatHistoryReport" }), Flat()));
            IsFlat(await Run("Scheduler.SchedulerLogReport", () => dal.GetSchedulerLogReport("u1", new ClsSchedulerLogReportFilters { DomainID = Domain }), Flat()));
        }

        [Fact]
        public async Task UserActivityLoginDeviceAndAuditReportsRun()
        {
            // User activity rows are checked with IsFlattened against the Users() tables.
            IsFlattened(await Run("API.GetUserActivitiesReport", () => dal.GetUserActivitiesReport("u1", new ClsUserActivitiesReportFilters { DomainID = Domain }), Users()));
            // The login history report reads a counts procedure first; one counted user keeps it
            // under the current limit so it runs inline.
            Set("API.GetUserLoginHistoryReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlattened(await Run("API.GetUserLoginHistoryReports", () => dal.GetUserLoginHistoryReports("u1", new ClsLoginReportFilters { DomainID = Domain }), Users()));
            // Counts are seeded before the device report runs, as for the other limited reports.
            Set("API.GetUserLoginDeviceReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlat(await Run("API.OS_REPORT", () => dal.GetDeviceInfo("u1", new ClsElearnFilters { DomainID = Domain }), Flat()));
            Set("API.GetUserDeviceInfoReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlat(await Run("API.GetUserDeviceInfoReport", () => dal.GetUserDeviceInfoReport("u1", new ClsUserDeviceInfoFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetUserActiveDeactiveLogReports", () => dal.GetUserActiveDeactiveLogReports("u1", Common()), Flat()));
            IsFlattened(await Run("dbo.UserIDDeactivationReport", () => dal.GetUserIDDeactivationReport("u1", new ClsUserIDDeactivationReportFilters { DomainID = Domain }), Users()));
            // The audit log filter carries its procedure name in bracketed form together with a
            // server name; the report still answers from API.GetUserAuditLog.
            IsFlat(await Run("API.GetUserAuditLog", () => dal.GetUserAuditLogReport("u1", new ClsAuditLogReportFilters { DomainID = Domain, procName = "[API].[GetUserAuditLog]", ServerName = "V9_LIVE_PROD" }), Flat()));
            IsFlat(await Run("API.GetUserObjectAdminActivityLog", () => dal.GetUserObjectAdminActivityLog("u1", new ClsObjectAdminActivityLogFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetLIObjectChangeLogReport", () => dal.GetLIObjectChangeLogReports("u1", new ClsLIObjectLogReportFilters { DomainID = Domain }), Flat()));
        }

        [Fact]
        public async Task UserDataRightsRegistrationImportAndReviewReportsRun()
        {
            // Set is used here because GetUserDataReports returns a key/value pair, not the plain
            // string that Run checks.
            Set("API.GetUserDataDumpReport", Flat());
            var dump = await dal.GetUserDataReports("u1", new UserDumpDataFilters { DomainID = Domain });
            // Key is true on a successful run, and Value holds the report JSON.
            Assert.True(dump.Key);
            IsFlat(dump.Value);
            IsFlattened(await Run("API.GetUserRightsList", () => dal.GetUserRightsList("u1", Common()), Users()));
            Set("API.UserRegistrationIndividualReport", Flat());
            // The registration report returns the same key/value pair shape as the data dump.
            var registration = await dal.GetUserRegistrationIndividualReports("u1", new ClsUserRegistrationFilter { DomainID = Domain });
            Assert.True(registration.Key);
            IsFlat(registration.Value);
            IsFlat(await Run("API.GetDomainUserDataReviewReports", () => dal.GetDomainUserDataReviewReports("u1", new ClsUserDataReviewReportFilters { DomainID = Domain }), Flat()));
            IsFlattened(await Run("API.UserInfoIndividualReport", () => dal.GetInfoReports("u1", new ClsInfoReportFilters { DomainID = Domain, ReportName = "UserInfoIndividualReport" }), Users()));

            Set("API.GetUserImportDetailedReport", Table("DomainName:nvarchar, CurrentCheckpoint:nvarchar, AnalysisTable:nvarchar, StackTrace:nvarchar, STATUS:nvarchar, createdate:nvarchar",
                new object[] { "acme", "Users", "tmp_users", null, "FAILED", "2024-01-05" }));
            // The DateRange filter is given as "MM/dd/yyyy,MM/dd/yyyy".
            var import = Assert.Single(await dal.GetUserImportDetailedReport("u1", new ClsUserImportDetailedReport { DomainID = Domain, ReportType = "Detailed", Status = "FAILED", DateRange = "01/05/2024,01/20/2024" }));
            Assert.Equal(("Users", "FAILED"), (import.CurrentCheckpoint, import.Status));
            // The range is rewritten before sending: "01/05/2024,01/20/2024" reaches @DATE as
            // "2024/01/05-2024/01/20", with year-first dates joined by a dash.
            Assert.Equal("2024/01/05-2024/01/20", Sent("API.GetUserImportDetailedReport")["@DATE"]);
        }

        [Fact]
        public async Task DomainOperationsReportsRun()
        {
            // GetUserBillingReports picks its procedure from ReportName; "DOMAINUSERCOUNTREPORT"
            // runs API.GetDomainUserCountReport.
            IsFlat(await Run("API.GetDomainUserCountReport", () => dal.GetUserBillingReports("u1", new ClsDomainKPIsFilters { DomainID = Domain, ReportName = "DOMAINUSERCOUNTREPORT" }), Flat()));
            IsFlat(await Run("API.GetDomainDataFileImportLog", () => dal.GetDomainDataFileImportLog("u1", new ClsDataFileImportLogFilters { DomainID = Domain, ReportName = "DataFileImportLog" }), Flat()));
            IsFlat(await Run("API.GetDomainFileUploadLogReport", () => dal.GetDomainFileUploadLogReport("u1", new ClsFileUploadLogFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetProviderContentImportLog", () => dal.GetProviderContentImportLog("u1", new ClsContentImportLogFilters { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.GetContentProviderUserActivityLog", () => dal.GetContentProviderUserActivityLog("u1", new ClsProviderUserActivityFilters { DomainID = Domain }), Flat()));
            // The "other report" method also chooses its procedure by name, mapping
            // NotSyncedCourseReport to API.GetNotSyncedCourseReport.
            IsFlat(await Run("API.GetNotSyncedCourseReport", () => dal.GetDomainOtherReport("u1", new ClsOtherReportFilters { DomainID = Domain, ReportName = "NotSyncedCourseReport" }), Flat()));
            IsFlat(await Run("API.GetDomainStageStatisticsReport", () => dal.GetDomainStageStatisticsReport("u1", new ClsStageStatisticsReportFilters { DomainID = Domain }), Flat()));
            // The object count report answers with a pair of tables that are joined into one JSON
            // result.
            IsJoined(await Run("API.GetLearningObjectCountReport", () => dal.GetLearningObjectCountReport("u1", new ClsLearningObjectReportFilters { DomainID = Domain, ReportName = "LearningObjectCountReport" }), Pair()));
            Set("API.GetUserModuleEnrolmentReportCount", Table("Ref_User_ID:bigint", new object[] { 1L }));
            IsFlat(await Run("API.GetUserModuleEnrolmentReport", () => dal.GetUserModuleEnrolmentReport("u1", new ClsModuleEnrolmentFilters { DomainID = Domain }), Flat()));
            Limit(0);
            // The same import-log method with ReportName "DataFileErrorLog" targets
            // API.GetDomainDataFileErrorLog; no counts are seeded and the limit is 0, so it is
            // queued.
            Assert.Equal("QUEUED", await Run("API.GetDomainDataFileErrorLog", () => dal.GetDomainDataFileImportLog("u1", new ClsDataFileImportLogFilters { DomainID = Domain, ReportName = "DataFileErrorLog" }), Flat()));
            Assert.Equal("[API].[GetDomainDataFileErrorLog]", QueuedProc());
        }

        [Fact]
        public async Task ComplianceReportsRun()
        {
            IsFlat(await Run("API.GetDomainNonComplianceReport", () => dal.GetDomainNonComplianceReport("u1", new ClsComplianceReportFilters { DomainID = Domain, ReportName = "NonComplianceReport" }), Flat()));
            Set("API.GetNonComplianceObjectCount", Table("UserCode:nvarchar, UserName:nvarchar, Compliance:int, NonCompliance:int", new object[] { "u2", "Ravi", 3, 1 }));
            // Domain, module code and the mandatory-only flag are passed as plain arguments rather
            // than in a filter object.
            var count = Assert.Single(await dal.GetNonComplianceObjectCount("u1", Domain, "ELEARN", "Y"));
            Assert.Equal(("Ravi", 3, 1), (count.UserName, count.Compliance, count.NonCompliance));
            // The "Y" flag reaches @OnlyMandatory unchanged.
            Assert.Equal("Y", Sent("API.GetNonComplianceObjectCount")["@OnlyMandatory"]);
        }

        [Fact]
        public async Task HrAndEngagementReportsRun()
        {
            IsFlat(await Run("API.GetUserProbationFlagReport", () => dal.GetUserProbationFlagReport("u1", Common()), Flat()));
            IsFlat(await Run("API.GetUserPromotionReport", () => dal.GetUserPromotionReport("u1", Common()), Flat()));
            // Common("UserEngagement") supplies the report name that the engagement report needs.
            IsFlat(await Run("API.GetUserEngagementReport", () => dal.GetUserEngagementReport("u1", Common("UserEngagement")), Flat()));
            IsFlat(await Run("API.GetUserCompetencyReport", () => dal.GetUserCompetencyReport("u1", new ClsUserCompetencyReportFilters { DomainID = Domain, ReportName = "UserCompetencyReport" }), Flat()));
            // Learning hours come back as two tables that are joined into one JSON result.
            IsJoined(await Run("API.GetUserLearningHours", () => dal.GetUserLearningHours("u1", new ClsLearningHourFilters { DomainID = Domain, ReportName = "LearningHoursIndividualReport" }), Pair()));
            Limit(0);
            // GetUserCompetencyReport chooses its procedure by report name;
            // "UserMasterCompetencyReport" maps to API.GetUserMasterCompetencyReport, which is
            // queued under the zero limit.
            Assert.Equal("QUEUED", await Run("API.GetUserMasterCompetencyReport", () => dal.GetUserCompetencyReport("u1", new ClsUserCompetencyReportFilters { DomainID = Domain, ReportName = "UserMasterCompetencyReport" }), Flat()));
            Assert.Equal("[API].[GetUserMasterCompetencyReport]", QueuedProc());
        }

        [Fact]
        public async Task AttributeAndRecommendationReportsRun()
        {
            IsFlat(await Run("API.USP_Report_AttributeLearningObjectMapping", () => dal.GetAttributeLearningObjectMappingReport("u1", Common()), Flat()));
            IsFlat(await Run("API.USP_Report_UserAttributeMapping", () => dal.GetUserAttributeReport("u1", new ClsUserAttributeFilter { DomainID = Domain }), Flat()));
            IsFlat(await Run("API.USP_Report_UserRecommededLPs", () => dal.GetUserRecommendedLPsReport("u1", new ClsUserRecommendedFilter { DomainID = Domain }), Flat()));
        }

        [Fact]
        public async Task CommerceReportsRun()
        {
            IsFlattened(await Run("API.GetLearningInterventionSalesReports", () => dal.GetLearningInterventionSalesReports("u1", new ClsLISalesReportFilters { DomainID = Domain }), Users()));
            Set("API.GetUserCouponCodeReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            // The coupon summary is limited by its counts procedure, which is seeded with one
            // user.
            IsFlattened(await Run("API.GetCouponCodeSummaryReport", () => dal.GetCouponCodeSummaryReport("u1", new ClsCouponReportFilter { DomainID = Domain }), Users()));
        }

        [Fact]
        public async Task SplashAndConsentReportsRun()
        {
            IsFlattened(await Run("API.SplashSummaryReport", () => dal.GetSplashReports("u1", new ClsSplashFilters { DomainID = Domain, ReportName = "SplashSummaryReport" }), Users()));
            Set("API.GetUserConsentReportCounts", Table("Ref_User_ID:bigint", new object[] { 1L }));
            // Consent rows are checked against the Users() tables after the counts are seeded.
            IsFlattened(await Run("API.GetUserConsentReport", () => dal.GetUserConsentReport("u1", new ClsConsentFilters { DomainID = Domain }), Users()));
        }

        [Fact]
        public async Task SupportTicketAndEnquiryReportsRun()
        {
            IsFlat(await Run("API.GetUserSupportTicketsReport", () => dal.GetUserSupportTicketsReport("u1", new ClsUserSupportTicketsFilters { DomainID = Domain }), Flat()));

            Set("API.Enquiry_Contactus_Report", Table("Ref_Speakup_ID:bigint, First_Name:nvarchar, Last_Name:nvarchar, SManager_Email:nvarchar, Mobile_No:nvarchar, Message_Query:nvarchar, FilePath:nvarchar, Email_ID:nvarchar, CREATED_DATETIME:datetime",
                new object[] { 4L, "Asha", "Rao", null, "555", "Help", null, "a@x", new DateTime(2024, 3, 1) }));
            // The enquiry lookup takes the domain and a search value directly and returns typed
            // rows.
            var enquiry = Assert.Single(await dal.GetEnquiryDetails(Domain, "Asha"));
            // The datetime column maps to CREATED_DATETIME unchanged.
            Assert.Equal(("Help", new DateTime(2024, 3, 1)), (enquiry.Message_Query, enquiry.CREATED_DATETIME));
            Assert.Equal("Asha", Sent("API.Enquiry_Contactus_Report")["@SearchValue"]);

            // The inquiry counts procedure is seeded with the same question/answer shape as the
            // report rows.
            Set("API.InquiryDetailedReportCount", Inquiry(("Q1", "a", 0)));
            var users = Users();
            // The report gets the two user tables followed by the answer rows; the user tables
            // supply the name and region for each answer row.
            string inquiry = await Run("API.InquiryDetailedReport", () => dal.GetInquiryDetailedReport("u1", new InquiryDetailedReportFilters { DomainID = Domain }), users[0], users[1], Inquiry(("Q1", "a", 0)));
            // The answer row and user data merge into a single JSON row that has "Form Question"
            // and "Answer 1" columns.
            var row = (JObject)Assert.Single(JArray.Parse(inquiry));
            Assert.Equal(("Asha", "North", "Q1", "a"), ((string)row["User_Name"], (string)row["Region"], (string)row["Form Question"], (string)row["Answer 1"]));
        }
    }
}
