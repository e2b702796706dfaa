/*
 * One learning path assigned to a user, with step count, progress percentage, stage, status and
 * several dates held as strings.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedLearningPath
    {
        public long Ref_User_ID { get; set; }
        public long Ref_Assignment_ID { get; set; }
        public string LearningPathName { get; set; }
        public string NoOfSteps { get; set; }
        /// <summary>
        /// Percentage is an int defaulting to 0, while NoOfSteps and StageCompleted are strings, so
        /// relating progress across them requires parsing.
        /// </summary>
        public int Percentage { get; set; }
        public string StageCompleted { get; set; }
        public string LearningPathStatus { get; set; }
        public string CompletionDate { get; set; }
        public string LastAccessedDate { get; set; }
        public string ExpiryDate { get; set; }
        public string DueDate { get; set; }
        public string AssignedDate { get; set; }
        public string AssignmentStatus { get; set; }
    }
}
