/*
 * Carries a domain, a string of category ids, an action and a response.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsManageDomainCategory
    {
        public long DomainID { get; set; }
        public string CategoryIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
