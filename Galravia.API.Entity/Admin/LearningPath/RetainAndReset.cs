/*
 * Holds a retain flag, a reset option string and an int ActiveFlag.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class RetainAndReset
    {
        public bool Retain { get; set; }
        public string ResetOption { get; set; }
        public int ActiveFlag { get; set; }
    }
}
