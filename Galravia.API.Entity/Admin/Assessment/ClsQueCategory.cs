/*
 * Wraps a single category id so a question can carry a list of them, as
 * ClsQuestionsAndQuestionBank.category does.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQueCategory
    {
        public long categoryID { get; set; }
    }
}
