/*
 * Pairs an assessment id and a response string with a list of ClsAssessmentQuestionList rows,
 * which stays null until set.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentResponse
    {
        public long AssessmentID { get; set; }
        public string Response { get; set; }
        public List<ClsAssessmentQuestionList> QuestionList { get; set; }
    }
}
