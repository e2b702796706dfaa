/*
 * Template content for one language: template and content codes, domain, recipient lines,
 * signature, subject, body and attachment settings.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplatesModel
    {
        public long refUserID { get; set; }
        public string templateCode { get; set; }
        public string templateContentCode { get; set; }
        /// <summary>
        /// The codes above are strings, not Guids, and refDomainID and refLanguageId are
        /// non-nullable longs.
        /// </summary>
        public long refDomainID { get; set; }
        public string identifier { get; set; }
        public string to { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
        public string signatureCode { get; set; }
        public string subject { get; set; }
        public long refLanguageId { get; set; }
        public string body { get; set; }
        /// <summary>
        /// staticAttachement is a string set beside the separate isAttachmentAvailable bool.
        /// </summary>
        public string staticAttachement { get; set; }
        public bool isAttachmentAvailable { get; set; }
        public bool isActive { get; set; }
    }
}
