/*
 * Describes one switch in a category list, with a parent id and a control key. Its options are
 * held as separate objects rather than one string.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchList
    {
        public long Ref_Label_ID { get; set; }
        public long ParentID { get; set; }
        public string LabelName { get; set; }
        public string Description { get; set; }
        public string LabelControlKey { get; set; }
        public string ControlType { get; set; }
        public string TextType { get; set; }
        public string Instruction { get; set; }
        public string FileLocation { get; set; }
        public int Sequence { get; set; }
        public bool ActiveFlag { get; set; }
        /// <summary>
        /// Null until assigned; each entry pairs an options text with a default value.
        /// </summary>
        public List<ClsDomainSwitchOptions> domainSwitchOptions { get; set; }
    }
}
