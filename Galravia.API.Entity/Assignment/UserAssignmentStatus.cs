/*
 * Carries one status row for a user's assignment as settable properties with no behaviour. Only
 * the mapping ID and the two review fields are nullable.
 */
namespace Galravia.API.Entity.Assignment
{
    public class UserAssignmentStatus
    {
        public int Ref_UserAssignment_Status_ID { get; set; }
        public long? Ref_UserAssignment_Mapping_ID { get; set; }
        public int Ref_UserAssignment_Log_ID { get; set; }
        public string Assignment_Status { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Ref_User { get; set; }
        public long? ReviewedBy_UserID { get; set; }
        public DateTime? ReviewedDatetime { get; set; }
        /// <summary>
        /// Stored as a decimal here, while UserGradedNonGradedList holds AssignmentScore as a
        /// string, so copying a score between them needs a conversion.
        /// </summary>
        public decimal AssignmentScore { get; set; }
        public string Assignment_ratings { get; set; }
        public string Comment { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string Ref_Assignment_ID { get; set; }
    }
}
