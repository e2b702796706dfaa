/*
 * Describes one gateway with a Guid code, text identifier, order, name, description, and default
 * and active flags.
 */
using System;

namespace Galravia.API.Entity.Admin.Gateway
{
    public class GatewayInfo
    {
        /// <summary>
        /// A Guid here, whereas ClsGatewayData holds the code as a string.
        /// </summary>
        public Guid GatewayCode { get; set; }
        public string GatewayIdentifier { get; set; }
        public int GatewaySequence { get; set; }
        public string GatewayName { get; set; }
        public string GatewayDescription { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
