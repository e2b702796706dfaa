/*
 * Describes one pending feedback item for a user. It combines the source IDs for manager, trainer,
 * venue, session and module with display names for the training context, plus timing and display
 * flags.
 */
namespace Galravia.API.Entity.Feedback
{
    public class ClsUserPendingFeedback
    {
        public long feedback_FromID { get; set; }
        public long managerFeedBackID { get; set; }
        public long trainerID { get; set; }
        public long venueID { get; set; }
        public long sessionID { get; set; }
        public long module_ID { get; set; }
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
        /// <summary>
        /// isMandatory is an int, not a bool, unlike feedBackInPopUp below.
        /// </summary>
        public int isMandatory { get; set; }
        /// <summary>
        /// appearAfter and disappearAfter are bare ints, and this type does not fix their unit.
        /// </summary>
        public int appearAfter { get; set; }
        public int disappearAfter { get; set; }
        public bool feedBackInPopUp { get; set; }
        /// <summary>
        /// The date and time is held as a string, so its format depends on the code that fills it.
        /// </summary>
        public string feedbackDateTime { get; set; }
    }
}
