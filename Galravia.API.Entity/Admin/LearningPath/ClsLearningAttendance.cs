/*
 * Describes one attendance item within a stage: its IDs, status and remark ID strings, name,
 * description, mandatory flags, who acts and who sees it, active and QR flags, and a response
 * text.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningAttendance
    {
        public long DomainID { get; set; }
        public long AttendanceID { get; set; }
        public long StageID { get; set; }
        public string StatusID { get; set; }
        public string RemarkID { get; set; }
        public string AttendanceName { get; set; }
        public string Description { get; set; }
        public bool IsRemarkMandatory { get; set; }
        public bool IsAttendanceMandatory { get; set; }
        public string ActionBy { get; set; }
        public string VisibleTo { get; set; }
        public bool IsActive { get; set; }
        public bool EnableQrCode { get; set; }
        public string Response { get; set; }
    }
}
