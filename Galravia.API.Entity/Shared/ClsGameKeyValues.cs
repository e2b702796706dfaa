/*
 * Stores one key and value for a user's game, grouped by category and subcategory, with the
 * attempts given as a string.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsGameKeyValues
    {
        public long DomainID { get; set; }
        public long UserID { get; set; }
        public long GameID { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public string Attempts { get; set; }
    }
}
