/*
 * Pairs a string tree id with a domain id.
 */
namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsDecisionTreeNodeRequest
    {
        public string TreeId { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
