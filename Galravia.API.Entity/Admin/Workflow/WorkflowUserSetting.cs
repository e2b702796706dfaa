/*
 * Holds settings for one pairing of a user type and an enquiry status: close-status,
 * default-filter, actionable, review-mode, editable and active flags, a navigation URL and a
 * status label.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowUserSetting
    {
        public Guid StatusUserMappingCode { get; set; }
        public int UserType_Id { get; set; }
        public Guid EnquiryStatus_Code { get; set; }
        public bool IsCloseStatus { get; set; }
        public bool DefaultFilter { get; set; }
        public bool IsActionable { get; set; }
        public string ActionNavigateURL { get; set; }
        public bool IsReviewMode { get; set; }
        public bool IsEditable { get; set; }
        public string Status { get; set; }
        public bool IsActive { get; set; }
    }
}
