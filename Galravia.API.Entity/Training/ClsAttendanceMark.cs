/*
 * Attendance marking for one session timing; participants is a single string, not a list.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsAttendanceMark
    {
        public long domainID { get; set; }
        public long trainingBatch_ID { get; set; }
        public long timing_ID { get; set; }
        public string participants { get; set; }
    }
}
