/*
 * Pairs a response text with a list of step questions that is null until set.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathResponse
    {
        public string Response { get; set; }
        public List<ClsStepsQuestionList> QuestionList { get; set; }
    }
}
