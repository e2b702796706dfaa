/*
 * Name, description and image URL of one object in one language, keyed by language ID, object type
 * and code or ID within a domain.
 */
namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsObjectLanguageMapping
    {
        public long LanguageID { get; set; }
        public string ObjectType { get; set; }
        public string ObjectCodeOrID { get; set; }
        public string ObjectName { get; set; }
        public string Description { get; set; }
        public long DomainID { get; set; }
        public string ImageUrl { get; set; }
    }
}
