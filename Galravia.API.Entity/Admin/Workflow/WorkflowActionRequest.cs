/*
 * Wraps one WorkflowAction with a domain id and a boolean test flag.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowActionRequest
    {
        public long Ref_Domain_ID { get; set; }
        public bool IsTest { get; set; }
        public WorkflowAction objWorkflowAction { get; set; }
    }
}
