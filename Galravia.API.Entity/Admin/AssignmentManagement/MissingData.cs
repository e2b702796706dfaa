/*
 * One record per assignment carrying course and assessment status, a raw score, access time,
 * completion and last-access dates, a reason and the domain.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class MissingData
    {
        public long Ref_Assignment_ID { get; set; }
        public string CourseStatus { get; set; }
        public string AssessmentStatus { get; set; }
        /// <summary>
        /// RawScore is a non-nullable decimal, so an unset score reads as 0 and cannot be told
        /// apart from a real zero.
        /// </summary>
        public decimal RawScore { get; set; }
        public string TotalAccessTime { get; set; }
        public string CourseCompletionDate { get; set; }
        public string LastAccessedDate { get; set; }
        public string Reason { get; set; }
        public long DomainID { get; set; }
    }
}
