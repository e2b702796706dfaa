/*
 * Holds a category's name, abbrivation, keys and description, plus question-bank fields.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsCategory
    {
        public string name { get; set; }
        public string abbrivation { get; set; }
        public long domainID { get; set; }
        public long categoryID { get; set; }
        public string categoryUseBy { get; set; }
        public string description { get; set; }
        public string response { get; set; }
        public string pearntCategoryName { get; set; }
        public string categoryName { get; set; }
        /// <summary>
        /// isQuestionCategory is a string, not a bool, and noOfQuestions is an int that is 0 when
        /// unset.
        /// </summary>
        public string isQuestionCategory { get; set; }
        public string questionBankName { get; set; }
        public int noOfQuestions { get; set; }
    }
}
