/*
 * Holds one chart entry: an assessment label, an integer value and a colour string.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsAssessReport
    {
        public string UserAssessment { get; set; }
        public int value { get; set; }
        public string color { get; set; }
    }
}
