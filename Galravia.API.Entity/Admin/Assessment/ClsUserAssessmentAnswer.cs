/*
 * Holds one right option id; lists of these sit in ClsUserAssessmentOptions.answerList.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentAnswer
    {
        public long rightOptionId { get; set; }
    }
}
