/*
 * Same six string properties as ClsPostElearn, isAcctive included, declared in the same order.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsPreElearn
    {
        public string Name { get; set; }
        public string ExpiryDate { get; set; }
        public string Score { get; set; }
        public string Status { get; set; }
        public string isAcctive { get; set; }
        public string Url { get; set; }
    }
}
