/*
 * Holds a bookmark on one tree node, keyed by the tree and node Guids, with a name and a
 * description.
 */
using System;

namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTreeBookmarks
    {
        public Guid DecisionTreeCode { get; set; }
        public Guid TreeNodeCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
