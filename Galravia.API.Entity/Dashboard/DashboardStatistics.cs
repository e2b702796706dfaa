/*
 * Aggregates the dashboard: the ActivityTab switches, one OverallUserStatistics object, and one
 * per-domain list for each statistics type. Every member is a reference that starts null, so
 * readers must check each one before use.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Dashboard
{
    public class DashboardStatistics
    {
        public ActivityTab objActivityTab { get; set; }
        public OverallUserStatistics overallUser { get; set; }
        public List<OverallStatistics> Overall { get; set; }
        public List<ElearnStatistics> Elearn { get; set; }
        public List<AssessStatistics> Assess { get; set; }
        public List<LibraryStatistics> Library { get; set; }
        public List<LearningPathStatistics> LearningPath { get; set; }
        public List<ClassroomTrainingStatistics> ClassroomTraining { get; set; }
        public List<UsabilityStatistics> Usability { get; set; }
        public List<CommunicationStatistics> Communication { get; set; }
    }
}
