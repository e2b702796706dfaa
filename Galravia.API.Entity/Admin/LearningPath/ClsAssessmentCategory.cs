namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsAssessmentCategory
    {
        public long categoryID { get; set; }
        public string questionBankName { get; set; }
        public int noOfQuestions { get; set; }
    }
}
