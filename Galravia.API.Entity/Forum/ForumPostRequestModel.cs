/*
 * Requests forum posts by domain, viewing user, poster and post ID.
 */
namespace Galravia.API.Entity.Forum
{
    public class ForumPostRequestModel
    {
        public long Ref_Domain_id { get; set; }
        public long loggedUserId { get; set; }
        public long Posted_by { get; set; }
        public long Ref_Post_ID { get; set; }
    }
}
