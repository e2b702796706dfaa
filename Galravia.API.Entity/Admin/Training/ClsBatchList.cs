using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Training
{
    /// <summary>
    /// One training batch row for listing: identity and type, training, category and trainer names,
    /// session details as strings, feedback, QR, cancellation, status and audit fields, plus a
    /// timing list.
    /// </summary>
    public class ClsBatchList
    {
        public long TrainingBatchID { get; set; }
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string TraininBatchType { get; set; }
        public string TrainingType { get; set; }
        public string CategoryName { get; set; }
        public string TrainingName { get; set; }
        public string TrainerName { get; set; }
        public bool IsTrainingMandatory { get; set; }
        public string TrainingSession { get; set; }
        public int TrainingSessionOrder { get; set; }
        public string venue { get; set; }
        public string sessionName { get; set; }
        public string sessionStartDate { get; set; }
        public string sessionStartTime { get; set; }
        public string sessionEndDate { get; set; }
        public string sessionEndTime { get; set; }
        public string InitiateFeedbackOn { get; set; }
        public string FeedBackStatus { get; set; }
        public string QrCodeFilePath { get; set; }
        public string CancellationReason { get; set; }
        /// <summary>
        /// A string, unlike the boolean flags elsewhere, so its values are text rather than true or
        /// false.
        /// </summary>
        public string BatchActive { get; set; }
        public string BatchStatus { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        /// <summary>
        /// Holds ClsTrainingBatchTimingAndTrainer items, not the ClsTrainingBatchTiming type that
        /// ClsTrainingBatch uses, and stays null until assigned.
        /// </summary>
        public List<ClsTrainingBatchTimingAndTrainer> batchTiming { get; set; }
    }
}
