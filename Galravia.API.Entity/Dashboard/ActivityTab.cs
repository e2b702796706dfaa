/*
 * Holds five independent boolean switches, one each for elearn, assessment, classroom training,
 * overall and usability; all of them default to false.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ActivityTab
    {
        public bool elearn { get; set; }
        public bool assessment { get; set; }
        public bool classroomtraining { get; set; }
        public bool overall { get; set; }
        public bool usability { get; set; }
    }
}
