/*
 * Holds one row per team member and course: user code, email and name, with the course's score,
 * status and dates, all as preformatted strings.
 */
namespace Galravia.API.Entity.Elearn
{
    public class ClsTeamPendingMandatoryCourses
    {
        public string userCode { get; set; }
        public string userEmail { get; set; }
        public string userName { get; set; }
        public string courseName { get; set; }
        public string score { get; set; }
        public string status { get; set; }
        public string lastAccessedOn { get; set; }
        public string assignmentDate { get; set; }
    }
}
