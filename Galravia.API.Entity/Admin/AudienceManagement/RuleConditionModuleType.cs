/*
 * One assignment module with a Guid code, a name and a type string.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class RuleConditionModuleType
    {
        public Guid AssignmentModule_Code { get; set; }
        public string Module_Name { get; set; }
        public string Module_Type { get; set; }
    }
}
