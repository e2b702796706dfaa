/*
 * Connection settings for one delivery mode and service provider, with API endpoint, key and
 * secret, tenant and division identifiers, nested SMTP details and audit fields.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ApiDetailsModel
    {
        public string apiDetailCode { get; set; }
        public string modeCode { get; set; }
        public string serviceProvider { get; set; }
        public string modeName { get; set; }
        public string identifier { get; set; }
        public string api { get; set; }
        public long refDomainID { get; set; }
        public string apiKey { get; set; }
        public string secretKey { get; set; }
        public string createdBy { get; set; }
        public string tenantID { get; set; }
        public string division { get; set; }
        public string subDivisionId { get; set; }
        /// <summary>
        /// SMTPDetails is a nested object and stays null unless assigned, so readers must check it
        /// before use.
        /// </summary>
        public SMTPDetails SMTPDetails { get; set; }
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        /// <summary>
        /// Active and deleted default to false when not supplied.
        /// </summary>
        public bool isActive { get; set; }
        public bool isDeleted { get; set; }
        public long refUserID { get; set; }
    }
}
