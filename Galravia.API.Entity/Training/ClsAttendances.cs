/*
 * A session timing with its dates and times as strings and the participant rows under attendances,
 * a list that is null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Training
{
    public class ClsAttendances
    {
        public string Name { get; set; }
        public long timing_ID { get; set; }
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public string EndDate { get; set; }
        public string EndTime { get; set; }
        public List<ClsParticipantsForAttendance> attendances { get; set; }
    }
}
