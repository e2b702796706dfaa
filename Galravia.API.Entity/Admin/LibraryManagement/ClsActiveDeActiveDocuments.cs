/*
 * Document IDs packed in one string, a long domain key and an int DocFlag.
 */
namespace Galravia.API.Entity.Admin.LibraryManagement
{
    public class ClsActiveDeActiveDocuments
    {
        public string Ref_Document_IDs { get; set; }
        public long Ref_Domain_ID { get; set; }
        public int DocFlag { get; set; }
    }
}
