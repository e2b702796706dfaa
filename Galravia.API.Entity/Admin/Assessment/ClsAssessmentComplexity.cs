/*
 * Pairs a nullable complexity id and a bank name with a question count.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentComplexity
    {
        public long? complexityID { get; set; }
        public string questionBankName { get; set; }
        public int noOfQuestions { get; set; }
    }
}
