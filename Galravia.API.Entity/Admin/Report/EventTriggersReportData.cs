/*
 * One row of the event trigger report: identifiers, the object and user it applies to, status,
 * priority, and trigger and processed times as text.
 */
using System;

namespace Galravia.API.Entity.Admin.Report
{
    public class EventTriggersReportData
    {
        public string event_Identifier { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no batch code; group_Code below works the same way.
        /// </summary>
        public Guid? batch_Code { get; set; }
        public string template_Identifier { get; set; }
        public string eventTrigger_On_Object { get; set; }
        public string eventTrigger_For_User { get; set; }
        public string event_Status { get; set; }
        public int priority { get; set; }
        public Guid? group_Code { get; set; }
        public string event_Trigger_Date_Time { get; set; }
        public string event_Trigger_Processed_On { get; set; }
    }
}
