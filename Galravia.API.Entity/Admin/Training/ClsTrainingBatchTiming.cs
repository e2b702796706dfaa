/*
 * Carries one scheduled session of a training batch: venue detail, start and end as separate date
 * and time values, attendance window hours, assessment ids, meeting links and passwords, and the
 * assigned trainers as a list of ClsTrainingBatchTrainer.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchTiming
    {
        public long timing_ID { get; set; }
        public long venueDetail_ID { get; set; }
        public string sessionName { get; set; }
        public DateTime sessionStartDate { get; set; }
        /// <summary>
        /// Start and end are each split across a date and a time DateTime, and an unset one
        /// defaults to DateTime.MinValue.
        /// </summary>
        public DateTime sessionStartTime { get; set; }
        public DateTime sessionEndDate { get; set; }
        public DateTime sessionEndTime { get; set; }
        public int attendanceBeforeHours { get; set; }
        public int attendanceAfterHours { get; set; }
        public string pre_Assessment_ID { get; set; }
        public string post_Assessment_ID { get; set; }
        public string hostUrl { get; set; }
        public string joinUrl { get; set; }
        public string attendeePassword { get; set; }
        public string moderatorPassword { get; set; }
        public string extra { get; set; }
        public List<ClsTrainingBatchTrainer> batchTrainer { get; set; }
    }
}
