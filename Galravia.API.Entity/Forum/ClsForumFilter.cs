/*
 * Filters forums by domain and a single string of forum IDs.
 */
namespace Galravia.API.Entity.Forum
{
    public class ClsForumFilter
    {
        public long DomainID { get; set; }
        public string Ref_Forum_IDs { get; set; }
    }
}
