/*
 * Carries a domain id with all the nodes held in one string rather than a list.
 */
namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsAdminInputDecisionTrees
    {
        public string Nodes { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
