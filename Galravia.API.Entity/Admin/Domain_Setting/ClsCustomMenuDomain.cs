/*
 * Pairs a domain id with its name.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsCustomMenuDomain
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
    }
}
