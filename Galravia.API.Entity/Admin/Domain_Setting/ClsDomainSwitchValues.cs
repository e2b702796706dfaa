/*
 * Carries many switch ids and many switch values for one domain, each group held in one string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchValues
    {
        public long Ref_Domain_ID { get; set; }
        public string DomainSwitchIDs { get; set; }
        public string DomainSwitchValues { get; set; }
    }
}
