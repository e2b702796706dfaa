/*
 * Wraps a list of GatewayInfo entries that is null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Gateway
{
    public class GatewayDetailsResponseInfo
    {
        public List<GatewayInfo> objGatewayInfo { get; set; }
    }
}
