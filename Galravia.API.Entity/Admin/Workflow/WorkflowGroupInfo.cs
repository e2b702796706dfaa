/*
 * Describes one workflow group tied to a form and form version: a name, a double group number,
 * publish flag with its time as text, and attached and in-use flags.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowGroupInfo
    {
        public Guid WorkflowGroupCode { get; set; }
        public Guid FormCode { get; set; }
        public Guid FormVersionCode { get; set; }
        public string WorkflowGroupName { get; set; }
        public double WorkflowGroupNo { get; set; }
        public bool IsPublished { get; set; }
        public string PublishedOn { get; set; }
        public bool IsAttached { get; set; }
        public bool InUse { get; set; }
    }
}
