/*
 * A document type entry with its file extensions and MIME type for a domain, plus a response text.
 */
namespace Galravia.API.Entity.Library
{
    public class ClsDocumentFormat
    {
        public long Ref_DocType_ID { get; set; }
        public string Doc_Type { get; set; }
        public string Extensions { get; set; }
        public string MimeType { get; set; }
        public long domainID { get; set; }
        public string response { get; set; }
    }
}
