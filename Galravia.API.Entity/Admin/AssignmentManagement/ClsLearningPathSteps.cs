/*
 * One step of a learning path with number, hours, template, start and end times, user code and a
 * response string; the DateTime members read as MinValue when unset.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLearningPathSteps
    {
        public int stepNo { get; set; }
        public int hours { get; set; }
        public string template { get; set; }
        public DateTime stepStartDateTime { get; set; }
        public DateTime stepEndDateTime { get; set; }
        public string userCode { get; set; }
        public string response { get; set; }
    }
}
