/*
 * Names an action on one recommendation rule code within a domain, with a response string
 * alongside.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsRuleData
    {
        public long ref_Domain_ID { get; set; }
        public string RecommendationRuleCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
