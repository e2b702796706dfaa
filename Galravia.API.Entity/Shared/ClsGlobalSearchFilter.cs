/*
 * A search request holding the domain, the object types as one string, a keyword and a coupon
 * code.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsGlobalSearchFilter
    {
        public long Ref_Domain_ID { get; set; }
        public string ObjectsType { get; set; }
        public string Keyword { get; set; }
        public string CouponCode { get; set; }
    }
}
