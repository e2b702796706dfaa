/*
 * Four display strings per activity; Time is text rather than a DateTime, so it stays exactly as
 * given.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserRecentActivities
    {
        public string UserName { get; set; }
        public string IconClass { get; set; }
        public string Description { get; set; }
        public string Time { get; set; }
    }
}
