/*
 * Filter set for finding locked user assessments in one domain. It covers user search and master
 * data, audience and topic, assessment and question bank details, competency and proficiency,
 * dates and user status. Multi-value IDs, passing bounds and date filters are strings, while
 * overdue count, time spent, duration, score and attempt ranges are From/To int pairs that default
 * to 0.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLockedAssessmentFilters
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string QuestionBank { get; set; }
        public string QuestionCategoryIDs { get; set; }
        public string QuestionComplexityIDs { get; set; }
        public string ScoreDisplayType { get; set; }
        /// <summary>
        /// Passing bounds are strings, unlike the int score range below.
        /// </summary>
        public string MinimumPassingFrom { get; set; }
        public string MinimumPassingTo { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
        public string LearningInterventionGroupIDs { get; set; }
        public string AssessmentLevel { get; set; }
        public string Catalogue { get; set; }
        public string CertificateAvailable { get; set; }
        public string AssessmentMandatory { get; set; }
        public string AssessmentStatus { get; set; }
        public string AssessmentSequence { get; set; }
        /// <summary>
        /// Each date filter is one string with no separate from and to member.
        /// </summary>
        public string AssignedDate { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string AccessDate { get; set; }
        /// <summary>
        /// A pair left at 0 and 0 looks the same as one set to 0 and 0, since these ints cannot be
        /// null.
        /// </summary>
        public int OverdueCountFrom { get; set; }
        public int OverdueCountTo { get; set; }
        public int TimeSpentFrom { get; set; }
        public int TimeSpentTo { get; set; }
        public int DurationFrom { get; set; }
        public int DurationTo { get; set; }
        public int ScoreFrom { get; set; }
        public int ScoreTo { get; set; }
        public int AttemptsFrom { get; set; }
        public int AttemptsTo { get; set; }
        public string UserAssessmentStatus { get; set; }
        public string AssignedBy { get; set; }
    }
}
