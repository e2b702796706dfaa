/*
 * Carries one Role with a domain id and a user code, plus selected roles, selected form types and
 * an action key as plain strings.
 */
namespace Galravia.API.Entity.Admin.Workflow
{
    public class RoleRequest
    {
        public string selectedRoles { get; set; }
        public string actionKey { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string selectedFormTypes { get; set; }
        public string UserCode { get; set; }
        public Role objRole { get; set; }
    }
}
