/*
 * Request wrapper pairing domain id and UserCode with one CommentReferenceInfo, null unless set.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentReferenceRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CommentReferenceInfo objCommentReferenceInfo { get; set; }
    }
}
