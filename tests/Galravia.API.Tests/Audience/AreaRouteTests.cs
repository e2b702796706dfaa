using System.Text;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Audience
{
    /// <summary>A job of each class of this area, called through the back end's route.</summary>
    public class AreaRouteTests
    {
        private static async Task<JToken> Post(string path, string json)
        {
            var response = await Route().PostAsync("/api/" + path, new StringContent(json, Encoding.UTF8, "application/json"));
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task EachClassAnswersThroughTheRoute()
        {
            Answer("API.GetAudienceRulesConditionData", Table("Rule_Condition_Code:uniqueidentifier, Rule_Condition_Name:nvarchar, Condition_Description:nvarchar", new object[] { Guid.Empty, "Joined", "Joined lately" }));
            Assert.Equal("Joined", (string)(await Post("Admin/AudienceManagement/AudienceDataAccessLayer/GetConditionList", "{\"Ref_Domain_ID\":3}"))[0]["Rule_Condition_Name"]);
            Assert.Equal(3L, Sent("API.GetAudienceRulesConditionData")["@Ref_Domain_ID"]);

            Answer("API.ManagePendingAssignmentQueue", Table("Result:nvarchar", new object[] { "CANCELLED" }));
            Assert.Equal("CANCELLED", (string)await Post("Admin/AssignmentManagement/AssignmentDataAccessLayer/ManagePendingAssignmentQueue",
                "{\"UserCode\":\"admin\",\"DomainID\":3,\"AssignmentCode\":\"11111111-1111-1111-1111-111111111111\",\"Action\":\"CANCEL\"}"));
            Assert.Equal("CANCEL", Sent("API.ManagePendingAssignmentQueue")["@Action"]);
        }
    }
}
