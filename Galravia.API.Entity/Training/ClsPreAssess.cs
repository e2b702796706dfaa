/*
 * Same properties as ClsPostAssess with Status and Availibility declared in swapped order; all
 * dates and scores are strings.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsPreAssess
    {
        public long ID { get; set; }
        public long TopicID { get; set; }
        public long TimingID { get; set; }
        public string Name { get; set; }
        public string ExpiryDate { get; set; }
        public string Status { get; set; }
        public string Availibility { get; set; }
        public string Score { get; set; }
    }
}
