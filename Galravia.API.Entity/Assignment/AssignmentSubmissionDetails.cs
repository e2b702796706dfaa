/*
 * Describes one submission format entry for an assignment: format id and type, an optional file
 * size, and active, deleted, domain and audit fields.
 */
namespace Galravia.API.Entity.Assignment
{
    public class AssignmentSubmissionDetails
    {
        public long? Ref_Assignment_Submission_ID { get; set; }
        public long? Ref_Assignment_ID { get; set; }
        public long? Ref_SubmissionFormat_ID { get; set; }
        public string FormatType { get; set; }
        /// <summary>
        /// File_Size and serverPurchaseEnable are nullable ints, while IsActive and IsDeleted here
        /// are plain bools, unlike in AssignmentAttachment.
        /// </summary>
        public int? File_Size { get; set; }
        public int? serverPurchaseEnable { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Ref_User { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
    }
}
