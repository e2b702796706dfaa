/*
 * One participant's attendance for a timing; statuses, attendance and both feedback fields are
 * strings, with userID and timing_ID the only numbers.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsParticipantsForAttendance
    {
        public long userID { get; set; }
        public string userName { get; set; }
        public string userStatus { get; set; }
        public string managerStatus { get; set; }
        public long timing_ID { get; set; }
        public string userAttendance { get; set; }
        public string trainerFeedback { get; set; }
        public string userFeedback { get; set; }
        public string userCode { get; set; }
    }
}
