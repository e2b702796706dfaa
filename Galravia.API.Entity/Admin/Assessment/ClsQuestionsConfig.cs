/*
 * Rule for selecting questions: an int selection, two condition strings, and lists of
 * ClsAssessmentCategory and ClsAssessmentComplexity.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuestionsConfig
    {
        public int selection { get; set; }
        public string condition { get; set; }
        public string leftCondition { get; set; }
        public List<ClsAssessmentCategory> category { get; set; }
        public List<ClsAssessmentComplexity> complexity { get; set; }
    }
}
