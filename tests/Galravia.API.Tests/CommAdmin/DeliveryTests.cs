/*
 * Exercises the delivery side of CommunicationDataAccessLayer against the stubbed database. Most
 * tests answer a stored procedure with a canned table, call one DAL method, and check both how the
 * rows were mapped and the exact parameters sent. Failure paths are driven by empty tables,
 * rows-affected counts or a null answer, and each is expected to come back as a fixed status
 * string rather than an exception. Methods that return before their database call are read back
 * through SentLater's polling. The last test goes through the HTTP route instead of calling the
 * class.
 */
using System.Data;
using System.Text;
using Galravia.API.DataAccessLayer.Admin.Communication;
using Galravia.API.Entity.Admin.Communication;
using Galravia.API.Security;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommAdmin
{
    /// <summary>Unsubscriptions, event triggers, queues, campaigns, threads, announcements, Mailgun domains, media and invalid recipients.</summary>
    public class DeliveryTests : CommAdminTest
    {
        [Fact]
        public async Task AdminUnsubscriptionRulesAreManagedListedAndDeleted()
        {
            Guid audience = Guid.NewGuid(), ev = Guid.NewGuid();
            Answer("Communication.Manage_UserAndAudienceUnsubscription", Msg("UNSUBSCRIPTION_SAVED"));
            // unsubscriptionType 2 selects the audience rule. createdBy and updatedBy are both set
            // so the next assertion can show which of them reaches the procedure.
            Assert.Equal("UNSUBSCRIPTION_SAVED", await dal.ManageUserAudienceUnsubscription(new UserAudianceUnsubscription { unsubscriptionType = 2, audianceCode = audience, eventCode = ev, isActive = true, createdBy = "u1", updatedBy = "u2", refDomainID = D }));
            var sent = Sent("Communication.Manage_UserAndAudienceUnsubscription");
            // @ModifiedBy carries updatedBy ("u2"), and the template code, never set on the
            // request, is sent as DBNull rather than left out.
            Assert.Equal((2, audience, ev, "u2", DBNull.Value), (sent["@UnsubscriptionType"], sent["@AudiencecCode"], sent["@Event_Code"], sent["@ModifiedBy"], sent["@Template_code"]));

            Answer("Communication.GetAllRecords_Unsubscription", Table("Unsubscription_Code:uniqueidentifier, AudiencecCode:uniqueidentifier, Audience_Name:nvarchar, Ref_User_ID:bigint, Ref_User:nvarchar, Event_Code:uniqueidentifier, EventName:nvarchar, Communication_Mode_Code:uniqueidentifier, ModeName:nvarchar, Template_code:uniqueidentifier, TemplateName:nvarchar, IsActive:bit, IsDeleted:bit, Ref_Domain_ID:bigint, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime",
                new object[] { Guid.NewGuid(), audience, "Sales", null, null, ev, "Enrolled", null, null, null, null, true, null, D, "u1", At, null, null }));
            var rule = Assert.Single(await dal.GetUserAudienceUnsubscriptionList(2, D));
            // Nullable columns map across unchanged: a null Ref_User_ID becomes a null refUserID,
            // and a null ModifiedDatetime becomes a null updatedDatetime.
            Assert.Equal((2, (Guid?)audience, "Sales", (long?)null, (DateTime?)At, (DateTime?)null), (rule.unsubscriptionType, rule.audianceCode, rule.audienceName, rule.refUserID, rule.createdDatetime, rule.updatedDatetime));

            Answer("Communication.Delete_UserAudienceUnsubscription", Msg("UNSUBSCRIPTION_DELETED"));
            // The selected codes are passed as one comma-separated string, not split.
            Assert.Equal("UNSUBSCRIPTION_DELETED", await dal.DeleteUserAudienceUnsubscription(2, "c1,c2"));
            Assert.Equal("c1,c2", Sent("Communication.Delete_UserAudienceUnsubscription")["@SelectedCodes"]);
            // A Msg result set with no rows makes the delete return an empty string instead of
            // failing.
            Answer("Communication.Delete_UserAudienceUnsubscription", Table("Msg:nvarchar"));
            Assert.Equal("", await dal.DeleteUserAudienceUnsubscription(2, "c3"));
        }

        [Fact]
        public async Task AUserListsAndChangesUnsubscriptionsAndFollowsAnUnsubscribeLink()
        {
            Guid ev = Guid.NewGuid(), mode = Guid.NewGuid();
            // The second row has no mode, so its mapped modeCode is null. Order follows the rows.
            Answer("Communication.User_Unsubscription_List", Table("Event_Code:uniqueidentifier, Communication_Mode_Code:uniqueidentifier", new object[] { ev, mode }, new object[] { ev, null }));
            var list = await dal.UserUnsubscriptionList("user-1", (int)D);
            Assert.Equal(new Guid?[] { mode, null }, list.Select(u => u.modeCode));
            // The domain parameter's key ends in a space because that is the exact name under
            // which the DAL sends it. The int domain id arrives as the long D.
            Assert.Equal(("user-1", D), (Sent("Communication.User_Unsubscription_List")["@User_Code"], Sent("Communication.User_Unsubscription_List")["@Ref_Domain_ID "]));

            Answer("Communication.Manage_User_Unsubscription");
            // The procedure is answered with no result set, yet the method still reports
            // "Success". The combined event_mode code is passed through untouched.
            Assert.Equal("Success", await dal.ManageUserUnsubscription(new UnsubscriptionList { event_Mode_Code = ev + "_" + mode, ref_Domain_ID = D }, "user-1"));
            Assert.Equal(ev + "_" + mode, Sent("Communication.Manage_User_Unsubscription")["@Event_Mode_Code"]);

            string key = Key(D);
            Guid log = Guid.NewGuid();
            Answer("Communication.UserUnSubscribe");
            // The link token is the log code GUID encrypted with the domain's key. Unsubscribe
            // decrypts it and sends the GUID itself as @LogCode, together with the domain.
            Assert.Equal("USER_UNSUBSCRIBED", await dal.Unsubscribe(D, ClsEncryption.EncryptString(log.ToString(), key)));
            Assert.Equal((log, D), (Sent("Communication.UserUnSubscribe")["@LogCode"], Sent("Communication.UserUnSubscribe")["@Ref_Domain_ID"]));
        }

        [Fact]
        public async Task AnUnsubscribeLinkThatIsNotAnEncryptedLogCodeOfTheDomainIsInvalid()
        {
            string key = Key(D);
            string code = Guid.NewGuid().ToString();
            Answer("Communication.UserUnSubscribe");
            // Four ways to build a bad link: domain 0, a token encrypted under a different key, an
            // encrypted value that is not a GUID, and a GUID that was never encrypted.
            Assert.Equal("INVALID_LINK", await dal.Unsubscribe(0, ClsEncryption.EncryptString(code, key)));
            Assert.Equal("INVALID_LINK", await dal.Unsubscribe(D, ClsEncryption.EncryptString(code, key + "-other")));
            Assert.Equal("INVALID_LINK", await dal.Unsubscribe(D, ClsEncryption.EncryptString("not-a-code", key)));
            Assert.Equal("INVALID_LINK", await dal.Unsubscribe(D, code));
            // None of the rejected links reaches the unsubscribe procedure.
            Assert.Empty(Db.Calls);

            // A null answer for the procedure makes even a correctly built link report
            // INVALID_LINK.
            Db.SetAnswer("Communication.UserUnSubscribe", null);
            Assert.Equal("INVALID_LINK", await dal.Unsubscribe(D, ClsEncryption.EncryptString(code, key)));
        }

        [Fact]
        public async Task EventTriggersAreManagedAndAnEventIsFiredForAnAudience()
        {
            Answer("Communication.Manage_EventTriggers");
            // The flag is upper-cased on the way in ("pause" is sent as "PAUSE"). The trigger
            // codes stay one comma-separated string.
            Assert.Equal("Success", await dal.ManageEventTriggers("t1,t2", D, "admin1", "pause"));
            Assert.Equal(("t1,t2", "PAUSE"), (Sent("Communication.Manage_EventTriggers")["@EventTriggers_Code"], Sent("Communication.Manage_EventTriggers")["@Flag"]));

            Answer("dbo.USP_TriggerEventForAudience");
            // TriggerEventForAudience returns before its database call completes, so its
            // parameters are fetched with SentLater instead of Sent.
            dal.TriggerEventForAudience(new EventTriggerRequestParameters { DomainID = D, Audiene_Code = new[] { "a1", "a2" }, Event_Code = new[] { "e1" }, Template_Code = new string[0], Campaign = "Spring", DisableResend = "Y", IsDeleteAfterSent = true, NoOfDays = 3, Priority = 1, ThreadCount = 4 }, "admin1");
            var sent = await SentLater("dbo.USP_TriggerEventForAudience");
            // Each code array is joined with commas ("a1,a2"), and the empty template array
            // becomes an empty string rather than DBNull.
            Assert.Equal(("a1,a2", "e1", "", "Spring"), (sent["@Audience_Code"], sent["@Event_Code"], sent["@Template_Code"], sent["@Campaign"]));
            // ThreadCount 4 is sent as a long. DisableResend, IsDeleteAfterSent and NoOfDays pass
            // through as given, and the user code becomes @CreatedBy.
            Assert.Equal(("Y", true, 3, 4L, "admin1"), (sent["@DisableResend"], sent["@IsDeleteAfterSent"], sent["@NoOfDays"], sent["@ThreadCount"], sent["@CreatedBy"]));
        }

        [Fact]
        public async Task TheQueueIsManagedAndItsErrorsListedAndResent()
        {
            Answer("Communication.Manage_Communication_Queue");
            // As with event triggers, the flag is upper-cased ("delete" becomes "DELETE") and the
            // queue code is passed as given.
            Assert.Equal("Success", await dal.ManageCommunicationQueue("q1", D, "admin1", "delete"));
            Assert.Equal(("q1", "DELETE"), (Sent("Communication.Manage_Communication_Queue")["@Queue_Code"], Sent("Communication.Manage_Communication_Queue")["@Flag"]));

            Answer("API.CommunicationErrorQueue", Table("EventTriggersHistory_Code:nvarchar, Error:nvarchar", new object[] { "A1", "SMTP 550" }));
            Assert.Equal("SMTP 550", (await dal.CommunicationErrorQueue(D)).Rows[0]["Error"]);
            Answer("API.CommunicationErrorQueue", Table("EventTriggersHistory_Code:nvarchar, Error:nvarchar"));
            // When the procedure returns no rows, the method returns a table with no columns at
            // all, not just one with no rows.
            Assert.Empty((await dal.CommunicationErrorQueue(D)).Columns);

            Answer("API.ReSendErrorQueue");
            // The error codes are joined with commas. With zero rows affected the result is
            // "FAILED", and with RowsAffected 2 it becomes "SUCCESS".
            Assert.Equal("FAILED", await dal.ReSendErrorQueue(new[] { "A1", "B2" }));
            Assert.Equal("A1,B2", Sent("API.ReSendErrorQueue")["@EventTriggersHistory_Code"]);
            Db.SetAnswer("API.ReSendErrorQueue", new SqlServerStub.StubAnswer { RowsAffected = 2 });
            Assert.Equal("SUCCESS", await dal.ReSendErrorQueue(new[] { "A1", "B2" }));
        }

        [Fact]
        public async Task ResendingNoErrorsCallsNothingAndAFailedResendIsReported()
        {
            Answer("API.ReSendErrorQueue");
            // An empty code array returns an empty string without calling the procedure.
            Assert.Equal("", await dal.ReSendErrorQueue(new string[0]));
            Assert.Empty(Db.Calls);
            Db.SetAnswer("API.ReSendErrorQueue", null);
            // A null answer is reported as "ERROR_OCCURED".
            Assert.Equal("ERROR_OCCURED", await dal.ReSendErrorQueue(new[] { "A1" }));
        }

        [Fact]
        public async Task CampaignsAreCreatedListedNamedAnalysedAndResent()
        {
            Answer("Communication.CampaignMaster", Table("RESPONSE:nvarchar", new object[] { "CAMPAIGN_CREATED" }));
            Assert.Equal("CAMPAIGN_CREATED", await dal.CreateCampaign("admin1", new CampaignMaster { Ref_Domain_ID = D, CampaignName = "Spring", ThreadCount = 2, StartDate = At, EndDate = null, Priority = 1, IsActive = true }));
            var sent = Sent("Communication.CampaignMaster");
            // The null EndDate is sent as DBNull, and the creating user goes in as @UserCode.
            Assert.Equal(("Spring", At, DBNull.Value, "admin1"), (sent["@CampaignName"], sent["@StartDate"], sent["@EndDate"], sent["@UserCode"]));

            Guid code = Guid.NewGuid();
            Answer("Communication.GetCampaignMaster", Table("Campaign_ID:bigint, Campaign_Code:uniqueidentifier, CampaignName:nvarchar, Description:nvarchar, IsProcess:bit, Priority:bigint, EndDate:datetime, CreatedDateTime:datetime, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit, CreatedBy:nvarchar, ModifiedBy:nvarchar, Ref_Domain_ID:bigint",
                new object[] { 7L, code, "Spring", null, false, 1L, null, At, null, true, false, "admin1", null, D }));
            var campaign = Assert.Single(await dal.CampaignList(D, 7));
            Assert.Equal((7L, code, "Spring", (DateTime?)null, (DateTime?)At), (campaign.Campaign_ID, campaign.Campaign_Code, campaign.CampaignName, campaign.EndDate, campaign.CreatedDateTime));
            // The campaign id 7 is sent as the string "7", not as a number.
            Assert.Equal("7", Sent("Communication.GetCampaignMaster")["@CampaignID"]);

            Answer("Campaign.USP_GetCampaignName", Table("Campaign:nvarchar", new object[] { "Spring" }, new object[] { "Autumn" }));
            // Each row's Campaign column yields one name, in row order.
            Assert.Equal(new[] { "Spring", "Autumn" }, await dal.GetCampaignName(D));

            Answer("Campaign.USP_GetAudienceAnalyticalData", Table("Mode:nvarchar, Sent:int, Opened:int", new object[] { "Email", 10, 4 }));
            Assert.Equal(4, (await dal.GetAnalyticalData(D, "Sales", "Email")).Rows[0]["Opened"]);
            Assert.Equal(("Sales", "Email"), (Sent("Campaign.USP_GetAudienceAnalyticalData")["@Audience"], Sent("Campaign.USP_GetAudienceAnalyticalData")["@Modes"]));

            Answer("Campaign.USP_GetCampaignAudienceForMailEvents", Table("Email:nvarchar", new object[] { "a@x.test" }));
            Assert.Equal("a@x.test", (await dal.GetCampaignAudienceForMailEvents(D, "opened", "Spring")).Rows[0]["Email"]);
            Assert.Equal(("opened", "Spring"), (Sent("Campaign.USP_GetCampaignAudienceForMailEvents")["@Event"], Sent("Campaign.USP_GetCampaignAudienceForMailEvents")["@CampaignName"]));

            Answer("Campaign.USP_GetTemplateBody", Table("Body:nvarchar", new object[] { "<p>Spring</p>" }));
            Assert.Equal("<p>Spring</p>", await dal.GetTemplateBody(code, D));
            Assert.Equal(code, Sent("Campaign.USP_GetTemplateBody")["@TemplateCode"]);
            Answer("Campaign.USP_GetTemplateBody", Table("Body:nvarchar"));
            // An empty body table is reported as "ERROR_OCCURED" rather than an empty string.
            Assert.Equal("ERROR_OCCURED", await dal.GetTemplateBody(code, D));

            Answer("Campaign.USP_ResendCampaignToPendingAudience");
            // The resend follows the rows-affected pattern: none affected gives "FAILED", one
            // gives "SUCCESS", and a null answer gives "ERROR_OCCURED".
            Assert.Equal("FAILED", await dal.ResendCampaignToPendingAudience(code, "admin1"));
            Db.SetAnswer("Campaign.USP_ResendCampaignToPendingAudience", new SqlServerStub.StubAnswer { RowsAffected = 1 });
            Assert.Equal("SUCCESS", await dal.ResendCampaignToPendingAudience(code, "admin1"));
            Assert.Equal((code, "admin1"), (Sent("Campaign.USP_ResendCampaignToPendingAudience")["@CampaignCode"], Sent("Campaign.USP_ResendCampaignToPendingAudience")["@ActionBy"]));
            Db.SetAnswer("Campaign.USP_ResendCampaignToPendingAudience", null);
            Assert.Equal("ERROR_OCCURED", await dal.ResendCampaignToPendingAudience(code, "admin1"));
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, false)]
        public async Task CampaignDataIsFilteredOnlyByTheDatesGiven(bool from, bool to)
        {
            Answer("Campaign.USP_GetCampaignData", Table("Campaign:nvarchar, Sent:int", new object[] { "Spring", 3 }));
            // A missing date is left out of the call entirely, not sent as DBNull. The cases
            // covered are both dates, only the from date, and neither.
            DataTable data = await dal.GetCampaignData(D, from ? At : null, to ? At.AddDays(7) : null);
            Assert.Equal(3, data.Rows[0]["Sent"]);
            var sent = Sent("Campaign.USP_GetCampaignData");
            // ContainsKey tells the three cases apart: @FromDate and @ToDate are present only when
            // their date was given.
            Assert.Equal((D, from, to), (sent["@DomainID"], sent.ContainsKey("@FromDate"), sent.ContainsKey("@ToDate")));
            if (to)
                Assert.Equal(At.AddDays(7), sent["@ToDate"]);
        }

        [Fact]
        public async Task SendingThreadsAreGivenPerDomainMasterAndCampaign()
        {
            Answer("Communication.USP_GetDomainThreads", Table("DomainID:bigint, ThreadID:bigint, Identifier:nvarchar", new object[] { D, 3L, "EMAIL" }));
            // The server IP is passed as @ServerIP to pick that server's threads for the domain.
            var thread = Assert.Single(await dal.GetDomainThread(D, "10.0.0.5"));
            Assert.Equal((D, 3L, "EMAIL"), (thread.DomainID, thread.ThreadID, thread.Identifier));
            Assert.Equal("10.0.0.5", Sent("Communication.USP_GetDomainThreads")["@ServerIP"]);

            Answer("Campaign.GetMasterThread", Table("Response:nvarchar", new object[] { "12" }));
            // The lower-case getDomainThread reads the Response column and parses the text "12"
            // into the long 12.
            Assert.Equal(12L, await dal.getDomainThread(D));

            Answer("Communication.GetCampaignThreads", Table("Id:bigint, Count:bigint, Campaign_ID:bigint, Name:nvarchar, ThreadID:nvarchar, Ref_Domain_ID:bigint", new object[] { 1L, 40L, 7L, "Spring", "T3", D }));
            var count = Assert.Single(await dal.CampaignThreadCount(D));
            Assert.Equal((40L, 7L, "T3"), (count.Count, count.Campaign_ID, count.ThreadID));
        }

        [Fact]
        public async Task AnnouncementsAreListedMarkedReadAndTheirTriggersNamed()
        {
            // The same request serves the read and the read-status update, so both calls carry
            // announcement 5 of user 9.
            var request = new AnnouncementRequest { objAnnouncement = new Announcement { Ref_User_Announcements_Id = 5, Ref_User_Id = 9, Ref_Domain_ID = D, UserCode = "user-1" } };
            Answer("Announcements.ManageAnnouncements", Table("Ref_User_Announcements_Id:bigint, Ref_User_Id:bigint, Message:nvarchar, AnnouncementType:nvarchar, Attachment:nvarchar, IsRead:bit, ReadDateTime:datetime, Ref_Domain_ID:bigint, ButtonLabel:nvarchar",
                new object[] { 5L, 9L, "Maintenance tonight", "Banner", null, false, null, D, "OK" }));
            var announcement = Assert.Single(await dal.GetUserAnnouncements(request));
            Assert.Equal(("Maintenance tonight", false, (DateTime?)null, "OK"), (announcement.Message, announcement.IsRead, announcement.ReadDateTime, announcement.ButtonLabel));
            // The read call sends the "GET" operation and the user's code.
            Assert.Equal(("GET", "user-1"), (Sent("Announcements.ManageAnnouncements")["@dbOperation"], Sent("Announcements.ManageAnnouncements")["@UserCode"]));

            Answer("Announcements.ManageAnnouncements");
            // The update returns before its call, so its parameters are read through SentLater.
            dal.UpdateUserAnnouncementsReadStatus(request);
            var sent = await SentLater("Announcements.ManageAnnouncements");
            // The update keeps the announcement id but sends operation "A" with actionKey
            // "UPDATEREADSTATUS".
            Assert.Equal((5L, "A", "UPDATEREADSTATUS"), (sent["@Ref_User_Announcements_Id"], sent["@dbOperation"], sent["@actionKey"]));

            Answer("dbo.USP_GetAnnouncementTriggerNames", Table("Name:nvarchar", new object[] { "Login" }));
            Assert.Equal(new[] { "Login" }, await dal.GetAnnouncementTriggerNames(D));
        }

        [Fact]
        public async Task MailgunDomainsAreListedActiveFirstByPriority()
        {
            Answer("Mailgun.GetDomain", Table("CreatedAt:nvarchar, DomainName:nvarchar, SMTPLogin:nvarchar, SMTPPassword:nvarchar, SpamAction:nvarchar, State:nvarchar, WildCard:bit, LogPriority:int",
                new object[] { "2024-01-01", "mg2.example.test", "pm@mg2", "p2", "tag", "Active", false, 2 },
                new object[] { "2024-01-02", "mg0.example.test", "pm@mg0", "p0", "tag", "disabled", false, 0 },
                new object[] { "2024-01-03", "mg1.example.test", "pm@mg1", "p1", "block", "active", true, 1 }));
            // By default only domains whose State is "active" are kept, compared without case, so
            // "Active" and "active" stay and "disabled" goes. They are ordered by LogPriority
            // ascending: mg1 at 1, then mg2 at 2.
            Assert.Equal(new[] { "mg1.example.test", "mg2.example.test" }, (await dal.GetDomains()).Select(d => d.Name));
            var all = await dal.GetDomains(false);
            // With false the inactive domain is kept, and the order is still by priority 0, 1, 2.
            Assert.Equal(new[] { "mg0.example.test", "mg1.example.test", "mg2.example.test" }, all.Select(d => d.Name));
            // all[1] is mg1 after sorting, so its login and WildCard come from the third answered
            // row.
            Assert.Equal(("pm@mg1", true), (all[1].SMTPLogin, all[1].WildCard));
        }

        [Fact]
        public async Task MediaIsSavedAndListed()
        {
            Answer("dbo.USP_ManageMediaAsset", Table("Result:nvarchar", new object[] { "MEDIA_SAVED" }));
            // The flag "I" and the acting user's code are both sent with the file details.
            Assert.Equal("MEDIA_SAVED", await dal.CreateMediaUploader(new MediaUploader { FileName = "logo.png", FilePath = "/media/logo.png", Ref_Domain_Id = D, Flag = "I" }, "user-1"));
            Assert.Equal(("logo.png", "I", "user-1"), (Sent("dbo.USP_ManageMediaAsset")["@FileName"], Sent("dbo.USP_ManageMediaAsset")["@Flag"], Sent("dbo.USP_ManageMediaAsset")["@UserCode"]));

            Answer("dbo.USP_ManageMediaAsset", Table("FileName:nvarchar, FilePath:nvarchar, CREATED_BY:nvarchar, CREATED_DATETIME:datetime", new object[] { "logo.png", "/media/logo.png", "user-1", At }));
            var media = Assert.Single(await dal.GetMediaUploader(D, "user-1"));
            // The CREATED_BY column fills UserCode, and CREATED_DATETIME fills CreatedDatetime.
            Assert.Equal(("/media/logo.png", "user-1", At), (media.FilePath, media.UserCode, media.CreatedDatetime));
            // The listing call uses the same procedure but sends no @Flag.
            Assert.False(Sent("dbo.USP_ManageMediaAsset").ContainsKey("@Flag"));
        }

        [Fact]
        public async Task InvalidRecipientsAreAddedAndTheResultingRowsGiven()
        {
            Guid mode = Guid.NewGuid();
            Answer("API.AddModifyInvalidRecipients", Table("Ref_RC_ID:bigint, ModeCode:uniqueidentifier, RecipientContains:nvarchar, Status:nvarchar, IsActive:bit", new object[] { 4L, mode, "@spam.test", "ADDED", true }));
            var rows = await dal.AddModifyInvalidRecipients("admin1", new ClsInvalidRecipients { DomainID = D, ModeCode = mode, RecipientContains = "@spam.test", Action = "ADD" });
            // Ref_RC_ID maps to RecipientID, and the returned Status and IsActive come from the
            // answered row, not from the request.
            Assert.Equal((4L, mode, "ADDED", true), (rows[0].RecipientID, rows[0].ModeCode, rows[0].Status, rows[0].IsActive));
            Assert.Equal((mode, "ADD", "admin1"), (Sent("API.AddModifyInvalidRecipients")["@ModeCode"], Sent("API.AddModifyInvalidRecipients")["@Action"], Sent("API.AddModifyInvalidRecipients")["@UserCode"]));
        }

        [Fact]
        public async Task TheRouteAnswersModesAndAnExportFromTheStandIn()
        {
            Guid code = Guid.NewGuid();
            Answer("Communication.GetAllRecords_Modes_V2", Table("Mode_Code:uniqueidentifier, Name:nvarchar, Description:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, ContentType:nvarchar, IsActive:bit, IsDeleted:bit, IsSubjectSupported:bit, IsCcAndBccSupported:bit, IsAttachmentSupported:bit, IsSignatureSupported:bit",
                new object[] { code, "SMS", null, "u1", At, null, At, "text", true, false, false, false, false, false }));
            // This goes through the HTTP route with a JSON body. The domain id 61 matches D, which
            // the assertion below checks as the sent parameter.
            var response = await Route().PostAsync("/api/Admin/Communication/CommunicationDataAccessLayer/GetModes", new StringContent("{\"Ref_Domain_ID\":61}", Encoding.UTF8, "application/json"));
            var modes = JArray.Parse(await response.Content.ReadAsStringAsync());
            // The mode list comes back with camel-case names (modeCode, name) rather than the
            // procedure's column names.
            Assert.Equal((code.ToString(), "SMS"), ((string)modes[0]["modeCode"], (string)modes[0]["name"]));
            Assert.Equal(D, Sent("Communication.GetAllRecords_Modes_V2")["@Ref_Domain_ID"]);

            Answer("Communication.USP_ExportTemplates", Table("Identifier:nvarchar, Subject:nvarchar", new object[] { "WELCOME", "Hello" }));
            response = await Route().PostAsync("/api/Admin/Communication/CommunicationDataAccessLayer/ExportTemplates", new StringContent("{\"domainID\":61}", Encoding.UTF8, "application/json"));
            // The export keeps the procedure's own column name "Subject" as its JSON key.
            Assert.Equal("Hello", (string)JArray.Parse(await response.Content.ReadAsStringAsync())[0]["Subject"]);
        }
    }
}
