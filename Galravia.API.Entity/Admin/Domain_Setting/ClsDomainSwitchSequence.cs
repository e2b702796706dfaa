/*
 * Places one switch in a category, with its sequence held as a string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchSequence
    {
        public long Ref_Category_ID { get; set; }
        public long Ref_Switch_ID { get; set; }
        public string SwitchSequence { get; set; }
    }
}
