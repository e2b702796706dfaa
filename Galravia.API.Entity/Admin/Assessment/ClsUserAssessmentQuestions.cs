/*
 * One question as delivered in a user's attempt, with display text, counts of options and right
 * options, a shuffle flag, score, time and length limits, and child lists of attachments, question
 * types and options. The children carry their own qid or questionId, so they can be matched back
 * to this id; reviewerScore is a string while score is an int.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentQuestions
    {
        public long id { get; set; }
        public long questionTypeId { get; set; }
        public string name { get; set; }
        public string questionimage { get; set; }
        public string description { get; set; }
        public string instruction { get; set; }
        public int noOfOptions { get; set; }
        public int noOfRightOptions { get; set; }
        public bool shuffleOptions { get; set; }
        public int score { get; set; }
        public string columnType { get; set; }
        public int Question_time { get; set; }
        public int Question_maxLength { get; set; }
        public int Question_minLength { get; set; }
        public string reviewerScore { get; set; }
        public List<ClsUserAssessmentQuestionAttachment> attachment { get; set; }
        public List<ClsUserAssessmentQuestionType> questionType { get; set; }
        public List<ClsUserAssessmentOptions> options { get; set; }
    }
}
