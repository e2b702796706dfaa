/*
 * Banner IDs packed in one string, with a long domain key, an action and a Response.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsManageBanner
    {
        public long DomainID { get; set; }
        public string BannerIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
