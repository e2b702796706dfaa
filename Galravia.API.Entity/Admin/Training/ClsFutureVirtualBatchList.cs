/*
 * A future virtual batch row: batch and provider IDs, batch code and name, training and trainer
 * names and a training date string.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsFutureVirtualBatchList
    {
        public long TrainingBatchID { get; set; }
        public long ProviderID { get; set; }
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string TrainingName { get; set; }
        public string TrainerName { get; set; }
        public string TrainingDate { get; set; }
    }
}
