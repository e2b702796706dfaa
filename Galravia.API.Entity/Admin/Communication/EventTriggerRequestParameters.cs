/*
 * Request data for triggering events in one domain: campaign, resend and delete options, day
 * count, priority, thread count and three code arrays.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class EventTriggerRequestParameters
    {
        public long DomainID { get; set; }
        public string Campaign { get; set; }
        /// <summary>
        /// DisableResend is a string, not a bool like IsDeleteAfterSent.
        /// </summary>
        public string DisableResend { get; set; }
        public bool IsDeleteAfterSent { get; set; }
        public int NoOfDays { get; set; }
        public int Priority { get; set; }
        public long ThreadCount { get; set; }
        /// <summary>
        /// The three arrays are separate, and nothing here ties their lengths or order together.
        /// </summary>
        public string[] Audiene_Code { get; set; }
        public string[] Event_Code { get; set; }
        public string[] Template_Code { get; set; }
    }
}
