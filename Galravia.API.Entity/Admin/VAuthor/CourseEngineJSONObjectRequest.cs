/*
 * Wraps one CourseEngineJSONObject with the acting user code.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseEngineJSONObjectRequest
    {
        public string UserCode { get; set; }
        public CourseEngineJSONObject objCourseEngineJSONObject { get; set; }
    }
}
