/*
 * Records, for one question, an option id and the option id selected against it.
 */
namespace Galravia.API.Entity.Assessment
{
    public class MatchTheColumn
    {
        public string questionId { get; set; }
        public string optionId { get; set; }
        public string selectedOptionId { get; set; }
    }
}
