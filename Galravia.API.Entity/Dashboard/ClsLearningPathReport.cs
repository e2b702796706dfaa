/*
 * Holds one chart entry: a learning-path label, an integer value and a colour string.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsLearningPathReport
    {
        public string UserLearningPath { get; set; }
        public int value { get; set; }
        public string color { get; set; }
    }
}
