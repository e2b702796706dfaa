/*
 * Pairs a complexity id with a question bank name and a question count.
 */
namespace Galravia.API.Entity.Assessment
{
    public class Complexity
    {
        public long complexityID { get; set; }
        public string questionBankName { get; set; }
        public int noOfQuestions { get; set; }
    }
}
