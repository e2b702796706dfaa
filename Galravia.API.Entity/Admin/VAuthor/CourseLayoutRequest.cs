/*
 * Wraps one CourseLayout with the domain and acting user.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLayoutRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CourseLayout objCourseLayout { get; set; }
    }
}
