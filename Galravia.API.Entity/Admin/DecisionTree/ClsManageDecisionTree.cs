/*
 * Carries selected codes and an action key, with the domain id held as a string.
 */
namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsManageDecisionTree
    {
        public string selectedCodes { get; set; }
        public string actionKey { get; set; }
        public string Ref_Domain_ID { get; set; }
    }
}
