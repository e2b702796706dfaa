/*
 * Flat row for one training batch session in which only Ref_TrainingBatch_ID is numeric; every
 * date, time and status, SessionStartDate and StartTime included, is a string, so its format is
 * whatever the filler supplies.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsTrainingObjects
    {
        public long Ref_TrainingBatch_ID { get; set; }
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string TrainingName { get; set; }
        public string CategoryName { get; set; }
        public string SessionName { get; set; }
        public string SessionStartDate { get; set; }
        public string StartTime { get; set; }
        public string SessionEndDate { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// UserStatus and ManagerStatus are separate strings with no shared set of values defined
        /// here.
        /// </summary>
        public string UserStatus { get; set; }
        public string ManagerStatus { get; set; }
        public string TrainingFor { get; set; }
        public string ProviderName { get; set; }
    }
}
