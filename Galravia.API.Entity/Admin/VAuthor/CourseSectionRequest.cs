/*
 * A request about a section of a course. SectionId here is a string while CourseSection.SectionId
 * is a long, and the two do not convert implicitly.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseSectionRequest
    {
        public Guid CourseCode { get; set; }
        public string SectionId { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string LanguageCode { get; set; }
        public string UserCode { get; set; }
        public CourseSection objCourseSection { get; set; }
    }
}
