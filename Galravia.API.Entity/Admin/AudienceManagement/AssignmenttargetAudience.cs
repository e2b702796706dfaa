/*
 * Assigns a rule to an audience within a domain, with a Flag string, a rule condition code, rule
 * data and attached template mappings.
 */
using Galravia.API.Entity.Admin.AssignmentManagement;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class AssignmenttargetAudience
    {
        public string Flag { get; set; }
        public Guid Rule_Code { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid AudienceAssignment_Code { get; set; }
        public Guid Audience_Code { get; set; }
        public string RuleCondition_Code { get; set; }
        /// <summary>
        /// Rules_Data is a single string, while the structured per-rule entries exist separately as
        /// the RulesData type.
        /// </summary>
        public string Rules_Data { get; set; }
        public List<TemplateMapping> templateMapping { get; set; }
    }
}
