/*
 * Holds one client's API key and secret key, an expiry held as a string, an active flag and a
 * response text.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainAPISecretKey
    {
        public long ClientID { get; set; }
        public string ClientName { get; set; }
        public string APIKey { get; set; }
        public string SecretKey { get; set; }
        public string ExpiredOn { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
