/*
 * Lists a domain with its name, abbreviation, parent id and an int global-parent marker.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsGetAllDomain
    {
        public long Ref_Domain_ID { get; set; }
        public string DomainName { get; set; }
        public int IsGlobalParent { get; set; }
        public long Parent_ID { get; set; }
        public string Abbreviation { get; set; }
    }
}
