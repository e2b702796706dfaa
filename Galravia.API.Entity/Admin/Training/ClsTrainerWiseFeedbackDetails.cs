/*
 * Feedback summary for one trainer on one batch: batch, training and category details, trainer
 * code and name, training time and start date, feedback window, location, attendee count, and
 * objective and subjective feedback text.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainerWiseFeedbackDetails
    {
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string TrainingName { get; set; }
        public string CategoryName { get; set; }
        public string TrainerCode { get; set; }
        public string TrainerName { get; set; }
        public string TrainingTime { get; set; }
        public string TrainingStartDate { get; set; }
        public string FeedbackStartDate { get; set; }
        public string FeedbackEndDate { get; set; }
        public string Location { get; set; }
        public int TotalAttendees { get; set; }
        public string objectiveFeedback { get; set; }
        public string subjectiveFeedback { get; set; }
    }
}
