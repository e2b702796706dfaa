/*
 * One library document hit in a global search: document, version log and topic IDs, category,
 * names, type, URL, description, version, size, page location and download figures.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsLibraryObjects
    {
        public long Ref_Document_ID { get; set; }
        public long Ref_DocumentVersionLog_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string DocumentCategory { get; set; }
        public string Topic_Name { get; set; }
        public string DocumentID { get; set; }
        public string Document_Name { get; set; }
        public string Doc_Type { get; set; }
        public string URL { get; set; }
        public string Description { get; set; }
        public int Version_No { get; set; }
        public string LastVersionDate { get; set; }
        public string ThumbnailURL { get; set; }
        public string DocumentSize { get; set; }
        public int PageLocation { get; set; }
        public int DownloadCount { get; set; }
        /// <summary>
        /// IsDownloaded is an int here, as it is in ClsDocumentList, not a bool.
        /// </summary>
        public int IsDownloaded { get; set; }
    }
}
