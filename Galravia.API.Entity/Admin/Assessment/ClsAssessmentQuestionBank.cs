/*
 * Names a question bank in a domain together with an action string.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentQuestionBank
    {
        public long DomainID { get; set; }
        public string QuestionBankName { get; set; }
        public string Action { get; set; }
    }
}
