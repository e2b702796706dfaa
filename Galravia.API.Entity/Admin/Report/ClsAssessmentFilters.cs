/*
 * Filters for an assessment report, adding to ClsCommonReportFilters; all are strings, so numbers,
 * dates and ID lists arrive as text. Ranges come as From and To pairs.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAssessmentFilters : ClsCommonReportFilters
    {
        /// <summary>
        /// UserFieldCode and UserFieldValue are two separate strings with no link enforced here.
        /// </summary>
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string ScoreDisplayType { get; set; }
        /// <summary>
        /// Each From/To pair is two strings; nothing here checks that From is at most To, so a
        /// caller may send "10" and "5".
        /// </summary>
        public string MinimumPassingFrom { get; set; }
        public string MinimumPassingTo { get; set; }
        public string AssessmentLevel { get; set; }
        public string Catalogue { get; set; }
        public string CertificateAvailable { get; set; }
        public string AssessmentMandatory { get; set; }
        public string AssessmentStatus { get; set; }
        public string AssessmentSequence { get; set; }
        /// <summary>
        /// Assigned, start, due, expiry and access dates are single strings, not pairs.
        /// </summary>
        public string AssignedDate { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string AccessDate { get; set; }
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
        public string NumberofAttemptsFrom { get; set; }
        public string NumberofAttemptsTo { get; set; }
        public string UserAssessmentStatus { get; set; }
        public string ReportBasedOn { get; set; }
        public string AssignedBy { get; set; }
        public string AuthorIDs { get; set; }
        public string TrainingIDs { get; set; }
        /// <summary>
        /// QuestionBank is a single string, while the category and complexity filters are ID
        /// strings.
        /// </summary>
        public string QuestionBank { get; set; }
        public string QuestionCategoryIDs { get; set; }
        public string QuestionComplexityIDs { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
        public string LearningInterventionGroupIDs { get; set; }
    }
}
