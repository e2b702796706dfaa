/*
 * Carries catalogue filter criteria: a numeric domain, ID filters held as strings, a duration and
 * two integer counts. Nothing here validates them, and unset ints read as 0.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsCatalogueFilters
    {
        public long DomainID { get; set; }
        public string CatalogueType { get; set; }
        public string TopicID { get; set; }
        public string LevelID { get; set; }
        public string ContentID { get; set; }
        public string TrainingID { get; set; }
        public string CategoryID { get; set; }
        public string ProviderID { get; set; }
        public string LanguageID { get; set; }
        public int Duration { get; set; }
        public int StartCount { get; set; }
        public int Count { get; set; }
    }
}
