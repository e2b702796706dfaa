/*
 * Describes one provider model with content and user counts and a decimal price.
 */
namespace Galravia.API.Entity.Integration
{
    public class ClsIntegrationProviderModels
    {
        public long ProviderModelID { get; set; }
        public string ModelName { get; set; }
        public int ContentCount { get; set; }
        public int UserCount { get; set; }
        public decimal ModelPrice { get; set; }
    }
}
