/*
 * Meeting record mixing nullable Guid codes, longs, DateTimes and strings. Start and end times
 * exist twice, as the DateTime StartTime and EndTime and as the strings strStartTime, strEndTime
 * and strMeeting_Date; nothing here keeps the two forms in step. Competencies holds the linked
 * CompetencyRequestMeeting entries and is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class Meetings
    {
        /// <summary>
        /// The three Guid codes are nullable, so a missing code is null rather than a default
        /// value.
        /// </summary>
        public Guid? UCMM_Code { get; set; }
        public string UserName { get; set; }
        public long Required_Ref_User_ID { get; set; }
        public long Optional_Ref_User_ID { get; set; }
        public Guid? Meeting_Code { get; set; }
        public Guid? ParentMeeting_Code { get; set; }
        public long Ref_User_ID { get; set; }
        public string Subject { get; set; }
        public string Venue { get; set; }
        public bool IsManager { get; set; }
        public string Agenda { get; set; }
        public string Category { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string strMeeting_Date { get; set; }
        public long Check { get; set; }
        public string strStartTime { get; set; }
        public string strEndTime { get; set; }
        public long Duration { get; set; }
        public string Status { get; set; }
        public string Cancellation_Reason { get; set; }
        public string Rescheduled_Reason { get; set; }
        public long Sequence { get; set; }
        /// <summary>
        /// Created_DateTime is non-nullable and reads DateTime.MinValue when unset.
        /// </summary>
        public DateTime Created_DateTime { get; set; }
        public string Attachment { get; set; }
        public bool Is_Repeat { get; set; }
        public long Reminder { get; set; }
        public long Ref_Template_ID { get; set; }
        public string Extras { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Comment { get; set; }
        public List<CompetencyRequestMeeting> Competencies { get; set; }
    }
}
