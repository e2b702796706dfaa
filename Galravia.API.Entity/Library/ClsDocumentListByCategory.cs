/*
 * A slim document record for category listings: numeric and string IDs, name, description, file
 * path, keywords and type.
 */
namespace Galravia.API.Entity.Library
{
    public class ClsDocumentListByCategory
    {
        public long Ref_Document_ID { get; set; }
        public string Document_name { get; set; }
        public string DocumentID { get; set; }
        public string DocumentDescription { get; set; }
        public string Document_Filepath { get; set; }
        public string Doc_Keywords { get; set; }
        public string Doc_Type { get; set; }
    }
}
