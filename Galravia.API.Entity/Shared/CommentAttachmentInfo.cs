/*
 * One attachment on a comment, tied to it by CommentId; both ids are longs that default to 0.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentAttachmentInfo
    {
        public long CommentId { get; set; }
        public string AttachmentName { get; set; }
        public string AttachmentPath { get; set; }
        public long CommentAttachmentId { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
    }
}
