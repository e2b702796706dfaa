/*
 * Records one answered question: its id, the chosen option id, and a list of Option entries.
 */
namespace Galravia.API.Entity.Assessment
{
    public class Answer
    {
        public string questionId { get; set; }
        public string selectedOptionID { get; set; }
        public List<Option> option { get; set; }
    }
}
