/*
 * Four user counts for a learning path; nothing here keeps Assigned equal to the sum of the other
 * three.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathAssignStatus
    {
        public int Assigned { get; set; }
        public int Completed { get; set; }
        public int InProgress { get; set; }
        public int NotStarted { get; set; }
    }
}
