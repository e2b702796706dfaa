/*
 * One announcement for a user, with message, type, attachment, button label, a read flag and an
 * optional read time.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class Announcement
    {
        public long Ref_User_Announcements_Id { get; set; }
        public long Ref_User_Id { get; set; }
        public string Message { get; set; }
        public string AnnouncementType { get; set; }
        public string Attachment { get; set; }
        public bool IsRead { get; set; }
        /// <summary>
        /// ReadDateTime is nullable, so an announcement not yet read can leave it empty while
        /// IsRead stays false.
        /// </summary>
        public DateTime? ReadDateTime { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string ButtonLabel { get; set; }
        public string UserCode { get; set; }
    }
}
