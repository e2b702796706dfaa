/*
 * Holds one chart entry: a course label, an integer value and a colour string.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsElearnReport
    {
        public string UserCourse { get; set; }
        public int value { get; set; }
        public string color { get; set; }
    }
}
