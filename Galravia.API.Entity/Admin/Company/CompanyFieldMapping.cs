/*
 * One field value for a company: field Guid, encryption flag, and start and end values as strings.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class CompanyFieldMapping
    {
        public Guid companyFieldCode { get; set; }
        public bool isEncrypted { get; set; }
        public string companyFieldStartValue { get; set; }
        public string companyFieldEndValue { get; set; }
    }
}
