/*
 * Invites users to a forum, with all the user IDs passed as one string.
 */
namespace Galravia.API.Entity.Forum
{
    public class InviteRequestBO
    {
        public long Ref_Forum_Id { get; set; }
        public string userIds { get; set; }
        public long CreatedBy { get; set; }
        public long Ref_Domain_Id { get; set; }
    }
}
