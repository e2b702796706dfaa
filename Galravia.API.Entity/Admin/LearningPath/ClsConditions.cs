/*
 * Pairs a condition text with its type text.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsConditions
    {
        public string Conditions { get; set; }
        public string ConditionsType { get; set; }
    }
}
