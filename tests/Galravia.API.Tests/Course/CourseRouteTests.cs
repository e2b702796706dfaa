/*
 * Drives data access code through HTTP routes. Each step scripts a procedure answer, posts a JSON
 * body to a route, then checks a field of the parsed JSON reply and a parameter the procedure
 * received. Categories, topics, proficiencies, attribute mappings, user competencies, SKUs,
 * company saves, workflows, WOM packages, gateway sequences and reward coins are covered. Together
 * the steps show how request JSON binds to method arguments and how results are named in each
 * reply.
 */
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class CourseRouteTests
    {
        [Fact]
        public async Task CoursesMastersCompetenciesAndAttributesAnswerThroughTheRoute()
        {
            Answer("API.GetCourseCategory", Table("CategoryID:bigint, CategoryName:nvarchar, Response:nvarchar", new object[] { 4L, "Safety", "EXISTS" }));
            // This reply uses the lower-case "response", but the proficiency reply uses
            // "Response", so property names must be read per route as they stand.
            Assert.Equal("EXISTS", (string)(await Post("Admin/Elearn/CourseDataAccessLayer/GetCourseCategory", "{\"UserCode\":\"u1\",\"objCategory\":{\"domainID\":3,\"name\":\"Safety\"}}"))[0]["response"]);
            Assert.Equal("Safety", Sent("API.GetCourseCategory")["@CategoryName"]);

            Answer("API.GetTopicNameList", Table("Ref_Topic_ID:bigint, Topic_Name:nvarchar", new object[] { 9L, "Safety" }));
            Assert.Equal(9L, (long)(await Post("Admin/Master/MasterDataAccessLayer/GetTopicNameList", "{\"UserCode\":\"u1\",\"DomainID\":3}"))[0]["topicID"]);
            // A JSON integer domain id reaches the procedure as a long.
            Assert.Equal(3L, Sent("API.GetTopicNameList")["@DomainID"]);

            Answer("API.ManageProficiency", Table("Name:nvarchar, Response:nvarchar", new object[] { "Expert", "ACTIVATED" }));
            Assert.Equal("ACTIVATED", (string)(await Post("Admin/Competency/CompetencyDataAccessLayer/ManageProficiency", "{\"UserCode\":\"u1\",\"ObjProficiency\":{\"DomainID\":3,\"CPCodes\":\"P1\",\"Action\":\"ACTIVE\"}}"))[0]["Response"]);
            Assert.Equal("P1", Sent("API.ManageProficiency")["@CPCodes"]);

            Answer("API.GetAttributeObjectMapping", Table("AttributeCode:nvarchar, AttributeDataCode:uniqueidentifier, AttributeName:nvarchar, AttributeDataName:nvarchar, ObjectCodeOrID:nvarchar, ObjectName:nvarchar, ObjectType:nvarchar, ACTIVE_FLAG:bit, IsConsider:bit",
                new object[] { "A1", Code, "Zone", "North", "57", "Fire", "ELEARN", true, true }));
            Assert.Equal("North", (string)(await Post("Admin/Attribute/AttributeDataAccessLayer/GetAttributeObjectMapping", "{\"DomainID\":3,\"ObjectType\":\"ELEARN\",\"ObjectCodeOrId\":\"57\"}"))[0]["AttributeDataName"]);
            Assert.Equal("57", Sent("API.GetAttributeObjectMapping")["@ObjectCodeOrID"]);

            // Two result sets: an empty Comment table, then competency types. The reply's
            // Competency_Types array takes its Type from the second set's Competency_Type column.
            Db.SetAnswer("API.GetUserCompetencyProficiencyList", new StubAnswer().Add(Table("Comment:nvarchar")).Add(Table("Competency_Type_Code:uniqueidentifier, Competency_Type:nvarchar, color:nvarchar", new object[] { Code, "Technical", "#f00" })));
            Db.ClearCalls();
            var user = await Post("Competency/CompetencyDataAccessLayer/GetUserCompetencyProficiencyList", "{\"DomainID\":3,\"UserCode\":\"u1\",\"UCMMCode\":\"" + Code + "\"}");
            Assert.Equal("Technical", (string)user["Competency_Types"][0]["Type"]);
            // The UCMMCode string in the body arrives at the procedure as a Guid.
            Assert.Equal(Code, Sent("API.GetUserCompetencyProficiencyList")["@UCMMCode"]);
        }

        [Fact]
        public async Task CostsCompaniesWorkflowsWomGatewaysAndRewardsAnswerThroughTheRoute()
        {
            Answer("Cost.SKUList", One("SKUCode:uniqueidentifier, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, ProductCode:uniqueidentifier, ProductName:nvarchar, PriceTypeCode:uniqueidentifier, PriceTypeName:nvarchar, Cost:float, Is_Active:bit, PriceTypeIdentifier:nvarchar", ("Cost", 99.5d)));
            Assert.Equal(99.5d, (double)(await Post("Admin/Cost/CostDataAccessLayer/SKUList", "{\"Ref_Domain_ID\":3,\"Is_Test\":false}"))["sKUs"][0]["Cost"]);
            // No SKUCode in the body means @SKUCode is sent as DBNull.Value.
            Assert.Equal(DBNull.Value, Sent("Cost.SKUList")["@SKUCode"]);

            // The company save reads an encryption key from this procedure, and fields flagged
            // isEncrypted are encrypted with it before the field-mapping procedure is called.
            Answer("dbo.USP_GetEncryptionKey", Table("ENCRYPTION_KEY:nvarchar", new object[] { "route-key" }));
            Answer("API.AddModifyCompanyFieldMapping");
            Answer("API.AddModifyCompany", Scalar(Code.ToString()));
            // AddModifyCompany answering with a Guid scalar gives the COMPANYADDED reply.
            Assert.Equal("COMPANYADDED", (string)await Post("Admin/Company/CompanyDataAccessLayer/AddModifyCompany", "{\"UserCode\":\"u1\",\"ObjCompany\":{\"ref_Domain_ID\":3,\"companyName\":\"Acme\",\"companyFieldMapping\":[{\"companyFieldCode\":\"" + Code + "\",\"isEncrypted\":true,\"companyFieldStartValue\":\"GST-1\",\"companyFieldEndValue\":\"\"}]}}"));
            // Decrypting the sent start value with the same key gives back "GST-1", so the stored
            // value was encrypted rather than sent as plain text.
            Assert.Equal("GST-1", Galravia.API.Security.ClsEncryption.DecryptString((string)Sent("API.AddModifyCompanyFieldMapping")["@CompanyFieldStartValue"], "route-key"));

            Answer("DBO.WorkflowTypeList", One("WorkflowTypeCode:uniqueidentifier, WorkflowTypeIdentifer:nvarchar, WorkflowTypeName:nvarchar", ("WorkflowTypeName", "Approval")));
            // The workflow route expects its request wrapped in objRequestInfo.
            Assert.Equal("Approval", (string)(await Post("Admin/Workflow/WorkflowDataAccessLayer/WorkflowTypeList", "{\"objRequestInfo\":{\"Ref_Domain_ID\":3}}"))[0]["WorkflowTypeName"]);

            Answer("dbo.ManageWOMPackage", One("Package_Code:uniqueidentifier, CustomerName:nvarchar, ConfigSettingName:nvarchar, Customer_Code:uniqueidentifier, Course_Path:nvarchar, CourseName:nvarchar, Course_Code:bigint, Is_Active:bit", ("Course_Code", 57L)));
            Assert.Equal(57L, (long)(await Post("Admin/WOM/WOMDataAccessLayer/GetPackage", "{\"Ref_Domain_ID\":3}"))["lstPackage"][0]["Course_Code"]);

            Answer("dbo.USP_GetAvailableGatewaySequence", Table("SequenceNumber:int", new object[] { 5 }));
            // The sequence number comes back as a bare JSON number rather than an object.
            Assert.Equal(5, (int)await Post("Admin/Gateway/GatewayDataAccessLayer/GetAvailableSequenceNumber", "{\"Flag\":\"GATEWAY\",\"Ref_Domain_ID\":3}"));

            Answer("API.RedeemUserCoins", Scalar("REDEEMED"));
            Assert.Equal("REDEEMED", (string)await Post("Admin/Reward/RewardDataAccessLayer/RedeemUserCoins", "{\"UserCode\":\"u1\",\"ObjCoin\":{\"Ref_Domain_ID\":3,\"Ref_User_ID\":9,\"CoinRedeem\":50}}"));
            // The coin amount is sent to the procedure as an int.
            Assert.Equal(50, Sent("API.RedeemUserCoins")["@CoinRedeem"]);
        }
    }
}
