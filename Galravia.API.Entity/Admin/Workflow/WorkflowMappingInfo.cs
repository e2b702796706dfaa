/*
 * Maps a workflow to a target Guid and a form version Guid, under its own mapping code.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowMappingInfo
    {
        public Guid WorkflowMappingCode { get; set; }
        public Guid WorkflowCode { get; set; }
        public Guid WorkflowOn { get; set; }
        public Guid FormVersionCode { get; set; }
    }
}
