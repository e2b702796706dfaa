/*
 * One user's attendance on one batch session: user code, email and name, session order, a training
 * date string and attendance status text.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchAttendanceStatus
    {
        public string UserCode { get; set; }
        public string UserEmail { get; set; }
        public string UserName { get; set; }
        public int SessionOrderNo { get; set; }
        public string DateOfTraining { get; set; }
        public string AttendanceStatus { get; set; }
    }
}
