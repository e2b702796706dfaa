/*
 * Describes one attachment by id, reference code, name, type and path, with a domain id and a user
 * code.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ResourceAttachmentsInfo
    {
        public long Attachment_Id { get; set; }
        public string ReferenceCode { get; set; }
        public string AttachmentName { get; set; }
        public string AttachmentType { get; set; }
        public string AttachmentPath { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        /// <summary>
        /// Plain text, and nothing in this class limits which values it may take.
        /// </summary>
        public string dbOperation { get; set; }
    }
}
