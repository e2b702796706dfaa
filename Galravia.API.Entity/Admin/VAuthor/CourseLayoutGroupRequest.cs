/*
 * Wraps one CourseLayoutGroup with the domain and acting user.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLayoutGroupRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CourseLayoutGroup objCourseLayoutGroup { get; set; }
    }
}
