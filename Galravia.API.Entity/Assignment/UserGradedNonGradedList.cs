/*
 * Flattens an assignment, its topic, the assigned user and that user's status, review and attempt
 * counters into one row, and attaches two attachment lists. Almost every value is nullable, so an
 * unset column stays null instead of turning into 0 or false. There is no logic: the object is
 * filled and read as a whole.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assignment
{
    public class UserGradedNonGradedList
    {
        public long? Ref_UserAssignment_Mapping_ID { get; set; }
        public long? Ref_UserAssignment_Status_ID { get; set; }
        public long? Ref_UserAssignment_Log_ID { get; set; }
        /// <summary>
        /// Ref_Assignment_ID is a nullable long here but a string in UserAssignmentStatus, so
        /// matching rows across the two needs a parse or a format step.
        /// </summary>
        public long? Ref_Assignment_ID { get; set; }
        public string Ref_Assignment_Name { get; set; }
        public long? Ref_Assignment_Topic_ID { get; set; }
        public string Ref_Topic_Name { get; set; }
        public long? Ref_UserID { get; set; }
        public string Ref_Username { get; set; }
        public string User_Email { get; set; }
        public DateTime? Assignment_SubmissionDate { get; set; }
        public long? Ref_Trainer_ID { get; set; }
        public long? Ref_AssignmentType_ID { get; set; }
        public long? Ref_Level_ID { get; set; }
        public long? Ref_Category_ID { get; set; }
        public long? Ref_ScoreDisplayType_ID { get; set; }
        public decimal? ManDays { get; set; }
        public bool? IsMandatory { get; set; }
        public bool? IsCatalogue { get; set; }
        public bool? IsCertificate { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public DateTime? Assign_Datetime { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int? PassingPercentage { get; set; }
        /// <summary>
        /// This is a string, unlike the decimal in UserAssignmentStatus, so any numeric comparison
        /// must parse it first.
        /// </summary>
        public string AssignmentScore { get; set; }
        public int? TotalMarks { get; set; }
        public string InstructionMessage { get; set; }
        public string AcknowledgeMessage { get; set; }
        /// <summary>
        /// The three attempt counters are independent nullable ints, and nothing here ties
        /// CurrentAttempt to TotalAttempts or Assign_Attempts.
        /// </summary>
        public int? CurrentAttempt { get; set; }
        public int? TotalAttempts { get; set; }
        public int? Assign_Attempts { get; set; }
        public string Assignment_Status { get; set; }
        public string Assignment_ratings { get; set; }
        public string Comment { get; set; }
        public long? ReviewedBy_UserID { get; set; }
        public DateTime? ReviewedDateTime { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? Assignment_CreateDatetime { get; set; }
        public long? Ref_Domain_ID { get; set; }
        public string Topic_Name { get; set; }
        public long? Ref_FF_ID { get; set; }
        /// <summary>
        /// Both lists start as null, so code that iterates them must check for null or assign an
        /// empty list first.
        /// </summary>
        public List<UserAssignmentAttachment> LstUserAssignmentAttachment { get; set; }
        public List<AssignmentAttachment> LstAssignmentAttachment { get; set; }
    }
}
