/*
 * Holds filter values: a code or ID and a name as text, with the category and training as longs.
 */
namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTreeFilters
    {
        public string ObjectCodeOrID { get; set; }
        public string ObjectName { get; set; }
        public long CategoryID { get; set; }
        public long TrainingID { get; set; }
    }
}
