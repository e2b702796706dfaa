/*
 * Route-level checks for one job of each class in the audience, assignment, catalogue, decision
 * tree, e-learning, library, open API and integration areas. Check answers a procedure, posts JSON
 * to the route under /api/, and requires an OK status, a fragment in the reply text and one
 * parameter value. Because the reply is matched as text, each expected fragment includes whatever
 * quoting and property naming the route produces.
 */
using System.Net;
using System.Text;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Audience
{
    /// <summary>A job of each class of this area, called through the back end's route.</summary>
    public class AreaRouteTests
    {
        /// <summary>Posts the body to the route with the procedure answered; checks the answer holds the value and the procedure got the parameter.</summary>
        private static async Task Check(string procedure, StubResultSet answer, string path, string json, string expected, string parameter, object sent)
        {
            // Answering first means the call the route makes is the only one Sent can see.
            Answer(procedure, answer);
            var response = await Route().PostAsync("/api/" + path, new StringContent(json, Encoding.UTF8, "application/json"));
            string text = await response.Content.ReadAsStringAsync();
            // The failure message carries the path and the reply body, so a failing route shows
            // its error text.
            Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + text);
            Assert.Contains(expected, text);
            // Equal compares boxed values, so the expected value must have the same type the class
            // sends, such as 3L for a long or 7 for an int.
            Assert.Equal(sent, Sent(procedure)[parameter]);
        }

        /// <summary>
        /// One row holding one nvarchar column with the given value.
        /// </summary>
        private static StubResultSet Text(string column, string value) => Table(column + ":nvarchar", new object[] { value });

        [Fact]
        public async Task EachClassAnswersThroughTheRoute()
        {
            await Check("API.GetAudienceRulesConditionData", Table("Rule_Condition_Code:uniqueidentifier, Rule_Condition_Name:nvarchar, Condition_Description:nvarchar", new object[] { Guid.Empty, "Joined", "Joined lately" }),
                "Admin/AudienceManagement/AudienceDataAccessLayer/GetConditionList", "{\"Ref_Domain_ID\":3}", "\"Rule_Condition_Name\":\"Joined\"", "@Ref_Domain_ID", 3L);
            await Check("API.ManagePendingAssignmentQueue", Text("Result", "CANCELLED"), "Admin/AssignmentManagement/AssignmentDataAccessLayer/ManagePendingAssignmentQueue",
                "{\"UserCode\":\"admin\",\"DomainID\":3,\"AssignmentCode\":\"11111111-1111-1111-1111-111111111111\",\"Action\":\"CANCEL\"}", "\"CANCELLED\"", "@Action", "CANCEL");
            // ref_user_ID from the body reaches @UserID as the long 5L.
            await Check("dbo.Get_ASS_Assignment_Count", Table("Total:int", new object[] { 4 }), "Assignment/AssignmentDataAccessLayer/Get_Assignments_Count",
                "{\"ref_user_ID\":5,\"ref_domain_ID\":3,\"Assignmentstatus\":\"Pending\"}", "\"Total\":4", "@UserID", 5L);
            await Check("API.ModuleEnrolment", Text("Result", "ENROLLED"), "Catalogue/CatalogueDataAccessLayer/Enroll",
                "{\"UserCode\":\"u5\",\"ObjEnroll\":{\"DomainID\":3,\"Module_ID\":11,\"ModuleType\":\"COURSE\"}}", "\"ENROLLED\"", "@Module_ID", 11L);
            await Check("API.SetUserDecisionTreeTimeSpent", Text("Result", "UPDATED"), "DecisionTree/DecisionTreeDataAccessLayer/SetUserDecisionTreeTimeSpent",
                "{\"ObjDecisionTree\":{\"domainId\":3,\"timelineId\":900,\"timeSpent\":120}}", "\"UPDATED\"", "@TimeSpent", 120L);
            await Check("dbo.ManageDecisionTree", Text("Result", "0"), "Admin/DecisionTree/DTDataAccessLayer/ValidateIdentifier",
                "{\"identifier\":\"rt\",\"Ref_Domain_ID\":3,\"UserCode\":\"u1\"}", "\"0\"", "@Identifier", "rt");
            // Course_Name comes back as courseName, so the route renames the columns rather than
            // echoing them.
            await Check("API.GetUserCompletedCourses", Table("Course_Name:nvarchar, RawScore:nvarchar, Course_Status:nvarchar, AssignmentDate:nvarchar, CompletedOn:nvarchar, LastAccessedOn:nvarchar", new object[] { "Fire", "80", "Completed", null, "2026-01-05", null }),
                "Elearn/UserActivityDataAccessLayer/GetUserCompletedCourses", "{\"domainId\":3,\"userEmail\":\"a@x.org\"}", "\"courseName\":\"Fire\"", "@UserEmail", "a@x.org");
            // The int DownloadCount 13 comes back quoted as text, while the page location is sent
            // as an int.
            await Check("API.SetUserDocumentDownload", Table("DownloadCount:int", new object[] { 13 }), "Library/LibraryDataAccessLayer/SetUserDocumentDownload",
                "{\"UserCode\":\"u5\",\"DomainID\":3,\"DocumentID\":41,\"PageLocation\":7}", "\"13\"", "@PageLocation", 7);
            await Check("API.ActiveDeActiveDocuments", Text("Result", "ACTIVATED"), "Admin/LibraryManagement/LibraryDataAccessLayer/ActiveDeActiveDocuments",
                "{\"UserCode\":\"admin\",\"ObjDocument\":{\"Ref_Document_IDs\":\"41\",\"Ref_Domain_ID\":3,\"DocFlag\":1}}", "\"message\":\"ACTIVATED\"", "@Ref_Document_IDs", "41");
            // Only "3" is matched, which any reply containing that digit satisfies.
            await Check("API.GetDomainID", Table("Ref_Domain_ID:bigint", new object[] { 3L }), "OpenAPI/OpenAPIDataAccessLayer/GetDomainID",
                "{\"DomainUrl\":\"academy.example.org\"}", "3", "@DomainUrl", "academy.example.org");
            await Check("API.GetLearningProviderContentList", Text("Title", "Excel basics"), "Integration/ContentProviderDataAccessLayer/GetLearningProviderContentList",
                "{\"UserCode\":\"admin\",\"ObjProviderFilter\":{\"DomainID\":3,\"Provider\":\"acme\"}}", "Excel basics", "@Provider", "acme");

            // The marketplace class offers no job; it is reachable and disposes cleanly.
            var marketplace = await Route().PostAsync("/api/Integration/MarketplaceDataAccessLayer/Dispose", new StringContent("{}", Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, marketplace.StatusCode);
        }
    }
}
