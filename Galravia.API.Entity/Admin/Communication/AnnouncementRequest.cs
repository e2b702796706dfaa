/*
 * Wraps one Announcement as a request body; null until assigned.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class AnnouncementRequest
    {
        public Announcement objAnnouncement { get; set; }
    }
}
