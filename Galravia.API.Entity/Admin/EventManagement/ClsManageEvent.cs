/*
 * Carries a domain, a string of event IDs, an action name and a response text for one bulk
 * request.
 */
namespace Galravia.API.Entity.Admin.EventManagement
{
    public class ClsManageEvent
    {
        public long Ref_Domain_ID { get; set; }
        public string EventIDs { get; set; }
        public string Action { get; set; }
        public string Response { get; set; }
    }
}
