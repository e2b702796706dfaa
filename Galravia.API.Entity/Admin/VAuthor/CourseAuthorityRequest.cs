/*
 * Inherits RequestInfo's members and adds a course, a learning standard, a language and a
 * CourseAuthority payload.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseAuthorityRequest : Galravia.API.Entity.RequestInfo
    {
        public Guid CourseCode { get; set; }
        public string LearningStandard { get; set; }
        public string LanguageCode { get; set; }
        public CourseAuthority objCourseAuthority { get; set; }
    }
}
