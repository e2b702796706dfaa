/*
 * Describes one version of a library document: document and version keys, type and category text,
 * file path and size, and download and mail flags.
 */
namespace Galravia.API.Entity.Admin.LibraryManagement
{
    public class ClsDocumentVersionLog
    {
        public long Ref_Document_ID { get; set; }
        public long Ref_VersionLog_ID { get; set; }
        public long Ref_DocType_ID { get; set; }
        public string DocumentType { get; set; }
        public string DocCategory { get; set; }
        public string Document_Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Document_Version_SeqNo is an int while FileSize is a string, so sizes are not compared
        /// as numbers here.
        /// </summary>
        public int Document_Version_SeqNo { get; set; }
        public string FilePath { get; set; }
        public string FileSize { get; set; }
        public int PPRTime { get; set; }
        public bool SaveAs { get; set; }
        public bool Is_Downloadable { get; set; }
        public string DownloadAllowedID { get; set; }
        public bool Active_Flag { get; set; }
        public bool Send_Mail { get; set; }
    }
}
