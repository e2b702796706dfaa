/*
 * One audience rule with validity dates both as strings and as nullable DateTimes, optional
 * behaviour flags, a one-character task marker and audit fields.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class AudienceRule
    {
        public string Rule_Code { get; set; }
        public string Rule_Name { get; set; }
        public string Rule_Description { get; set; }
        public string Audience_Master { get; set; }
        public string Rule_Condition_Master { get; set; }
        public string Valid_From { get; set; }
        public string Valid_UpTo { get; set; }
        /// <summary>
        /// These flags are nullable, so false and not supplied are distinct states that consumers
        /// must handle separately.
        /// </summary>
        public bool? Is_Active { get; set; }
        public bool? Is_MailSend { get; set; }
        public bool? OneTimeAssign { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? ProgressiveAssignment { get; set; }
        public bool? UpdatePastAssignment { get; set; }
        /// <summary>
        /// Task is a char, so when unset it holds the null character rather than a letter.
        /// </summary>
        public char Task { get; set; }
        public string Created_Datetime { get; set; }
        public bool Is_deleted { get; set; }
        public long Ref_Domain_ID { get; set; }
        /// <summary>
        /// Created_By is a long here, unlike the string creator fields in several sibling types.
        /// </summary>
        public long Created_By { get; set; }
    }
}
