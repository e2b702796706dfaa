/*
 * One like on a comment; LikedOn is a non-nullable DateTime, so an unset value reads
 * DateTime.MinValue.
 */
using System;

namespace Galravia.API.Entity.Shared
{
    public class CommentUserLikeInfo
    {
        public long CommentId { get; set; }
        public long CommentLikeId { get; set; }
        public long LikedBy { get; set; }
        public DateTime LikedOn { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
    }
}
