/*
 * One per-user report row for a learning path; step counts, percentage, dates and status are all
 * strings, so no numeric or date checks happen here.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathSummaryReport
    {
        public long Ref_LP_ID { get; set; }
        public string LPType { get; set; }
        public string NoOfSteps { get; set; }
        public string User_Code { get; set; }
        public string UserName { get; set; }
        public string LearningPathName { get; set; }
        public string Level { get; set; }
        /// <summary>
        /// Text, so any arithmetic needs parsing first.
        /// </summary>
        public string Percentage { get; set; }
        public string StepCompleted { get; set; }
        public string CompletionDate { get; set; }
        public string LastAccessDate { get; set; }
        public string ExpiryDate { get; set; }
        public string Is_LP_Active { get; set; }
        public string LearningPathStatus { get; set; }
    }
}
