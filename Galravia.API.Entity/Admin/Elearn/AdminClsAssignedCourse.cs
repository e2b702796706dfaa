/*
 * Reports one assigned course with its status, assessment status, raw score, total access time and
 * last access date; every field except the numeric id is a string.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class AdminClsAssignedCourse
    {
        public long Ref_CourseID { get; set; }
        public string CourseName { get; set; }
        public string CourseID { get; set; }
        public string Course_Status { get; set; }
        public string Assessment_Status { get; set; }
        public string RawScore { get; set; }
        public string Total_AccessTime { get; set; }
        public string lastAccessedDate { get; set; }
    }
}
