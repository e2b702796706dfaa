using System;

namespace Galravia.API.Entity.Admin.Training
{
    /// <summary>
    /// One row of a batch list, keyed by batch and timing ids. It carries display names for
    /// category, training, venue, session, trainer and provider, the schedule as four DateTime
    /// values, a recording URL, and status text.
    /// </summary>
    public class ClsVirtualClassRoomBatchList
    {
        public long TrainingBatchID { get; set; }
        public long TBTimingID { get; set; }
        public string BatchID { get; set; }
        public string CategoryName { get; set; }
        public string TrainingName { get; set; }
        public string VenueName { get; set; }
        public string SessionName { get; set; }
        public string TrainerName { get; set; }
        public string ProviderName { get; set; }
        public string TrainingSession { get; set; }
        public DateTime SessionStartDate { get; set; }
        public DateTime SessionStartTime { get; set; }
        public DateTime SessionEndDate { get; set; }
        public DateTime SessionEndTime { get; set; }
        public string RecordingFileUrl { get; set; }
        public string BatchStatus { get; set; }
        /// <summary>
        /// BatchActive is a string rather than a bool, so its values are not limited to true and
        /// false.
        /// </summary>
        public string BatchActive { get; set; }
    }
}
