/*
 * Holds one chart entry: a training label, an integer value and a colour string.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsTrainingReport
    {
        public string UserTrainings { get; set; }
        public int value { get; set; }
        public string color { get; set; }
    }
}
