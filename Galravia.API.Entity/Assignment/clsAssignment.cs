/*
 * Holds the full definition of one assignment: identity, topic, trainer, category, scoring
 * settings, flags, messages, thumbnail and audit fields, plus lists of attachments and submission
 * details. Most fields are nullable. Ref_AssignmentType_ID, Ref_Level_ID, Ref_Domain_ID and
 * Assignment_CreateDatetime are not, so when unset they read as 0 or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assignment
{
    public class clsAssignment
    {
        public long? Ref_Assignment_ID { get; set; }
        public string Ref_Assignment_Name { get; set; }
        public long? Ref_Assignment_Topic_ID { get; set; }
        public long? Ref_Trainer_ID { get; set; }
        public long? Ref_Category_ID { get; set; }
        public long? Ref_Training_ID { get; set; }
        public long? Ref_ScoreDisplayType_ID { get; set; }
        /// <summary>
        /// The level appears twice, as text in level and as a numeric ID in Ref_Level_ID, and
        /// nothing here keeps the two consistent.
        /// </summary>
        public string level { get; set; }
        public decimal? ManDays { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public int? PassingPercentage { get; set; }
        public bool? IsMandatory { get; set; }
        public bool? IsCatalogue { get; set; }
        public bool? IsCertificate { get; set; }
        public int? TotalMarks { get; set; }
        public string InstructionMessage { get; set; }
        public string AcknowledgeMessage { get; set; }
        public int? Assign_Attempts { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? CreatedDatetime { get; set; }
        public string CreatedBy { get; set; }
        public string ThumbnailImageUrl { get; set; }
        public string ThumbnailImageName { get; set; }
        public long? Ref_FF_ID { get; set; }
        public long Ref_AssignmentType_ID { get; set; }
        public long Ref_Level_ID { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Ref_User { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Unlike CreatedDatetime this is non-nullable, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime Assignment_CreateDatetime { get; set; }
        public List<AssignmentAttachment> ListAssignmentAttachment { get; set; }
        public List<AssignmentSubmissionDetails> ListAssignmentSubmissionDetails { get; set; }
    }
}
