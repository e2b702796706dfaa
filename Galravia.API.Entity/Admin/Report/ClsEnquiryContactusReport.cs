/*
 * One row of an enquiry or contact-us report: submitter names and contact details, the message, an
 * attached file path and the creation time.
 */
using System;

namespace Galravia.API.Entity.Admin.Report
{
    public class ClsEnquiryContactusReport
    {
        public long Ref_Speakup_ID { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string SManager_Email { get; set; }
        public string Mobile_No { get; set; }
        public string Message_Query { get; set; }
        public string FilePath { get; set; }
        public string Email_ID { get; set; }
        /// <summary>
        /// CREATED_DATETIME is a non-nullable DateTime, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CREATED_DATETIME { get; set; }
    }
}
