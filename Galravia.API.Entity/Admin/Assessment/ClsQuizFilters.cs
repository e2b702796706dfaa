/*
 * Filter set for searching assessments within one domain. Multi-value filters such as topics,
 * authors and categories are each one string, and start and end dates are strings too, so parsing
 * falls to the receiver. Duration and attempt ranges are From/To int pairs that default to 0.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuizFilters
    {
        public long DomainID { get; set; }
        public string TopicIDs { get; set; }
        public string AssessmentIDs { get; set; }
        public string AuthorIDs { get; set; }
        public string QuestionBank { get; set; }
        public string QuestionCategoryIDs { get; set; }
        public string QuestionComplexityIDs { get; set; }
        public string ScoreDisplayType { get; set; }
        /// <summary>
        /// Passing bounds are strings, unlike the int duration and attempt ranges below.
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
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int DurationFrom { get; set; }
        public int DurationTo { get; set; }
        public int AttemptsFrom { get; set; }
        public int AttemptsTo { get; set; }
    }
}
