/*
 * Holds one course row for a user: name, score, status, dates and a deep link, every field a
 * string.
 */
namespace Galravia.API.Entity.Elearn
{
    public class ClsUserMandatoryCourses
    {
        public string courseName { get; set; }
        public string score { get; set; }
        public string status { get; set; }
        public string lastAccessedOn { get; set; }
        public string assignmentDate { get; set; }
        public string deepLink { get; set; }
        public string completedOn { get; set; }
    }
}
