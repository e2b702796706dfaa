/*
 * One comment on a course: text, status flag, reference, device type, time, author, attachment,
 * language and author profile, plus its replies as a list of CourseReplyInfo.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseCommentInfo
    {
        public Guid CommentCode { get; set; }
        public string CommentDescription { get; set; }
        public bool CommentStatus { get; set; }
        public string CommentReference { get; set; }
        /// <summary>
        /// DeviceTypeId is an int here but a short in CourseCommentRequestInfo.
        /// </summary>
        public int DeviceTypeId { get; set; }
        public DateTime CommentedOn { get; set; }
        public string CommentBy { get; set; }
        public string AttachmentPath { get; set; }
        public string LanguageCode { get; set; }
        public string UserProfile { get; set; }
        public List<CourseReplyInfo> objCourseReplyInfo { get; set; }
    }
}
