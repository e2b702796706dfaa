/*
 * Filters library documents by IDs, name, version date range, topics, type, format, keywords and
 * category.
 */
namespace Galravia.API.Entity.Library
{
    public class ClsDocumentFilter
    {
        public long DomainID { get; set; }
        public string DocumentIDs { get; set; }
        public string DocumentName { get; set; }
        public string VersionDateRange { get; set; }
        public string TopicIDs { get; set; }
        public string DocumentType { get; set; }
        public string DocumentFormat { get; set; }
        public string Keywords { get; set; }
        /// <summary>
        /// Both DomainID and Ref_Domain_ID exist, as do DocumentName and Document_name, and each
        /// pair is set independently.
        /// </summary>
        public long Ref_Domain_ID { get; set; }
        public string DocumentCategory { get; set; }
        public string Document_name { get; set; }
    }
}
