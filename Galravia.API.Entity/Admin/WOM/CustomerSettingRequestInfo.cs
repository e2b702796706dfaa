/*
 * Carries one CustomerSetting with a domain id, a user code, an action key, and the selected
 * settings as one string.
 */
namespace Galravia.API.Entity.Admin.WOM
{
    public class CustomerSettingRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string selectedCustomerSettings { get; set; }
        public string actionKey { get; set; }
        public CustomerSetting objCustomerSetting { get; set; }
    }
}
