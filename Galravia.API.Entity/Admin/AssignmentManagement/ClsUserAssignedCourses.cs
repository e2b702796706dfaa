/*
 * One row per course assigned to a user, keyed by Ref_User_ID and Ref_Assignment_ID, holding
 * course descriptors, progress, assessment results and string-typed dates.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedCourses
    {
        public long Ref_User_ID { get; set; }
        public long Ref_Assignment_ID { get; set; }
        public string TopicName { get; set; }
        public string CourseID { get; set; }
        public string CourseName { get; set; }
        public string CourseType { get; set; }
        public string CategoryName { get; set; }
        public string CourseLevel { get; set; }
        public string CourseLanguage { get; set; }
        /// <summary>
        /// Rating, score and attempt count are strings, unlike OverdueCount, so any numeric
        /// comparison on them needs parsing first.
        /// </summary>
        public string CourseRating { get; set; }
        public string UserScore { get; set; }
        public string CourseStatus { get; set; }
        public string AssessmentStatus { get; set; }
        public string AssessmentAttempts { get; set; }
        public string Pre_AssesmentStatus { get; set; }
        public string Post_AssesmentStatus { get; set; }
        public string TotalAccessTime { get; set; }
        public string LastAccessedDate { get; set; }
        public string DueDate { get; set; }
        public int OverdueCount { get; set; }
        public string CourseCompletionDate { get; set; }
        /// <summary>
        /// Mandatory and active are strings here, while ClsUserAssignedAssessment holds the same
        /// ideas as bools, so mapping between the two types needs a conversion.
        /// </summary>
        public string CourseMandatory { get; set; }
        public string CourseActive { get; set; }
        public string AssignmentStatus { get; set; }
    }
}
