/*
 * Holds one question row as four strings, listed under ClsAssessmentResponse.QuestionList for a
 * response.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentQuestionList
    {
        public string Step { get; set; }
        public string Question { get; set; }
        public string Category { get; set; }
        public string Complexity { get; set; }
    }
}
