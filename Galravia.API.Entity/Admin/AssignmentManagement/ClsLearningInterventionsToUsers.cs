/*
 * Request to assign several kinds of learning object to one user code in a domain: courses,
 * documents, assessments, learning paths, forms, assignments, trainings, forums, chatbots and
 * groups, each as one ID string. Expiry, due and assignment timing each come as an int day count
 * paired with a datetime string. Yes/no options are strings, and templateMapping lists
 * TemplateMapping entries.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLearningInterventionsToUsers
    {
        public long DomainID { get; set; }
        public string UserCode { get; set; }
        public string CourseIDs { get; set; }
        public string DocumentIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string FormCodeOrIDs { get; set; }
        public string FormVersionCode { get; set; }
        public string FormWorkflowVersionCode { get; set; }
        public string AssignmentIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string ForumIDs { get; set; }
        public string AIChatBotIDs { get; set; }
        public string LearningInterventionGroupIDs { get; set; }
        /// <summary>
        /// Each day count defaults to 0 when not sent.
        /// </summary>
        public int ExipryInDays { get; set; }
        public string ExipryDateTime { get; set; }
        public int DueDays { get; set; }
        public string DueDateTime { get; set; }
        public int AssignmentDays { get; set; }
        public string AssignmentDateTime { get; set; }
        public string IsCompulsory { get; set; }
        public string IsMail { get; set; }
        public string IsDeeplink { get; set; }
        public string DTTreeIds { get; set; }
        public List<TemplateMapping> templateMapping { get; set; }
    }
}
