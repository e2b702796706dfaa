/*
 * Wraps one WorkflowUserSetting with a domain id and a user code.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowUserSettingRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public WorkflowUserSetting objWorkflowUserSetting { get; set; }
    }
}
