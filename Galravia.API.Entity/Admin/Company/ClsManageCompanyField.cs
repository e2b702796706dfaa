/*
 * Names a company field in a domain, with an action string and a response string.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class ClsManageCompanyField
    {
        public long ref_Domain_ID { get; set; }
        public string companyFieldCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
