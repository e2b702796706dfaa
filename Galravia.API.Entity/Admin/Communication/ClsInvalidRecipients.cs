/*
 * Groups a domain and recipient id with a Guid ModeCode, a RecipientContains match string, string
 * Action and Status values and an IsActive flag.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class ClsInvalidRecipients
    {
        public long DomainID { get; set; }
        public long RecipientID { get; set; }
        public Guid ModeCode { get; set; }
        public string RecipientContains { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public bool IsActive { get; set; }
    }
}
