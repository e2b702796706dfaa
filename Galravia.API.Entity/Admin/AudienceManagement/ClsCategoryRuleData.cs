/*
 * Names an action on one category-rule mapping code within a domain, with a response string
 * carried back alongside.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsCategoryRuleData
    {
        public long ref_Domain_ID { get; set; }
        public string DataCategoryRuleMappingCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
