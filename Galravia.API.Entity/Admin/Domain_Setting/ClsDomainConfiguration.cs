/*
 * Holds a domain's setup: its id and parent id, name, abbreviation and active flag, its setting,
 * theme and package ids, a description and logo URL, and a user's email, phone and password.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainConfiguration
    {
        public long domainID { get; set; }
        public long parentDomainID { get; set; }
        public string domainName { get; set; }
        public string abbreviation { get; set; }
        public bool isActive { get; set; }
        public long domainSettingID { get; set; }
        public long themeID { get; set; }
        public long packageID { get; set; }
        public string description { get; set; }
        public string logoUrl { get; set; }
        public string userEmailID { get; set; }
        public string phoneNumber { get; set; }
        public string password { get; set; }
    }
}
