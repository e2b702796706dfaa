/*
 * Records one user's attendance for a training batch, with the attendance held as text.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class UserTrainingAttendance
    {
        public long DomainID { get; set; }
        public long TrainingBatchID { get; set; }
        public string UserCode { get; set; }
        public string UserAttendance { get; set; }
    }
}
