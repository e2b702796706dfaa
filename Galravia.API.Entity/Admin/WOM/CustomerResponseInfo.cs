/*
 * Returns a list of Customer records inside a single response object.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.WOM
{
    public class CustomerResponseInfo
    {
        public List<Customer> lstCustomer { get; set; }
    }
}
