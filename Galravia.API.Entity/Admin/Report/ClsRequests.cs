/*
 * One training request row: training name, financial year, role, user code and name, reason, and a
 * date-time kept as a string.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsRequests
    {
        public string TrainingName { get; set; }
        public string FinancialYear { get; set; }
        public string Role { get; set; }
        public string User_Code { get; set; }
        public string UserName { get; set; }
        public string Reason { get; set; }
        public string DateTime { get; set; }
    }
}
