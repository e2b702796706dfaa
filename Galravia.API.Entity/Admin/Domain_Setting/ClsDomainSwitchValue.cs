/*
 * Sets one switch's value for a domain, with the value held as a string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchValue
    {
        public long Ref_Domain_ID { get; set; }
        public long SwitchID { get; set; }
        public string SwitchValue { get; set; }
    }
}
