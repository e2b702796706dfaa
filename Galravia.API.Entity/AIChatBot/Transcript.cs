/*
 * Holds one conversation turn: a role, the message text, and the call time as a string.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class Transcript
    {
        public string role { get; set; }
        public string message { get; set; }
        public string time_in_call_secs { get; set; }
    }
}
