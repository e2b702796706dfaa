/*
 * Binds one comment, carried whole in objCommentInfo, to a module, object and sub-object named by
 * strings; the nested comment is null until set.
 */
namespace Galravia.API.Entity.Shared
{
    public class CommentReferenceInfo
    {
        public long CommentReferenceId { get; set; }
        public long CommentId { get; set; }
        public string ReferenceModule { get; set; }
        public string ReferenceObject { get; set; }
        public string SubReferenceObject { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string UserPhoto { get; set; }
        public CommentInfo objCommentInfo { get; set; }
    }
}
