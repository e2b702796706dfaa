/*
 * Holds one customer: name, enrollment and expiry dates, account manager, and active and deleted
 * flags.
 */
using System;

namespace Galravia.API.Entity.Admin.WOM
{
    public class Customer
    {
        /// <summary>
        /// Nullable, so it may be left unset.
        /// </summary>
        public Guid? Customer_Code { get; set; }
        public string CustomerName { get; set; }
        public DateTime EnrollmentDate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string AccountManager { get; set; }
        public bool Is_Active { get; set; }
        public bool Is_Deleted { get; set; }
    }
}
