/*
 * One session timing with its venue, address and attendance. All dates and times are strings, and
 * IsRecording and recordingAvailableForUser are strings rather than bools, so they must be parsed
 * before being tested. Extra is an open string with no structure imposed here.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsSession
    {
        public long TimingID { get; set; }
        public long VenueID { get; set; }
        public string Name { get; set; }
        public string ProviderName { get; set; }
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public string EndDate { get; set; }
        public string EndTime { get; set; }
        public string Venue { get; set; }
        public string VenueDetails { get; set; }
        public string Address { get; set; }
        public string UserAttendance { get; set; }
        public string ModeratorPassword { get; set; }
        public string AttendeePassword { get; set; }
        public string IsRecording { get; set; }
        public string recordingAvailableForUser { get; set; }
        public string Extra { get; set; }
    }
}
