/*
 * Route-level checks for four data access classes. Each step answers one stored procedure on the
 * stub database and posts a JSON body to that class's route. It then reads the reply and the
 * parameters the procedure received. Together the steps show that request bodies bind to the right
 * fields, that result columns come back under the reply's own property names, and that values are
 * converted on the way to the database.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Assess.AssessData;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Assess
{
    public class AssessRouteTests
    {
        [Fact]
        public async Task EachClassAnswersAJobThroughTheRoute()
        {
            Answer("API.AddModifyAssessment", Scalar(501L));
            // The body has assessID 0, so the save counts as an add: the reply says
            // ASSESSMENTADDED and carries the scalar 501 as AssessmentID. The description arrives
            // encoded in the body and reaches @Description as the plain text the assertion
            // expects.
            var saved = await Post("Admin/Assessment/AssessmentDataAccessLayer/AddModifyAssessment",
                "{\"UserCode\":\"u1\",\"objAssessment\":{\"domainID\":3,\"assessID\":0,\"isShowRank\":true,\"questionSelectionStrategy\":\"static\",\"description\":\"QWJvdXQ=\"}}");
            Assert.Equal(("ASSESSMENTADDED", 501L), ((string)saved["Response"], (long)saved["AssessmentID"]));
            Assert.Equal((true, "About"), (Sent("API.AddModifyAssessment")["@IsShowRank"], Sent("API.AddModifyAssessment")["@Description"]));

            // Only Ref_UserAssAttLog_ID is given, as 55. The other columns hold their plain
            // values. The reply exposes that column as attemptId, and the body's AssignmentID of
            // 900 reaches the procedure as a long.
            Answer("API.GetAssessmentAttemptHistory", One("Ref_UserAssAttLog_ID:bigint, AssesmentAttempt:int, Assesment_Mark, Assesment_Status, CREATED_DATETIME, ReviewStatus, TotalDuration", "Ref_UserAssAttLog_ID", 55L));
            var history = await Post("Assessment/AssessmentDataAccessLayer/GetAssessmentAttemptHistory", "{\"Ref_Domain_ID\":3,\"Ref_UserCode\":\"u1\",\"AssestmentID\":40,\"AssignmentID\":900}");
            Assert.Equal(55L, (long)history[0]["attemptId"]);
            Assert.Equal(900L, Sent("API.GetAssessmentAttemptHistory")["@AssignmentID"]);

            Answer("API.GetLearningPathNameList", One("Ref_LP_ID:bigint, LearningPath_Name, DepthExceed:bit, IsActive:bit, IsExpired:bit", "Ref_LP_ID", 88L, "LearningPath_Name", "Onboarding"));
            var paths = await Post("Admin/LearningPath/LearningPathDataAccessLayer/GetLearningPathNameList", "{\"UserCode\":\"u1\",\"DomainID\":3}");
            Assert.Equal("Onboarding", (string)paths[0]["Name"]);
            Assert.Equal(3L, Sent("API.GetLearningPathNameList")["@DomainID"]);

            Answer("API.SetUserAuditLog", One("Response"));
            // The answer's one text column holds its own name. The route still replies with an
            // empty string, so this reply does not echo the row.
            Assert.Equal("", (string)await Post("Admin/AuditLog/AuditLogDataAccessLayer/SetUserAuditLog", "{\"UserCode\":\"u1\",\"ObjLog\":{\"DomainId\":3,\"ObjectId\":\"40\",\"Action\":\"VIEW\"}}"));
            Assert.Equal("VIEW", Sent("API.SetUserAuditLog")["@Action"]);
        }
    }
}
