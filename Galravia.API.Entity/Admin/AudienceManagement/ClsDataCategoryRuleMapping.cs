/*
 * Links a data category to a rule with a value type, an integer range and a weightage, plus both
 * names for display.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsDataCategoryRuleMapping
    {
        public long Ref_Domain_ID { get; set; }
        public string DataCategoryRuleMappingCode { get; set; }
        public Guid DataCategoryCode { get; set; }
        public Guid RuleCode { get; set; }
        public string ValueType { get; set; }
        /// <summary>
        /// From and To are ints defaulting to 0, and nothing in this type checks that From does not
        /// exceed To.
        /// </summary>
        public int FromValue { get; set; }
        public int ToValue { get; set; }
        public int Weightage { get; set; }
        public string DataCategoryName { get; set; }
        public string RuleName { get; set; }
        public bool IsActive { get; set; }
    }
}
