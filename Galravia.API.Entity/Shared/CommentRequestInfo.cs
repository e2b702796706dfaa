/*
 * Same wrapper shape as the other request types, carrying one CommentInfo.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CommentInfo objCommentInfo { get; set; }
    }
}
