/*
 * One recommendation rule in a domain with a string code, identifier, name, description and active
 * flag.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsRecommendationRule
    {
        public long Ref_Domain_ID { get; set; }
        public string RecommendationRuleCode { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }
}
