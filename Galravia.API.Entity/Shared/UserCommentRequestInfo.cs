/*
 * Names a comment target by module, object and sub-object strings, scoped by domain id and
 * UserCode.
 */
namespace Galravia.API.Entity.Shared
{
    public class UserCommentRequestInfo
    {
        public string ReferenceModule { get; set; }
        public string ReferenceObject { get; set; }
        public string SubReferenceObject { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
    }
}
