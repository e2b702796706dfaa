/*
 * Request for a bulk action on default images in a domain, with the image IDs in one string plus a
 * response.
 */
namespace Galravia.API.Entity.Admin.Asset
{
    public class ClsManageLIImage
    {
        public long Ref_Domain_ID { get; set; }
        public string LIDefaultImageIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
