/*
 * Competency entry for a question with its parent name; isQuestionCompetency is a string, not a
 * bool.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuestionCompetency
    {
        public string pearntCompetencyName { get; set; }
        public string competencyName { get; set; }
        public string isQuestionCompetency { get; set; }
    }
}
