/*
 * Pairs a domain id with an action string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsManageDomain
    {
        public long DomainID { get; set; }
        public string Action { get; set; }
    }
}
