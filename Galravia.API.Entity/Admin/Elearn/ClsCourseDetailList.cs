/*
 * Gives a read view of a course in which classification appears as display names rather than ids.
 * It adds the provider, content type, download URL and author, plus created-by and updated-by
 * names and dates, all held as strings.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourseDetailList
    {
        public long ref_Course_ID { get; set; }
        public string courseType { get; set; }
        public string categoryName { get; set; }
        public string topicName { get; set; }
        public string courseLevel { get; set; }
        public string language { get; set; }
        public string courseName { get; set; }
        public string courseID { get; set; }
        public string coursePath { get; set; }
        public string courseStartFile { get; set; }
        public string courseKeyword { get; set; }
        public string courseStartDate { get; set; }
        public string courseEndDate { get; set; }
        public int isScorm { get; set; }
        public int isRating { get; set; }
        public bool isVisible { get; set; }
        public bool isCatalogue { get; set; }
        /// <summary>
        /// A bool here, while the editable course class stores courseMandatory as an int.
        /// </summary>
        public bool courseMandatory { get; set; }
        public bool isMobile { get; set; }
        public bool isActive { get; set; }
        public long ref_Topic_ID { get; set; }
        public string providerName { get; set; }
        public string externalID { get; set; }
        public string contentType { get; set; }
        public string DownloadURL { get; set; }
        public float courseTime { get; set; }
        /// <summary>
        /// A float here but a decimal in the editable course class, so values copied between them
        /// can lose exact digits.
        /// </summary>
        public float manDays { get; set; }
        public string AuthorName { get; set; }
        public string CourseCreatedBy { get; set; }
        /// <summary>
        /// Created and updated dates are strings, so no format or time zone is enforced.
        /// </summary>
        public string CourseCreatedDate { get; set; }
        public string CourseUpdatedBy { get; set; }
        public string CourseUpdatedDate { get; set; }
    }
}
