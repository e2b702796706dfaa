/*
 * Request for an action on rewards in a domain, naming point and coin IDs as strings.
 */
namespace Galravia.API.Entity.Admin.Reward
{
    public class ClsManageReward
    {
        public long DomainID { get; set; }
        public string PointIDs { get; set; }
        public string Action { get; set; }
        public string CoinIDs { get; set; }
    }
}
