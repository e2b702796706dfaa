/*
 * Carries a domain, a gateway code as text, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Gateway
{
    public class ClsGatewayData
    {
        public long ref_Domain_ID { get; set; }
        public string GatewayCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
