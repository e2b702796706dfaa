/*
 * Identifies one decision tree by Guid and name within a topic, training and category, with a
 * script file path and search keywords as text.
 */
using System;

namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTree
    {
        public long TopicID { get; set; }
        public long TrainingID { get; set; }
        public long CategoryID { get; set; }
        public Guid DecisionTreeCode { get; set; }
        public string DecisionTreeName { get; set; }
        public string JSFilePath { get; set; }
        public string SearchKeywords { get; set; }
    }
}
