/*
 * Describes an integration provider with its display details, privacy policy, extra info and a
 * list of pricing models.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Integration
{
    public class ClsIntegrationProvider
    {
        public long IntegrationID { get; set; }
        public string ProviderIdentifier { get; set; }
        public string ProviderName { get; set; }
        public string ProviderType { get; set; }
        public bool Activated { get; set; }
        public string ImageUrl { get; set; }
        public string PrivacyPolicy { get; set; }
        public string ProviderExtraInfo { get; set; }
        /// <summary>
        /// IsActive is a string while Activated above is a bool, and the two are separate fields.
        /// </summary>
        public string IsActive { get; set; }
        public List<ClsIntegrationProviderModels> providerModels { get; set; }
    }
}
