/*
 * Pairs a nullable category id and a bank name with an int question count, sequence and cut-off.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentCategory
    {
        public long? categoryID { get; set; }
        public string questionBankName { get; set; }
        public int noOfQuestions { get; set; }
        public int categorySequence { get; set; }
        public int categoryCutOff { get; set; }
    }
}
