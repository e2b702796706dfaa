/*
 * Describes a communication mode and the message features it supports, plus domain, user, audit
 * and deletion fields.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ModesModel
    {
        public long refUserID { get; set; }
        public string modeCode { get; set; }
        public long refDomainID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// contentType is a free string, and the four is...Supported flags below are separate
        /// bools, so any combination can be set.
        /// </summary>
        public string contentType { get; set; }
        public bool isSubjectSupported { get; set; }
        public bool isCcAndBccSupported { get; set; }
        public bool isAttachmentSupported { get; set; }
        public bool isSignatureSupported { get; set; }
        public string createdBy { get; set; }
        /// <summary>
        /// Audit times are strings, not DateTime values.
        /// </summary>
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isDeleted { get; set; }
    }
}
