/*
 * One row pairing a step with a question, its category and complexity, all as strings.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsStepsQuestionList
    {
        public string Step { get; set; }
        public string Question { get; set; }
        public string Category { get; set; }
        public string Complexity { get; set; }
    }
}
