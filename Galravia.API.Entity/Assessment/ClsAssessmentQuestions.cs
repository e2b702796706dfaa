/*
 * Describes one question: type, category and complexity ids, text, image and instructions, WPM and
 * accuracy values, option counts and shuffling, score, length and time limits, feedback text, and
 * nested attachments, type entries and options.
 */
using Galravia.API.Entity.Admin.Assessment;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentQuestions
    {
        /// <summary>
        /// The question type appears three ways, as questionTypeId, this type string and the
        /// questionType list; this class does not keep them in step.
        /// </summary>
        public long id { get; set; }
        public long questionTypeId { get; set; }
        public long categoryId { get; set; }
        public long complexityId { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public string questionimage { get; set; }
        public string description { get; set; }
        public string instruction { get; set; }
        public int questionWPM { get; set; }
        public int questionAccuracy { get; set; }
        public int noOfOptions { get; set; }
        public int noOfRightOptions { get; set; }
        public bool shuffleOptions { get; set; }
        public int score { get; set; }
        public string columnType { get; set; }
        /// <summary>
        /// Plain ints with no range check here, so a minimum above the maximum is not rejected by
        /// this class.
        /// </summary>
        public int Question_minLength { get; set; }
        public int Question_maxLength { get; set; }
        public int Question_time { get; set; }
        public bool IsAllowDownload { get; set; }
        public string questionAttachName { get; set; }
        public string correctlyAnsweredFeedback { get; set; }
        public string incorrectlyAnsweredFeedback { get; set; }
        public List<ClsAssessmentQuestionAttachment> attachment { get; set; }
        public List<ClsAssessmentQuestionType> questionType { get; set; }
        public List<ClsAssessmentOptions> options { get; set; }
    }
}
