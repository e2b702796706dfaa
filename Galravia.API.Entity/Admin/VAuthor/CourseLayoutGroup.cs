/*
 * A named group of layouts with a sort number and an active flag.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLayoutGroup
    {
        public Guid LayoutGroupCode { get; set; }
        public string LayoutGroupName { get; set; }
        public long Sequence { get; set; }
        public bool IsActive { get; set; }
    }
}
