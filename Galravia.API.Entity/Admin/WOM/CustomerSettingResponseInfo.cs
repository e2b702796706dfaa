/*
 * Returns a list of CustomerSetting records inside one response object.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.WOM
{
    public class CustomerSettingResponseInfo
    {
        public List<CustomerSetting> lstCustomerSetting { get; set; }
    }
}
