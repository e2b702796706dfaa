/*
 * Posts a reply to the comment named by CommentCode, with the replying user and domain.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseCommentRepliesRequestInfo
    {
        public Guid CommentCode { get; set; }
        public string ReplyDescription { get; set; }
        public string UserCode { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
