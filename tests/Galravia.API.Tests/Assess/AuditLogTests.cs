/*
 * Calls the audit log data access class directly with its procedure answered. It checks that the
 * user code and each field of the log object reach the procedure, with DomainId 3 sent as the long
 * 3L.
 */
using Galravia.API.DataAccessLayer.Admin.AuditLog;
using Galravia.API.Entity.Admin.AuditLog;
using static Galravia.API.Tests.Assess.AssessData;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Assess
{
    public class AuditLogTests
    {
        [Fact]
        public async Task AUserActionIsWrittenToTheAuditLog()
        {
            Answer("API.SetUserAuditLog", One("Response"));
            Assert.Equal("", await Create<AuditLogDataAccessLayer>().SetUserAuditLog("u1", new ClsAuditLog { DomainId = 3, ObjectId = "40", Action = "EXPORT" }));
            var sent = Sent("API.SetUserAuditLog");
            Assert.Equal((3L, "40", "EXPORT", "u1"), (sent["@DomainID"], sent["@ObjectID"], sent["@Action"], sent["@UserCode"]));
        }
    }
}
