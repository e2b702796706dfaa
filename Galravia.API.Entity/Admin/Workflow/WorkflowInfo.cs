/*
 * Describes one workflow: type code, identifier and name, the role tied to it by code and name,
 * flags for active, section display, role-based and in-use, creation time as text, and its group
 * code.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowInfo
    {
        public Guid WorkflowCode { get; set; }
        public Guid WorkflowTypeCode { get; set; }
        public string WorkflowIdentifier { get; set; }
        public string RoleName { get; set; }
        public string WorkflowName { get; set; }
        public Guid RoleCode { get; set; }
        public bool IsActive { get; set; }
        public bool ShowSection { get; set; }
        public bool IsRoleBased { get; set; }
        public bool InUse { get; set; }
        public string CreatedOn { get; set; }
        public Guid WorkflowGroupCode { get; set; }
    }
}
