/*
 * Carries a section id, a page Guid, action type text, a domain id and a language code as one
 * value object.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class DuplicateSectionPagesVO
    {
        public long SectionId { get; set; }
        public Guid PageCode { get; set; }
        public string actionType { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string LanguageCode { get; set; }
    }
}
