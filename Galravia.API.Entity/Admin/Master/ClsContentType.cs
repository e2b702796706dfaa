/*
 * Holds one content type with domain and type keys, an Action string, an active flag and a
 * Response string.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsContentType
    {
        public long DomainID { get; set; }
        public long ContentTypeID { get; set; }
        public string ContentType { get; set; }
        public string Action { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
