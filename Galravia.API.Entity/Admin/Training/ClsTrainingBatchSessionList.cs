/*
 * One session of a training batch with venue and trainer names, order, start and end, duration,
 * present and absent counts, and lists of pre- and post-assessment statuses.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchSessionList
    {
        public long SessionID { get; set; }
        public string SessionName { get; set; }
        public string VenueName { get; set; }
        public string TrainerName { get; set; }
        public int SessionOrderNo { get; set; }
        /// <summary>
        /// Start and end dates are DateTime while the times beside them are strings, so a full
        /// start moment needs both combined.
        /// </summary>
        public DateTime SessionStartDate { get; set; }
        public string SessionStartTime { get; set; }
        public DateTime SessionEndDate { get; set; }
        public string SessionEndTime { get; set; }
        public int Duration { get; set; }
        public int UserAbsentCount { get; set; }
        public int UserPresentCount { get; set; }
        public List<ClsTrainingBatchAssessmentStatus> preAssessments { get; set; }
        public List<ClsTrainingBatchAssessmentStatus> postAssessments { get; set; }
    }
}
