/*
 * Wraps one WorkflowInfo with a domain id and an IsTest value stored as a long.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public long IsTest { get; set; }
        public WorkflowInfo objWorkflow { get; set; }
    }
}
