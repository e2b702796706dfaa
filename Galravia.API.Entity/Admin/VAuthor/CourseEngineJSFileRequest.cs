/*
 * Wraps one CourseEngineJSFile with the acting user code.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseEngineJSFileRequest
    {
        public string UserCode { get; set; }
        public CourseEngineJSFile objCourseEngineJSFile { get; set; }
    }
}
