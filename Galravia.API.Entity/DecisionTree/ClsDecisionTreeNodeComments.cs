/*
 * Holds one comment with its date and its time kept as separate strings.
 */
namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTreeNodeComments
    {
        public string Comment { get; set; }
        public string CommentDate { get; set; }
        public string CommentTime { get; set; }
    }
}
