/*
 * Filters a user learning path report by domain, paths, level, topics, trainings, categories,
 * languages, status, several dates and mandatory state.
 */
namespace Galravia.API.Entity.Report
{
    public class ClsUserLearningPathReportFilters
    {
        public long DomainID { get; set; }
        public string LearningPathIDs { get; set; }
        public string Level { get; set; }
        public string TopicIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string UserLPStatus { get; set; }
        public string CompletionDate { get; set; }
        public string LastAccessedDate { get; set; }
        public string AssignedDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        /// <summary>
        /// IsMandatory is a string here, not a bool, so it can carry more than two states.
        /// </summary>
        public string IsMandatory { get; set; }
    }
}
