/*
 * Describes one file a user attached against an assignment mapping and log entry: format id, name,
 * decimal size, URL, active and deleted flags, and domain and audit fields.
 */
namespace Galravia.API.Entity.Assignment
{
    public class UserAssignmentAttachment
    {
        public long? Ref_UserAssignment_Attach_ID { get; set; }
        public long? Ref_UserAssignment_Mapping_ID { get; set; }
        public long? Ref_UserAssignment_Log_ID { get; set; }
        public long? Ref_AttachFormat_ID { get; set; }
        public string Attachment_Name { get; set; }
        public decimal? Attachment_Size { get; set; }
        public string File_URL { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Ref_User { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// A string here, while the other Ref_ ids in this class are nullable longs.
        /// </summary>
        public string Ref_Assignment_ID { get; set; }
    }
}
