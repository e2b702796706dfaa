/*
 * Holds a course's ID, a topic ID and the course name, with three yes/no flags for visibility,
 * activity and expiry.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourseNameList
    {
        public long ref_CourseID { get; set; }
        public long topicID { get; set; }
        public string courseName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpired { get; set; }
    }
}
