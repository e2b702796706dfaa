/*
 * Accept or reject action on a training batch; nominatedUsers_ID is one string rather than a list,
 * so any set of users travels packed in it.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsAcceptReject
    {
        public long domainID { get; set; }
        public long trainingBatch_ID { get; set; }
        public string actionBy { get; set; }
        public string action { get; set; }
        public string nominationType { get; set; }
        public string reservation { get; set; }
        public string nominatedUsers_ID { get; set; }
        public string reason { get; set; }
    }
}
