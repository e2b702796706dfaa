/*
 * Has the same four members as CopyCourseLanguageVO but is a distinct type, so neither converts to
 * the other implicitly.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CopyCourseVO
    {
        public Guid CourseCode { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string CourseName { get; set; }
        public string LanguageCode { get; set; }
    }
}
