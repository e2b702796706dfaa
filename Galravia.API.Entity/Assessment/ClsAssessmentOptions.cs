/*
 * Describes one option of a question: text, image URL, isLeft and isAnswer flags, download and
 * attachment details, feedback, and answerList, a list of ClsAssessmentAnswer left and right
 * option id pairs.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentOptions
    {
        public long id { get; set; }
        public long questionId { get; set; }
        public string name { get; set; }
        public bool isLeft { get; set; }
        public string imgUrl { get; set; }
        public bool isAnswer { get; set; }
        public bool IsAllowDownload { get; set; }
        public string optionAttachName { get; set; }
        public string optionsFeedback { get; set; }
        public List<ClsAssessmentAnswer> answerList { get; set; }
    }
}
