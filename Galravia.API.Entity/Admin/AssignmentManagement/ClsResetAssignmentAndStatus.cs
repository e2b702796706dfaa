/*
 * Reset request for the assignments of one object code in a domain, with a reset type, a string
 * mail flag, and bool flags for report view and keeping history.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsResetAssignmentAndStatus
    {
        public long DomainID { get; set; }
        public string ObjectCode { get; set; }
        public string AssignmentIDs { get; set; }
        public string ResetType { get; set; }
        public string IsMailSend { get; set; }
        public bool IsReportView { get; set; }
        public bool KeepInHistory { get; set; }
    }
}
