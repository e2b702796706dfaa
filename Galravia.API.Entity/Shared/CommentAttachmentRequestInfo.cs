/*
 * Request wrapper: domain id and UserCode around one CommentAttachmentInfo, which stays null
 * unless set.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentAttachmentRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CommentAttachmentInfo objCommentAttachmentInfo { get; set; }
    }
}
