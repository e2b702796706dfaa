/*
 * Per-user compliance result: user code and name with int Compliance and NonCompliance values.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsNonComplianceObject
    {
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public int Compliance { get; set; }
        public int NonCompliance { get; set; }
    }
}
