/*
 * Learning simulation report filters: topic, learning path, category, training and venue IDs plus
 * an assigned date, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLearningSimulationReportFilters : ClsCommonReportFilters
    {
        public string TopicIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string AssignedDate { get; set; }
        public string CategoryIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string VenueIDs { get; set; }
    }
}
