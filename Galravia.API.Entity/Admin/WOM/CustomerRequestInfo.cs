/*
 * Carries one Customer plus a domain id, a user code, an action key, and the selected customers as
 * one string.
 */
namespace Galravia.API.Entity.Admin.WOM
{
    public class CustomerRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string selectedCustomers { get; set; }
        public string actionKey { get; set; }
        public Customer objCustomer { get; set; }
    }
}
