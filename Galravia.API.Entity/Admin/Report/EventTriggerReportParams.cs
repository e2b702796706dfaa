/*
 * Carries the inputs for an event trigger report query: domain, ID lists, search and user-field
 * pairs, trigger, status and priority filters, and a startIndex/count page window.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class EventTriggerReportParams
    {
        public long ref_Domain_ID { get; set; }
        public string audienceIDs { get; set; }
        public string masterDataIDs { get; set; }
        public string searchBy { get; set; }
        public string searchValue { get; set; }
        public string userFieldCode { get; set; }
        public string userFieldValue { get; set; }
        public string eventTrigger_On_Object { get; set; }
        public string eventTrigger_For_User { get; set; }
        public string event_Status { get; set; }
        /// <summary>
        /// Declared long, while EventTriggersReportData.priority is int, so copying this value
        /// across needs an explicit cast.
        /// </summary>
        public long priority { get; set; }
        public string processedOn { get; set; }
        public long startIndex { get; set; }
        public long count { get; set; }
    }
}
