/*
 * Describes one role: user type id, name, Guid code, description, alias, active and new-request
 * flags, and the FormType entries linked to it.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class Role
    {
        public int userType_Id { get; set; }
        public string RoleName { get; set; }
        public Guid RoleCode { get; set; }
        public string Description { get; set; }
        public bool AllowNewRequest { get; set; }
        public string Alias_Name { get; set; }
        public bool IsActive { get; set; }
        public List<FormType> objFormTypeList { get; set; }
    }
}
