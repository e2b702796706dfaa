/*
 * Names a company in a domain, with an action string and a response string.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class ClsManageCompanyMaster
    {
        public long ref_Domain_ID { get; set; }
        public string companyCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
