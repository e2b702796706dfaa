/*
 * Posts a JSON body through the HTTP route to one method of each of several data access classes,
 * with that method's procedure answered by queued result sets. Each case gives the route path, the
 * request body, the procedure and its answer, a JSON path into the reply and the text expected
 * there. The path "$" selects the whole reply for methods that return a bare string.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// A job of each class of this area through the back end's route, answered by the SQL Server stand-in.
    /// </summary>
    public class TrainingRouteTests
    {
        /// <summary>
        /// Property names are written with the casing each case uses. Every body carries the domain
        /// 3, which the theory later looks for among the procedure's parameters. The asset case
        /// also shows the AssetName column surfacing as AssetType.
        /// </summary>
        public static TheoryData<string, string, string, StubResultSet[], string, string> Calls => new()
        {
            { "Admin/Training/TrainingDataAccessLayer/ActiveDeactiveVenue", "{\"UserCode\":\"u1\",\"objVenue\":{\"domainID\":3,\"venueDetailIDs\":\"8\",\"Action\":\"D\"}}",
                "API.ActiveDeactiveVenue", new[] { Table("Response:nvarchar", new object[] { "DEACTIVATED" }) }, "[0].response", "DEACTIVATED" },
            { "Training/TrainingDataAccessLayer/GetParticipantsList", "{\"DomainID\":3,\"UserCode\":\"u1\",\"TrainingBatch_ID\":5}",
                "API.TMS_GetParticipantsList", new[] { One("Ref_User_ID:bigint, UserName, UserStatus, ManagerStatus, UserConfirmed, BatchStatus, AvailableSeats, WaitingSeats", ("UserName", "Bob")) }, "[0].userName", "Bob" },
            { "Admin/Scheduler/SchedulerDataAccessLayer/GetSchedulers", "{\"domainID\":3}",
                "Scheduler.USP_ManageScheduler", new[] { One("SchedulerCode:uniqueidentifier, Identifier, Name, Description, IsActive:bit", ("Name", "Reminder")) }, "[0].name", "Reminder" },
            { "Admin/EventManagement/EventDataAccessLayer/GetEventList", "{\"UserCode\":\"u1\",\"DomainID\":3}",
                "API.GetEventList", new[] { One("Ref_Event_ID:bigint, TrainingName, LocationName, EventType, EventName, StartDateTime, EndDateTime, IsActive:bit", ("EventName", "Kick-off")) }, "[0].EventName", "Kick-off" },
            { "Admin/Asset/AssetDataAccessLayer/GetIntegrationPlatformFilters", "{\"IntegrationName\":\"Udemy\",\"DomainID\":3}",
                "API.USP_GetIntegrationPlatformFilters", new[] { Many("AssetName", new object[] { "Course" }), Many("AssetName, ParameterName, OptionValue") }, "[0].AssetType", "Course" },
            { "Dashboard/DashboardDataAccessLayer/GetUserBadgesList", "{\"Ref_User_ID\":11,\"Ref_Domain_ID\":3}",
                "dbo.USP_GetUserBadges", new[] { One("Badge_Name, Image_Path, TotalBadge:int, Badge_Type", ("Badge_Name", "Star")) }, "[0].Name", "Star" },
            { "Forum/ForumDataAccessLayer/GetForumLists", "{\"UserCode\":\"u1\",\"ObjClsForumFilter\":{\"DomainID\":3}}",
                "API.GetForumLists", new[] { One("Ref_Forum_ID:bigint, ForumIdentifier, ForumName, ForumDescription, Is_Active:bit", ("ForumName", "Safety")) }, "[0].ForumName", "Safety" },
            { "Admin/Forum/ForumDataAccessLayer/ManageUserInterest", "{\"objInterest\":{\"Interest\":\"Safety\",\"Ref_Domain_Id\":3,\"Flag\":\"I\"}}",
                "dbo.USP_ManageUserInterest", new[] { Table("Result:nvarchar", new object[] { "INTERESTADDED" }) }, "$", "INTERESTADDED" },
            { "Feedback/FeedbackDataAccessLayer/CheckUserFeedbackStatus", "{\"DomainID\":3,\"UserCode\":\"u1\",\"ModuleType\":\"Course\",\"ModuleID\":8}",
                "API.CheckUserFeedbackStatus", new[] { Table("Status:nvarchar", new object[] { "PENDING" }) }, "$", "PENDING" },
            { "Admin/Feedback/FeedbackDataAccessLayer/GetSetFeedbackType", "{\"UserCode\":\"admin\",\"objFeedback\":{\"domainID\":3,\"name\":\"Trainer\"}}",
                "API.GetFeedbackFormType", new[] { One("Ref_FT_ID:bigint, Feedback_TypeName, Feedback_TypeDescription, IsActive:bit, Response", ("Response", "FEEDBACKTYPEADDED")) }, "[0].response", "FEEDBACKTYPEADDED" },
        };

        [Theory]
        [MemberData(nameof(Calls))]
        public async Task AJobOfTheClassAnswersThroughTheRoute(string path, string body, string procedure, StubResultSet[] answer, string field, string expected)
        {
            Answer(procedure, answer);
            // Every path is posted under "/api/" as a UTF-8 JSON string body.
            var response = await Route().PostAsync("/api/" + path, new StringContent(body, Encoding.UTF8, "application/json"));
            // The reply is parsed and the token at the given path is read as a string.
            Assert.Equal(expected, (string)JToken.Parse(await response.Content.ReadAsStringAsync()).SelectToken(field));
            // Only the values are searched, so the domain must arrive as the long 3L under
            // whatever parameter name each procedure uses.
            Assert.Contains(3L, Sent(procedure).Values);
        }
    }
}
