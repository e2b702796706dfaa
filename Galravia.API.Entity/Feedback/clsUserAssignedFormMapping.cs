/*
 * Describes one form assignment for a user: form and enquiry codes, the assignment, start, expiry
 * and due times, status, and display text, together with its form type.
 */
using System;

namespace Galravia.API.Entity.Feedback
{
    public class clsUserAssignedFormMapping
    {
        public Guid EnquiryCode { get; set; }
        public Guid FormCode { get; set; }
        public string FormName { get; set; }
        public DateTime AssignmentDateTime { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime ExpiryDateTime { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// DeepLink is a Guid, not a URL string.
        /// </summary>
        public Guid DeepLink { get; set; }
        public bool IsMailSend { get; set; }
        public string SurveyStatus { get; set; }
        public string SurveyFormStatus { get; set; }
        public string SurveyThumbnailImage { get; set; }
        public string SurveyDescription { get; set; }
        public long AssignmentID { get; set; }
        /// <summary>
        /// This is nullable, unlike FormCode, so an assignment may have no form type. The three
        /// fields below repeat the fields of clsFormType.
        /// </summary>
        public Guid? FormTypeCode { get; set; }
        public string FormTypeName { get; set; }
        public string LeftMenuName { get; set; }
        public string LeftMenuURL { get; set; }
    }
}
