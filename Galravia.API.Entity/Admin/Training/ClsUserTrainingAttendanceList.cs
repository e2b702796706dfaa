/*
 * Wraps a list of UserTrainingAttendance rows as one object.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsUserTrainingAttendanceList
    {
        public List<UserTrainingAttendance> UserTrainingAttendance { get; set; }
    }
}
