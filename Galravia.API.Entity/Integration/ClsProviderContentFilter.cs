/*
 * Filters a provider's content within a domain. Every criterion, content IDs included, is a
 * string, so the caller encodes any lists and ranges.
 */
namespace Galravia.API.Entity.Integration
{
    public class ClsProviderContentFilter
    {
        public long DomainID { get; set; }
        public string Provider { get; set; }
        public string ContentIDs { get; set; }
        public string ContentTopic { get; set; }
        public string ContentLevel { get; set; }
        public string ContentType { get; set; }
        public string ContentLanguage { get; set; }
        public string ContentDuration { get; set; }
        public string ContentAuthor { get; set; }
        public string ContentKeyword { get; set; }
    }
}
