/*
 * Names an action on one user-rule mapping code within a domain, with a response string carried
 * back.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsUserRuleData
    {
        public long ref_Domain_ID { get; set; }
        public string UserRecommedationRuleMappingCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
