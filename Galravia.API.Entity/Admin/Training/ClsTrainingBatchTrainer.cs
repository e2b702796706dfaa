/*
 * Holds one trainer's assignment to a batch session: identity, type, status text with an optional
 * rejection reason, an accept count and an auto-accept flag.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchTrainer
    {
        public long trainer_ID { get; set; }
        public string trainerName { get; set; }
        public string trainerType { get; set; }
        public string trainerStatus { get; set; }
        public string rejectionReason { get; set; }
        public int noTrainerAccept { get; set; }
        public bool isAutoAccept { get; set; }
    }
}
