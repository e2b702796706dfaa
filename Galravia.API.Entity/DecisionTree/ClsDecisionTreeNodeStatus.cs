/*
 * Records one user's state on a tree node within a timeline: expand, like and bookmark flags, plus
 * a status, comments and an action, the last three as free text.
 */
using System;

namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTreeNodeStatus
    {
        public long domainId { get; set; }
        public long userId { get; set; }
        public long timelineId { get; set; }
        public Guid treeNodeCode { get; set; }
        public bool isExpand { get; set; }
        public bool isLiked { get; set; }
        public bool isBookmarked { get; set; }
        public string nodeStatus { get; set; }
        public string comments { get; set; }
        public string action { get; set; }
    }
}
