/*
 * Five strings naming a question bank and its category, complexity, competency and proficiency;
 * all are text, not ids.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuestionBank
    {
        public string QuestionBank { get; set; }
        public string Category { get; set; }
        public string Complexity { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
    }
}
