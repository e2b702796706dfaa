/*
 * Wraps one price type with its domain, test flag and acting user's code.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class PriceTypeRequest
    {
        public long Ref_Domain_ID { get; set; }
        public bool IsTest { get; set; }
        public string UserCode { get; set; }
        public PriceType priceType { get; set; }
    }
}
