/*
 * Holds one control option's id, its options text and its default value.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchOptions
    {
        public long Ref_Control_Type_ID { get; set; }
        public string ControlsOptions { get; set; }
        public string Default_Value { get; set; }
    }
}
