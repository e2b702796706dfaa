/*
 * One forum hit in a global search, where the member and post totals are strings, not numbers.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsForumObjects
    {
        public long Ref_Forum_ID { get; set; }
        public string ForumName { get; set; }
        public string Topic_Name { get; set; }
        public string TotalMembers { get; set; }
        public string TotalPost { get; set; }
        public string Filepath { get; set; }
        public bool IsCourseAffiliated { get; set; }
    }
}
