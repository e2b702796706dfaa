/*
 * Plain data holder pairing a campaign and domain id with a long Count and a string ThreadID.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class CampaingThreadCount
    {
        public long Id { get; set; }
        public long Count { get; set; }
        public long Campaign_ID { get; set; }
        public string Name { get; set; }
        public string ThreadID { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
