/*
 * Describes one file attached to an assignment: attachment, assignment and format ids, name, URL
 * and path, download, active and deleted flags, and domain and audit user fields.
 */
namespace Galravia.API.Entity.Assignment
{
    public class AssignmentAttachment
    {
        /// <summary>
        /// The ids and flags are nullable, so an unset value stays null rather than taking a
        /// default.
        /// </summary>
        public long? Ref_AssignmentAttach_ID { get; set; }
        public long? Ref_Assignment_ID { get; set; }
        public long? Ref_AttachmentFormat_ID { get; set; }
        public string Attachment_Name { get; set; }
        public string Attachment_File_URL { get; set; }
        public bool? AllowDownload { get; set; }
        public bool? IsActive { get; set; }
        public string Attachment_Path { get; set; }
        public bool? IsDeleted { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Ref_User { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
    }
}
