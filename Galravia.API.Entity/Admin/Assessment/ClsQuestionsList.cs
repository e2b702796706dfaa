/*
 * Wraps a list of Question objects so they travel as one body.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuestionsList
    {
        public List<Question> questions { get; set; }
    }
}
