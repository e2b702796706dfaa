namespace Galravia.API.Entity.Feedback
{
    public class ClsUserPendingFeedback
    {
        public string feedback_FromID { get; set; }
        public string managerFeedBackID { get; set; }
        public string trainerID { get; set; }
        public string venueID { get; set; }
        public string sessionID { get; set; }
        public string module_ID { get; set; }
        public string FeedbackType { get; set; }
        public string moduleType { get; set; }
        public string topicName { get; set; }
        public string categoryName { get; set; }
        public string moduleName { get; set; }
        public string DisplayType { get; set; }
        public string Period { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string TrainingName { get; set; }
        public string SessionName { get; set; }
        public string VenueName { get; set; }
        public string isMandatory { get; set; }
        public string appearAfter { get; set; }
        public string disappearAfter { get; set; }
        public string feedBackInPopUp { get; set; }
        public string feedbackDateTime { get; set; }
    }
}
