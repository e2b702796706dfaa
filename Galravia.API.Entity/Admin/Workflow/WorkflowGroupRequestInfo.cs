/*
 * Selects a form and form version within a domain for a given user code.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowGroupRequestInfo
    {
        public Guid FormCode { get; set; }
        public Guid FormVersionCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
    }
}
