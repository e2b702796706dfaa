/*
 * Wraps one WorkflowCondition with the numeric domain id sent with it.
 */
namespace Galravia.API.Entity.Admin.VForm
{
    public class WorkflowConditionRequest
    {
        public long Ref_Domain_ID { get; set; }
        public WorkflowCondition objWorkflowCondition { get; set; }
    }
}
