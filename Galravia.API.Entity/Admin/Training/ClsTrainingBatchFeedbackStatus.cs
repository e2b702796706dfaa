/*
 * One rated feedback question for a batch: feedback type, name and cycle, question text, category
 * and a decimal rating.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchFeedbackStatus
    {
        public string FeedbackType { get; set; }
        public string FeedbackName { get; set; }
        public string FeedbackCycle { get; set; }
        public string FeedbackQuestion { get; set; }
        public string QuestionCategory { get; set; }
        public decimal Rating { get; set; }
    }
}
