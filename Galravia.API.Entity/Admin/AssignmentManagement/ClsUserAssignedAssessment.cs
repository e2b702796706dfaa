/*
 * One row per assessment assigned to a user, keyed by Ref_User_ID and Ref_Assignment_ID, with
 * lock, attempt, score, status, sequence and date fields.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedAssessment
    {
        public long Ref_User_ID { get; set; }
        public long Ref_Assignment_ID { get; set; }
        public string TopicName { get; set; }
        public string AssessmentLevel { get; set; }
        public string AssessmentName { get; set; }
        public string AssessmentLock { get; set; }
        public int AssesmentAttempt { get; set; }
        /// <summary>
        /// The score is a string while the attempt count is an int, so any arithmetic on the score
        /// needs parsing first.
        /// </summary>
        public string AssesmentScore { get; set; }
        public string AssessmentStatus { get; set; }
        public string AssessmentSequenceName { get; set; }
        public string ExpiryComment { get; set; }
        /// <summary>
        /// Due and last-accessed dates are strings, so their format is whatever the producer
        /// writes; nothing in this type parses them.
        /// </summary>
        public string DueDate { get; set; }
        public int OverdueCount { get; set; }
        public string LastAccessedDate { get; set; }
        public bool AssessmentActive { get; set; }
        public bool AssessmentMandatory { get; set; }
        public string AssignmentStatus { get; set; }
    }
}
