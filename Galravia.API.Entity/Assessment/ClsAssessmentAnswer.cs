/*
 * Pairs one left option id with one right option id.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentAnswer
    {
        public long leftOptionId { get; set; }
        public long rightOptionId { get; set; }
    }
}
