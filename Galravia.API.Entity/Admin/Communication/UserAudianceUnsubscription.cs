/*
 * Describes an unsubscription entry that can name an audience, user, event, mode or template
 * within a domain, plus display names and audit data.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class UserAudianceUnsubscription
    {
        /// <summary>
        /// A plain int whose meaning is not defined in this type.
        /// </summary>
        public int unsubscriptionType { get; set; }
        public Guid? unsubscriptionCode { get; set; }
        /// <summary>
        /// The target keys are nullable, so an entry can name only the targets that apply.
        /// </summary>
        public Guid? audianceCode { get; set; }
        public long? refUserID { get; set; }
        public Guid? eventCode { get; set; }
        public Guid? communicationModeCode { get; set; }
        public Guid? templateCode { get; set; }
        public bool? isActive { get; set; }
        public string createdBy { get; set; }
        public string updatedBy { get; set; }
        public long? refDomainID { get; set; }
        public string audienceName { get; set; }
        public string ref_user { get; set; }
        public string eventName { get; set; }
        public string modeName { get; set; }
        public string templateName { get; set; }
        public bool? isDeleted { get; set; }
        /// <summary>
        /// The timestamps are DateTime? values, unlike the string audit times of other models.
        /// </summary>
        public DateTime? createdDatetime { get; set; }
        public DateTime? updatedDatetime { get; set; }
    }
}
