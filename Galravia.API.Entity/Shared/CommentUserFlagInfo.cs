/*
 * One flag on a comment; FlagedOn is a non-nullable DateTime, so unset it reads DateTime.MinValue,
 * and Ref_Flag_Id defaults to 0.
 */
using System;

namespace Galravia.API.Entity.Shared
{
    public class CommentUserFlagInfo
    {
        public long CommentId { get; set; }
        public long CommentFlagId { get; set; }
        public long FlagedBy { get; set; }
        public DateTime FlagedOn { get; set; }
        public long Ref_Flag_Id { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
    }
}
