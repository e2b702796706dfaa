/*
 * Full question record within a domain, bundling text, image, instruction, feedback, type,
 * complexity, proficiency, marks and tags with lists of options, categories, competencies and
 * attachments; ClsQuestionsList carries many of these. Timing, length and typing limits and
 * topicID are nullable, so null marks a setting that was not given, unlike the plain ints in
 * ClsQuestionsAndQuestionBank. questionsID and questionID are two separate longs.
 */
using Galravia.API.Entity.Admin.Master;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class Question
    {
        public long questionsID { get; set; }
        public string questionBankName { get; set; }
        public long questionID { get; set; }
        public int? questionMaxLength { get; set; }
        public int? questionMinLength { get; set; }
        public int? questionTime { get; set; }
        public bool? IsAllowDownload { get; set; }
        public long domainID { get; set; }
        public long? topicID { get; set; }
        public string question { get; set; }
        public string questionImage { get; set; }
        public string questionAttachName { get; set; }
        public string questionInstruction { get; set; }
        public string correctAnsweredFeedback { get; set; }
        public string inCorrectAnsweredFeedback { get; set; }
        public string questionType { get; set; }
        public string complexity { get; set; }
        public string proficiency { get; set; }
        public string questionTags { get; set; }
        public string questionMarks { get; set; }
        public string randomizeOptions { get; set; }
        public string alternateText { get; set; }
        public string mtcType { get; set; }
        public int? questionWPM { get; set; }
        public int? questionAccuracy { get; set; }
        public List<ClsOptions> options { get; set; }
        /// <summary>
        /// ClsCategory comes from the Master namespace imported above, not from ClsQueCategory.
        /// </summary>
        public List<ClsCategory> category { get; set; }
        public List<ClsQuestionCompetency> competency { get; set; }
        public List<ClsAttachment> attachment { get; set; }
    }
}
