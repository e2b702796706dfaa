/*
 * Carries a domain, a string of package ids, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsManagePackage
    {
        public long domainID { get; set; }
        public string packageIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
