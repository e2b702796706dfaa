/*
 * Bundles one CourseTemplate with the domain id and user code sent alongside it.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseTemplateRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CourseTemplate objCourseTemplate { get; set; }
    }
}
