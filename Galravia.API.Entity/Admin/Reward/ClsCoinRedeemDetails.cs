/*
 * Describes one coin redemption by a user in a domain: type, int coin count, comment and an
 * invoice path string.
 */
namespace Galravia.API.Entity.Admin.Reward
{
    public class ClsCoinRedeemDetails
    {
        public long Ref_Domain_ID { get; set; }
        public long Ref_User_ID { get; set; }
        public string RedeemType { get; set; }
        public int CoinRedeem { get; set; }
        public string Comment { get; set; }
        public string InvoicePath { get; set; }
    }
}
