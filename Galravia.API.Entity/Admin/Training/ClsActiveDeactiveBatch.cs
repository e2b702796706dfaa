/*
 * Request to apply an Action to a set of training batches in a domain, with a cancellation reason
 * and a response string.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsActiveDeactiveBatch
    {
        public long domainID { get; set; }
        public string trainingBatchIDs { get; set; }
        public string Action { get; set; }
        public string cancellationReason { get; set; }
        public string response { get; set; }
    }
}
