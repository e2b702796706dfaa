/*
 * Request for a bulk action on asset repository settings in a domain, with the IDs in one string
 * plus a response.
 */
namespace Galravia.API.Entity.Admin.Asset
{
    public class ClsManageAssetRepositoryConfig
    {
        public long Ref_Domain_ID { get; set; }
        public string IDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
