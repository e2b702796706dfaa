/*
 * One point entry of a reward: domain, reward and point IDs, a title, an int PointNo and an active
 * flag.
 */
namespace Galravia.API.Entity.Admin.Reward
{
    public class ClsPointDetails
    {
        public long DomainID { get; set; }
        public long Ref_Reward_ID { get; set; }
        public long Ref_Point_ID { get; set; }
        public string PointTitle { get; set; }
        public int PointNo { get; set; }
        public bool ActiveFlag { get; set; }
    }
}
