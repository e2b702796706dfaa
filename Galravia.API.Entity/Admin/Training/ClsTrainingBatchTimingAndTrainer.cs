/*
 * Pairs a session timing id with its session name, nothing more.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchTimingAndTrainer
    {
        public long timing_ID { get; set; }
        public string sessionName { get; set; }
    }
}
