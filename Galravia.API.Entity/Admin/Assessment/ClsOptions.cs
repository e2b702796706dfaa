/*
 * One answer choice of a question, used by both Question.options and
 * ClsQuestionsAndQuestionBank.options. Besides its own text, feedback, image and right-answer flag
 * it can hold a nested list of ClsMatchTheOption, and isLeftOption places it on the left or right
 * side.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsOptions
    {
        public string option { get; set; }
        public string optionFeedback { get; set; }
        public string optionImage { get; set; }
        public bool rightanswer { get; set; }
        public bool isLeftOption { get; set; }
        public string optionalternateText { get; set; }
        public string alternateText { get; set; }
        public List<ClsMatchTheOption> matchTheOption { get; set; }
        /// <summary>
        /// Nullable, so null means not set, which differs from false.
        /// </summary>
        public bool? IsAllowDownload { get; set; }
        public string optionAttachName { get; set; }
    }
}
