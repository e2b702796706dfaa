/*
 * Holds one domain's learning-path figures, with the same counts, percentages and ratios as
 * ElearnStatistics plus TotalSteps, but without an average score. Nothing here derives one field
 * from another.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class LearningPathStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public double AssignmentPerCourses { get; set; }
        public double AssignmentPerUser { get; set; }
        public int Assignments { get; set; }
        public int Completed { get; set; }
        public double CompletePercentage { get; set; }
        public int InProgress { get; set; }
        public double InProgressPercentage { get; set; }
        public double MDs { get; set; }
        public int NotStarted { get; set; }
        public double NotStartedPercentage { get; set; }
        public double Rating { get; set; }
        public int TotalSteps { get; set; }
    }
}
