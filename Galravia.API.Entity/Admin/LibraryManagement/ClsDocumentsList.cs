/*
 * One row of a document listing, with the names of topic, category, level, type, language and
 * author flattened into strings next to the document and version keys.
 */
namespace Galravia.API.Entity.Admin.LibraryManagement
{
    public class ClsDocumentsList
    {
        public long Ref_Topic_ID { get; set; }
        public long Ref_Document_ID { get; set; }
        public long VersionLogID { get; set; }
        public string DocumentID { get; set; }
        public string Document_Name { get; set; }
        public string TopicName { get; set; }
        public string DocCategory { get; set; }
        public string DocumentLevel { get; set; }
        public string DocumentType { get; set; }
        public string Language_Name { get; set; }
        public string AuthorName { get; set; }
        public string FilePath { get; set; }
        public string FileSize { get; set; }
        /// <summary>
        /// No_Of_Versions is an int count held on its own, with no version list here to derive it
        /// from.
        /// </summary>
        public int No_Of_Versions { get; set; }
        public string LastVersionDate { get; set; }
        public bool SaveAs { get; set; }
        public bool Is_Downloadable { get; set; }
        public bool Active_Flag { get; set; }
        public bool IsUserBasedAssignment { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Dates come as both date and date-time strings, such as UpdatedDate and UpdatedDateTime,
        /// with no DateTime type to parse them.
        /// </summary>
        public string UpdatedDate { get; set; }
        public string UpdatedDateTime { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string CreatedDateTime { get; set; }
        public bool IsVisibleOnFrontEnd { get; set; }
        public bool IsSearchable { get; set; }
    }
}
