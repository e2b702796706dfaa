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
        public short FromValue { get; set; }
        public short ToValue { get; set; }
        public short Weightage { get; set; }
        public string DataCategoryName { get; set; }
        public string RuleName { get; set; }
        public bool IsActive { get; set; }
    }
}
