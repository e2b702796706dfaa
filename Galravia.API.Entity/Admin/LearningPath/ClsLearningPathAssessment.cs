/*
 * Describes one assessment step in a learning path: topic, condition, image, preview and
 * certificate flags, duration, question and attempt counts, scoring and pass settings, feedback
 * texts, report options, question bank, and a question list with its configuration.
 */
using System.Collections.Generic;
using Galravia.API.Entity.Admin.Assessment;

namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathAssessment
    {
        public long assessID { get; set; }
        public long topicID { get; set; }
        public string condition { get; set; }
        public string imagePath { get; set; }
        public string imageName { get; set; }
        public bool isPreview { get; set; }
        public bool isCertificate { get; set; }
        public int duration { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Stored separately from questions, and nothing here checks that the two agree.
        /// </summary>
        public int noOfQuestions { get; set; }
        public int noOfAttempt { get; set; }
        public string scoreDisplayType { get; set; }
        /// <summary>
        /// A plain int with no range check here.
        /// </summary>
        public int passignScore { get; set; }
        public string passFeedback { get; set; }
        public string failFeedback { get; set; }
        public bool isRepeatAllowed { get; set; }
        public bool isShowReport { get; set; }
        public string report { get; set; }
        public string questionBankName { get; set; }
        public bool isCompetencyBasedQuestion { get; set; }
        public List<ClsAssessmentQuestion> questions { get; set; }
        public List<ClsQuestionsConfig> assessmentConfig { get; set; }
    }
}
