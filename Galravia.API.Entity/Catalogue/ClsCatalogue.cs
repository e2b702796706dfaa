/*
 * Bundles three catalogue result lists: courses, assessments and learning paths. Each list stays
 * null until it is assigned.
 */
using Galravia.API.Entity.Assessment;
using System.Collections.Generic;

namespace Galravia.API.Entity.Catalogue
{
    public class ClsCatalogue
    {
        public List<CourseInfo> courses { get; set; }
        public List<ClsAssessment> assessmentList { get; set; }
        public List<ClsLearningPath> LearningPath { get; set; }
    }
}
