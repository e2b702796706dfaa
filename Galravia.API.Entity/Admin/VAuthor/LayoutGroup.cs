/*
 * Names one layout group by its Guid code and records whether it is active.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class LayoutGroup
    {
        public Guid LayoutGroupCode { get; set; }
        public string LayoutGroupName { get; set; }
        public bool IsActive { get; set; }
    }
}
