/*
 * Connection settings for an integration provider in a domain: identifiers, API key and secret,
 * base URL, site and profile names, password, OAuth switch, login token, capacity, request and
 * response types, and an active flag.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsProviderDetails
    {
        public long ProviderID { get; set; }
        public long IntegrationID { get; set; }
        public string IntegrationProvider { get; set; }
        public string ProviderName { get; set; }
        /// <summary>
        /// The key, secret and password are ordinary string properties that sit next to the
        /// non-secret settings.
        /// </summary>
        public string APIKey { get; set; }
        public string APISecretKey { get; set; }
        public string BaseUrl { get; set; }
        public string SiteName { get; set; }
        public string ProfileName { get; set; }
        public string Password { get; set; }
        public bool OAuthEnabled { get; set; }
        public string LoginToken { get; set; }
        public int Capacity { get; set; }
        public string RequestType { get; set; }
        public string ResponseType { get; set; }
        public bool ActiveFlag { get; set; }
        public long DomainID { get; set; }
    }
}
