/*
 * Describes a sender email account: code, name, address, domain, password, API link, owner, status
 * and audit fields.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class SenderEmailModel
    {
        public string senderEmailCode { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string email { get; set; }
        /// <summary>
        /// Nullable, so a sender may carry no domain id.
        /// </summary>
        public long? refDomainID { get; set; }
        public string domainName { get; set; }
        public string password { get; set; }
        public string identifier { get; set; }
        /// <summary>
        /// Nullable, and the string api below sits beside it, but this type does not keep the two
        /// consistent.
        /// </summary>
        public Guid? apiDetailCode { get; set; }
        public string api { get; set; }
        public string createdBy { get; set; }
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isActive { get; set; }
        public bool isDeleted { get; set; }
        /// <summary>
        /// entityID is a string while refUserID is a long.
        /// </summary>
        public string entityID { get; set; }
        public long refUserID { get; set; }
    }
}
