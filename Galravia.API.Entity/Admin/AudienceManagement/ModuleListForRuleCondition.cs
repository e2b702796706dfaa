/*
 * One selectable module item with a string ID, a name, its topic ID and an expiry flag.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ModuleListForRuleCondition
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public long Ref_Topic_ID { get; set; }
        public bool Expiry { get; set; }
    }
}
