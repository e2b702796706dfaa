/*
 * Carries a domain, a poster ID, a post ID, the logged-in user ID and a flag.
 */
namespace Galravia.API.Entity.Admin.Forum
{
    public class adminForumPostRequestModel
    {
        public long Ref_Domain_id { get; set; }
        public long Posted_by { get; set; }
        public long Ref_Post_ID { get; set; }
        public long loggedUserId { get; set; }
        public string Flag { get; set; }
    }
}
