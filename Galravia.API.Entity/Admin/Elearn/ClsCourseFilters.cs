/*
 * Holds the filter criteria for a course search in a domain. Most criteria, including yes-or-no
 * ones such as Catalogue and Mandatory, are strings, so a null value stays distinct from any value
 * and the reader decides what it means.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourseFilters
    {
        public long DomainID { get; set; }
        /// <summary>
        /// Plural id fields each hold several ids in one string, and this class does not fix the
        /// separator.
        /// </summary>
        public string TopicIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string ProviderIDs { get; set; }
        public string CourseType { get; set; }
        public string CourseIDs { get; set; }
        public string RefCourseIDs { get; set; }
        public string AuthorIDs { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
        public string LearningInterventionGroupIDs { get; set; }
        public string Level { get; set; }
        public string Catalogue { get; set; }
        public string Mandatory { get; set; }
        public string CertificateAvailable { get; set; }
        public string CourseStatus { get; set; }
        public string Keywords { get; set; }
        public string Orientation { get; set; }
        public string Compatibility { get; set; }
        public string Rating { get; set; }
        public string ManagerFeedback { get; set; }
        public string UserFeedback { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// Duration bounds are ints that default to 0, so a reader cannot tell an unset bound from
        /// zero.
        /// </summary>
        public int DurationFrom { get; set; }
        public int DurationTo { get; set; }
    }
}
