/*
 * A comment with its attachment, flag and like lists plus a list of reply comments of the same
 * type, so replies can nest to any depth. Every list is null until assigned, so iterating an unset
 * one throws.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class CommentInfo
    {
        public long CommentId { get; set; }
        public string Comment { get; set; }
        public long CommentParentId { get; set; }
        public long CommentBy { get; set; }
        public string CommentedOn { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserPhoto { get; set; }
        public List<CommentAttachmentInfo> objCommentAttachmentInfoList { get; set; }
        public List<CommentUserFlagInfo> objCommentUserFlagInfoList { get; set; }
        public List<CommentUserLikeInfo> objCommentUserLikeInfoList { get; set; }
        public List<CommentInfo> objCommentReplyInfoList { get; set; }
    }
}
