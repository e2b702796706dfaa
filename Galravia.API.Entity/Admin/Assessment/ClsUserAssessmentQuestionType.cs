/*
 * Same members as ClsAssessmentQuestionType, kept as a separate type for the question tree in
 * ClsUserAssessmentQuestions.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentQuestionType
    {
        public long qid { get; set; }
        public long id { get; set; }
        public string name { get; set; }
        public string answerType { get; set; }
    }
}
