/*
 * One rule condition with a Guid code, a name and a description.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class AudienceRuleCondition
    {
        public Guid Rule_Condition_Code { get; set; }
        public string Rule_Condition_Name { get; set; }
        public string Rule_Condition_Description { get; set; }
    }
}
