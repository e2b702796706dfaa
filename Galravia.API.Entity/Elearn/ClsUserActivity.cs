/*
 * Holds one user's activity on a content item, keyed by a numeric contentId and an email. The
 * score, status, access time and dates are strings.
 */
namespace Galravia.API.Entity.Elearn
{
    public class ClsUserActivity
    {
        public long contentId { get; set; }
        public string userEmail { get; set; }
        public string score { get; set; }
        public string status { get; set; }
        public string totalAccessTime { get; set; }
        public string completedOn { get; set; }
        public string lastAccessedOn { get; set; }
    }
}
