/*
 * One event row with event and module codes as strings, a display name, an identifier and an
 * unsubscribe-availability flag.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class EventsList
    {
        public string event_Code { get; set; }
        public string module_Code { get; set; }
        public string name { get; set; }
        public string identifier { get; set; }
        public bool is_Available_For_Unsubscribe { get; set; }
    }
}
