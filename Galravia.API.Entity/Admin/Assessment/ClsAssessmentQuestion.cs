/*
 * Holds one question of an assessment, with its bank, category and complexity given by name rather
 * than by id.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentQuestion
    {
        public long questionsID { get; set; }
        public string question { get; set; }
        public string questionBankName { get; set; }
        public string categoryName { get; set; }
        public string complexityName { get; set; }
    }
}
