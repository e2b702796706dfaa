/*
 * Request wrapper pairing domain id and UserCode with one CommentUserLikeInfo, null unless set.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentUserLikeRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CommentUserLikeInfo objCommentUserLikeInfo { get; set; }
    }
}
