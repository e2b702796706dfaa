/*
 * Wraps one WorkflowMappingInfo with a domain id and a boolean test flag.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowMappingRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public bool IsTest { get; set; }
        public WorkflowMappingInfo objWorkflowMappingInfo { get; set; }
    }
}
