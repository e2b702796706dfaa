/*
 * Groups global search results into one list per object kind: e-learning, assessments, library
 * documents, learning paths, trainings, FAQs, posts and forums.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class ClsGlobalSearch
    {
        /// <summary>
        /// No list has an initializer, so any list stays null until it is assigned.
        /// </summary>
        public List<ClsElearnObjects> ElearnObjects { get; set; }
        public List<ClsAssessmentObjects> AssessmentObjects { get; set; }
        public List<ClsLibraryObjects> LibraryObjects { get; set; }
        public List<ClsLearningPathObjects> LearningPathObjects { get; set; }
        public List<ClsTrainingObjects> TrainingObjects { get; set; }
        public List<ClsFAQObjects> FAQObjects { get; set; }
        public List<ClsPostObjects> PostObjects { get; set; }
        public List<ClsForumObjects> ForumObjects { get; set; }
    }
}
