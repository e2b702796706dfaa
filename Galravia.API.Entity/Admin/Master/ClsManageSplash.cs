/*
 * Splash IDs packed in one string, with a long domain key, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsManageSplash
    {
        public long domainID { get; set; }
        public string splashIDs { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
