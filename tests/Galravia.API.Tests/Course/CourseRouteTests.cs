using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class CourseRouteTests
    {
        private static async Task<JToken> Post(string path, string body)
        {
            var response = await Route().PostAsync("/api/" + path, Json(body));
            string text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, text);
            return JToken.Parse(text);
        }

        [Fact]
        public async Task CoursesMastersCompetenciesAndAttributesAnswerThroughTheRoute()
        {
            Answer("API.GetCourseCategory", Table("CategoryID:bigint, CategoryName:nvarchar, Response:nvarchar", new object[] { 4L, "Safety", "EXISTS" }));
            Assert.Equal("EXISTS", (string)(await Post("Admin/Elearn/CourseDataAccessLayer/GetCourseCategory", "{\"UserCode\":\"u1\",\"objCategory\":{\"domainID\":3,\"name\":\"Safety\"}}"))[0]["response"]);
            Assert.Equal("Safety", Sent("API.GetCourseCategory")["@CategoryName"]);

            Answer("API.GetTopicNameList", Table("Ref_Topic_ID:bigint, Topic_Name:nvarchar", new object[] { 9L, "Safety" }));
            Assert.Equal(9L, (long)(await Post("Admin/Master/MasterDataAccessLayer/GetTopicNameList", "{\"UserCode\":\"u1\",\"DomainID\":3}"))[0]["topicID"]);
            Assert.Equal(3L, Sent("API.GetTopicNameList")["@DomainID"]);

            Answer("API.ManageProficiency", Table("Name:nvarchar, Response:nvarchar", new object[] { "Expert", "ACTIVATED" }));
            Assert.Equal("ACTIVATED", (string)(await Post("Admin/Competency/CompetencyDataAccessLayer/ManageProficiency", "{\"UserCode\":\"u1\",\"ObjProficiency\":{\"DomainID\":3,\"CPCodes\":\"P1\",\"Action\":\"ACTIVE\"}}"))[0]["Response"]);
            Assert.Equal("P1", Sent("API.ManageProficiency")["@CPCodes"]);

            Answer("API.GetAttributeObjectMapping", Table("AttributeCode:nvarchar, AttributeDataCode:uniqueidentifier, AttributeName:nvarchar, AttributeDataName:nvarchar, ObjectCodeOrID:nvarchar, ObjectName:nvarchar, ObjectType:nvarchar, ACTIVE_FLAG:bit, IsConsider:bit",
                new object[] { "A1", Code, "Zone", "North", "57", "Fire", "ELEARN", true, true }));
            Assert.Equal("North", (string)(await Post("Admin/Attribute/AttributeDataAccessLayer/GetAttributeObjectMapping", "{\"DomainID\":3,\"ObjectType\":\"ELEARN\",\"ObjectCodeOrId\":\"57\"}"))[0]["AttributeDataName"]);
            Assert.Equal("57", Sent("API.GetAttributeObjectMapping")["@ObjectCodeOrID"]);

            Db.SetAnswer("API.GetUserCompetencyProficiencyList", new StubAnswer().Add(Table("Comment:nvarchar")).Add(Table("Competency_Type_Code:uniqueidentifier, Competency_Type:nvarchar, color:nvarchar", new object[] { Code, "Technical", "#f00" })));
            Db.ClearCalls();
            var user = await Post("Competency/CompetencyDataAccessLayer/GetUserCompetencyProficiencyList", "{\"DomainID\":3,\"UserCode\":\"u1\",\"UCMMCode\":\"" + Code + "\"}");
            Assert.Equal("Technical", (string)user["Competency_Types"][0]["Type"]);
            Assert.Equal(Code, Sent("API.GetUserCompetencyProficiencyList")["@UCMMCode"]);
        }
    }
}
