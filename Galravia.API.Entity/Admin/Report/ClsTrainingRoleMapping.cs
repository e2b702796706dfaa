/*
 * One row of a training-to-role mapping report: financial year, competency type, training, role,
 * user code and name, ZonalHead and ZonalHeadName. It also holds report type, request status,
 * remark, reason and date-time.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTrainingRoleMapping
    {
        public string FinancialYear { get; set; }
        public string CompetencyType { get; set; }
        public string TrainingName { get; set; }
        public string Role { get; set; }
        public string User_Code { get; set; }
        public string UserName { get; set; }
        public string ZonalHead { get; set; }
        public string ReportType { get; set; }
        public string RequestStatus { get; set; }
        public string RequestRemark { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Every member is a string, including this date-time, so no date typing or validation
        /// happens here.
        /// </summary>
        public string DateTime { get; set; }
        public string ZonalHeadName { get; set; }
    }
}
