/*
 * Request form of a course comment. It shares most fields with CourseCommentInfo but carries the
 * user and domain instead of an author name and time, and it has no replies.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseCommentRequestInfo
    {
        public Guid CourseCode { get; set; }
        public string CommentDescription { get; set; }
        public string CommentReference { get; set; }
        public string AttachmentPath { get; set; }
        public string LanguageCode { get; set; }
        public short DeviceTypeId { get; set; }
        public Guid CommentCode { get; set; }
        public string UserCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        public bool CommentStatus { get; set; }
    }
}
