/*
 * Defines one setting switch in a category: its label and description, order, control and text
 * type, options, default value, instruction, file location and active flag.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitch
    {
        public long Ref_Category_ID { get; set; }
        public long Ref_Label_ID { get; set; }
        public string LabelName { get; set; }
        public string Description { get; set; }
        public int Sequence { get; set; }
        public string ControlType { get; set; }
        public string TextType { get; set; }
        /// <summary>
        /// One string holds every option, whereas the list class keeps options as separate objects.
        /// </summary>
        public string ControlsOptions { get; set; }
        public string DefaultValue { get; set; }
        public string Instruction { get; set; }
        public string FileLocation { get; set; }
        public bool ActiveFlag { get; set; }
    }
}
