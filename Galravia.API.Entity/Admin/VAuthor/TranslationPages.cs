/*
 * Pairs a Guid code with one block of content text.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class TranslationPages
    {
        public Guid EnquiryFieldDataCode { get; set; }
        public string Content { get; set; }
    }
}
