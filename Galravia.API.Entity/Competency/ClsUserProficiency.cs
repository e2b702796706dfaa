/*
 * Describes one proficiency of a competency: name, definition, image and a long Sequence value.
 * Nothing here sorts by that value.
 */
using System;

namespace Galravia.API.Entity.Competency
{
    public class ClsUserProficiency
    {
        public Guid Competency_Code { get; set; }
        public Guid Proficiency_Code { get; set; }
        public string Name { get; set; }
        public string Definition { get; set; }
        public string Image { get; set; }
        public long Sequence { get; set; }
    }
}
