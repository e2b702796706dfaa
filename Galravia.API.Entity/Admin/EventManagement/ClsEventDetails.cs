/*
 * Describes one event: its training, location, type, agenda, schedule and repeat pattern, plus a
 * list of moderators. Start, end and pattern end are strings and the numeric pattern fields
 * default to 0, so nothing here checks a date format or that a pattern is complete.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.EventManagement
{
    public class ClsEventDetails
    {
        public long Ref_Event_ID { get; set; }
        public string TrainingName { get; set; }
        public string LocationName { get; set; }
        public string EventType { get; set; }
        public string EventName { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public bool IsActive { get; set; }
        public long Ref_Domain_ID { get; set; }
        public long Ref_Training_ID { get; set; }
        public long Ref_Location_ID { get; set; }
        public string EventAgenda { get; set; }
        public string PatternType { get; set; }
        public int PatternInterval { get; set; }
        public string PatternIndex { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public string DaysOfWeek { get; set; }
        public string PatternEndDate { get; set; }
        public int NoOfOccurrences { get; set; }
        public bool SkipHolidays { get; set; }
        public string Others { get; set; }
        public string CancellationReason { get; set; }
        public string EditAllow { get; set; }
        /// <summary>
        /// Null until set, so an event object created empty has no moderator list to add to.
        /// </summary>
        public List<ClsEventModeratorDetails> ModeratorDetails { get; set; }
    }
}
