/*
 * Describes a whole decision tree with a name, identifier, optional topic, category and training
 * ids, search keywords, and its top-level nodes.
 */
namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsAdminDecisionTrees
    {
        public string id { get; set; }
        public string name { get; set; }
        public string identifier { get; set; }
        /// <summary>
        /// Nullable, so a tree can lack a topic, category or training link.
        /// </summary>
        public long? Ref_Topic_ID { get; set; }
        public long? Ref_Category_Id { get; set; }
        public long? Ref_Training_Id { get; set; }
        public string searchKeywords { get; set; }
        public List<Node> nodes { get; set; }
    }
}
