/*
 * Carries an action on one SKU, addressed by a string code, with domain, test flag, user code and
 * response.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class SKUData
    {
        public long Ref_Domain_ID { get; set; }
        public bool Is_Test { get; set; }
        public string Action { get; set; }
        public string SKUCode { get; set; }
        public string UserCode { get; set; }
        public string Response { get; set; }
    }
}
