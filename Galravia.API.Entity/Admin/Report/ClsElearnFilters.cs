/*
 * E-learning report filters, the widest set here. They cover course attributes, user course
 * status, feedback, rating, several date criteria and author and assigner values. They also hold
 * paired From/To bounds for overdue count, time spent, duration, score, attempts and assigned
 * users, all layered on the shared report filters.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsElearnFilters : ClsCommonReportFilters
    {
        /// <summary>
        /// Each IDs property is a single string rather than a collection and is null when left
        /// unset.
        /// </summary>
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string ProviderIDs { get; set; }
        public string CourseType { get; set; }
        public string RefCourseIDs { get; set; }
        public string CourseIDs { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
        public string LearningInterventionGroupIDs { get; set; }
        public string CourseLevel { get; set; }
        public string Catalogue { get; set; }
        public string Mandatory { get; set; }
        public string CertificateAvailable { get; set; }
        public string CourseStatus { get; set; }
        public string UserCourseStatus { get; set; }
        public string Keywords { get; set; }
        public string Orientation { get; set; }
        public string Compatibility { get; set; }
        public string Rating { get; set; }
        public string ManagerFeedback { get; set; }
        public string UserFeedback { get; set; }
        /// <summary>
        /// The date criteria are strings too, so this class does not enforce any date format.
        /// </summary>
        public string AssignedDate { get; set; }
        public string CompletionDate { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string AccessDate { get; set; }
        /// <summary>
        /// The From/To pairs are strings. This class neither parses them nor checks that From is
        /// not above To, and either bound may be left null.
        /// </summary>
        public string OverdueCountFrom { get; set; }
        public string OverdueCountTo { get; set; }
        public string TimeSpentFrom { get; set; }
        public string TimeSpentTo { get; set; }
        public string DurationFrom { get; set; }
        public string DurationTo { get; set; }
        public string ScoreFrom { get; set; }
        public string ScoreTo { get; set; }
        public string AttemptsFrom { get; set; }
        public string AttemptsTo { get; set; }
        public string AssignedUsersFrom { get; set; }
        public string AssignedUsersTo { get; set; }
        public string ReportBasedOn { get; set; }
        public string AssignedBy { get; set; }
        public string AuthorIDs { get; set; }
        public string OverdueBucket { get; set; }
        /// <summary>
        /// UserFieldCode and UserFieldValue are independent strings; nothing here requires one to
        /// be set when the other is.
        /// </summary>
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
    }
}
