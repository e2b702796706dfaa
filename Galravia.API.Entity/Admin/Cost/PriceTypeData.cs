/*
 * Carries an action on one price type, addressed by a string code, with domain, test flag, user
 * and response.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class PriceTypeData
    {
        public long Ref_Domain_ID { get; set; }
        public bool Is_Test { get; set; }
        public string Action { get; set; }
        public string PriceTypeCode { get; set; }
        public string UserCode { get; set; }
        public string Response { get; set; }
    }
}
