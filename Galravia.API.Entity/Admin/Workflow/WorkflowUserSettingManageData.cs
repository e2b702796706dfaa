/*
 * Carries an action, a status-user mapping code as a string, a domain id, a user code and a
 * Response text field.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowUserSettingManageData
    {
        public long Ref_Domain_ID { get; set; }
        public string Action { get; set; }
        public string StatusUserMappingCode { get; set; }
        public string UserCode { get; set; }
        public string Response { get; set; }
    }
}
