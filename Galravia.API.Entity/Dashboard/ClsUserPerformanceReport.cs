/*
 * Groups four chart entry lists (elearn, assessment, training and learning path) into one object.
 * Each list is null until it is assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Dashboard
{
    public class ClsUserPerformanceReport
    {
        public List<ClsElearnReport> Elearn { get; set; }
        public List<ClsAssessReport> Assess { get; set; }
        public List<ClsTrainingReport> Training { get; set; }
        public List<ClsLearningPathReport> LearningPath { get; set; }
    }
}
