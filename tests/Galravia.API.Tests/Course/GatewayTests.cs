/*
 * Tests the gateway data access layer: reading gateway details, finding the next free sequence
 * number, and switching a gateway on or off. Each step runs against a scripted procedure answer
 * and checks the parameters sent.
 */
using Galravia.API.DataAccessLayer.Admin.Gateway;
using Galravia.API.Entity.Admin.Gateway;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class GatewayTests
    {
        private readonly GatewayDataAccessLayer dal = Create<GatewayDataAccessLayer>();

        [Fact]
        public async Task GatewaysAreDetailedSequencedAndSwitchedOnTheInstanceStoreConnection()
        {
            Answer("dbo.USP_GetGatewayDetails", One("GatewayCode:uniqueidentifier, GatewayIdentifier:nvarchar, GatewaySequence:int, GatewayName:nvarchar, Description:nvarchar, IsDefault:bit, IsActive:bit", ("GatewayName", "Stripe"), ("GatewaySequence", 4)));
            var gateway = (await dal.getGateWayDetails(3, "G1", null)).objGatewayInfo.Single();
            // The Description column is read into GatewayDescription.
            Assert.Equal(("Stripe", 4, "Description"), (gateway.GatewayName, gateway.GatewaySequence, gateway.GatewayDescription));
            // A null isActive argument is sent as DBNull.Value.
            Assert.Equal(("G1", (object)DBNull.Value), ((string)Sent("dbo.USP_GetGatewayDetails")["@GatewayCode"], Sent("dbo.USP_GetGatewayDetails")["@IsActive"]));
            Answer("dbo.USP_GetGatewayDetails", Table("GatewayCode:uniqueidentifier"));
            // With no rows the wrapper is still returned, but its objGatewayInfo is null.
            Assert.Null((await dal.getGateWayDetails(3, "G1", true)).objGatewayInfo);

            Answer("dbo.USP_GetAvailableGatewaySequence", Table("SequenceNumber:int", new object[] { 5 }));
            Assert.Equal(5, await dal.GetAvailableSequenceNumber("GATEWAY", 3, Code));
            Assert.Equal(("GATEWAY", Code), ((string)Sent("dbo.USP_GetAvailableGatewaySequence")["@Flag"], (Guid)Sent("dbo.USP_GetAvailableGatewaySequence")["@FilterCode"]));
            Answer("dbo.USP_GetAvailableGatewaySequence", Table("SequenceNumber:int"));
            // No rows gives a sequence number of 0, and the null filter code is accepted.
            Assert.Equal(0, await dal.GetAvailableSequenceNumber("GATEWAY", 3, null));

            Answer("dbo.USP_ActivateDeactivateGateway", Table("GatewayName:nvarchar, Response:nvarchar", new object[] { "Stripe", "ACTIVATED" }));
            var switched = Assert.Single(await dal.ActivateDeactivateGateway("u1", new ClsGatewayData { ref_Domain_ID = 3, GatewayCode = "G1", action = "A" }));
            // The GatewayName column lands in the GatewayCode property, and the action code passes
            // through unchanged.
            Assert.Equal(("Stripe", "ACTIVATED"), (switched.GatewayCode, switched.response));
            Assert.Equal("A", Sent("dbo.USP_ActivateDeactivateGateway")["@Action"]);
        }
    }
}
