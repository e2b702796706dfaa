/*
 * Describes one assignment as a user sees it: dates, attempt counters, score and marks text,
 * review comments, descriptions, certificate data, and the attachment and submission lists.
 * LstAttemptedHistory nests this same type, so a view can carry earlier attempts, and each of
 * those can carry its own lists.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assignment
{
    public class UserViewAssignment
    {
        public long? Ref_UserAssignment_Mapping_ID { get; set; }
        public long? Ref_Assignment_ID { get; set; }
        public string Ref_Assignment_Name { get; set; }
        public long? Ref_Assignment_Topic_ID { get; set; }
        public long? Ref_UserID { get; set; }
        public DateTime? Assign_Datetime { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// NoOfAttempts is an int? and Assign_Attempts is a long?. C# widens the int in a
        /// comparison, and an ordering comparison with a null on either side yields false.
        /// </summary>
        public int? NoOfAttempts { get; set; }
        public long? Assign_Attempts { get; set; }
        /// <summary>
        /// Score, Marks and their display-type variants are all text, so this class imposes no
        /// numeric format or range on them.
        /// </summary>
        public string Score { get; set; }
        public string Marks { get; set; }
        public string DisplayTypeScore { get; set; }
        public string DisplayTypeMarks { get; set; }
        public string CurentAttemptStatus { get; set; }
        public string Assignment_Status { get; set; }
        public string ReviewedComment { get; set; }
        public DateTime? LastAttemptedDatetime { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string InstructionMessage { get; set; }
        public string AcknowledgeMessage { get; set; }
        public bool? IsMandotary { get; set; }
        public bool? IsCatalogue { get; set; }
        public bool? IsCertificate { get; set; }
        public DateTime? CertificateDatetime { get; set; }
        public string Level_Name { get; set; }
        public string ThumbnailImageUrl { get; set; }
        public long? Ref_FF_ID { get; set; }
        public string Assignment_ratings { get; set; }
        public string TrainerComment { get; set; }
        public string Ref_Username { get; set; }
        public List<UserAssignmentAttachment> LstSubmittedAttachment { get; set; }
        public List<AssignmentAttachment> LstAssignmentAttachment { get; set; }
        public List<AssignmentSubmissionDetails> LstAssignmentSubmissionDetails { get; set; }
        public List<UserViewAssignment> LstAttemptedHistory { get; set; }
    }
}
