/*
 * One reply to a course comment: text, author, time and author profile.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseReplyInfo
    {
        public Guid ReplyCode { get; set; }
        public string ReplyDescription { get; set; }
        public string ReplyBy { get; set; }
        public DateTime RepliedOn { get; set; }
        public string UserProfile { get; set; }
    }
}
