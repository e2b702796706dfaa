/*
 * Describes one library document: long references to topic, category, rating, level, language and
 * author, visibility and mail flags, and its version history in VersionLog.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.LibraryManagement
{
    public class ClsDocumentDetail
    {
        /// <summary>
        /// Ref_Document_ID is the only nullable key here, so null is a state apart from 0.
        /// </summary>
        public long? Ref_Document_ID { get; set; }
        public long Ref_Domain_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public long Ref_DocCategory_ID { get; set; }
        public long Ref_Rating_ID { get; set; }
        public long Ref_DocumentLevel_ID { get; set; }
        public long Ref_Language_ID { get; set; }
        public long Ref_Author_ID { get; set; }
        /// <summary>
        /// Rating is a bool beside the long Ref_Rating_ID.
        /// </summary>
        public bool Rating { get; set; }
        public string DocumentID { get; set; }
        public string Doc_Keywords { get; set; }
        public string ThumbImage { get; set; }
        public bool IsUserBasedAssignment { get; set; }
        public bool Send_Mail { get; set; }
        public bool DownloadType { get; set; }
        public bool Active_Flag { get; set; }
        public bool IsVisibleOnFrontEnd { get; set; }
        public bool IsSearchable { get; set; }
        public List<ClsDocumentVersionLog> VersionLog { get; set; }
    }
}
