/*
 * One coin entry of a reward: domain, reward and coin IDs, a title, an int coin amount and an
 * active flag.
 */
namespace Galravia.API.Entity.Admin.Reward
{
    public class ClsCoinDetails
    {
        public long DomainID { get; set; }
        public long Ref_Reward_ID { get; set; }
        public long Ref_Coin_ID { get; set; }
        public string CoinTitle { get; set; }
        public int Coin { get; set; }
        public bool ActiveFlag { get; set; }
    }
}
