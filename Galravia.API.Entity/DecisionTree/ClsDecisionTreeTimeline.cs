/*
 * Holds one timeline entry for a user on a decision tree: a ticket number, time spent as a long,
 * and the timeline ID.
 */
namespace Galravia.API.Entity.DecisionTree
{
    public class ClsDecisionTreeTimeline
    {
        public long domainId { get; set; }
        public long userId { get; set; }
        public Guid dcisionTreeCode { get; set; }
        public string ticketNo { get; set; }
        public long timeSpent { get; set; }
        public long timelineId { get; set; }
    }
}
