/*
 * Links a named setting to a customer, with the customer name and config setting name carried
 * beside the codes; both Guid codes are nullable.
 */
using System;

namespace Galravia.API.Entity.Admin.WOM
{
    public class CustomerSetting
    {
        public Guid? CustomerSetting_Code { get; set; }
        public string CustomerSettingName { get; set; }
        public Guid? Customer_Code { get; set; }
        public string ConfigSettingName { get; set; }
        public string CustomerName { get; set; }
        public bool Is_Active { get; set; }
        public bool Is_Deleted { get; set; }
    }
}
