/*
 * Maps users to a recommendation rule; UserIDs packs several users into one string, while UserCode
 * and UserName describe a single listed user.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsUserRuleMapping
    {
        public string UserIDs { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid RuleCode { get; set; }
        public string UserRecommedationRuleMappingCode { get; set; }
        public string RuleName { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public bool IsActive { get; set; }
    }
}
