/*
 * Reads and writes library administration data through SQL Server stored procedures: filtered
 * document lists, saving a document with its versions, switching documents on or off, one document
 * with its version history, topics, and document formats. Each public method builds its own
 * DBParameterCollection, creates a fresh MSSqlDBHelper from the class's configuration, and runs
 * the procedure inside Task.Run. It then maps the returned rows into entity objects with
 * Row.Field<T>. Apart from the configuration, calls share no state, so they can run in any order
 * and alone. Exceptions from the helper or from row mapping are caught and thrown again to the
 * caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.LibraryManagement;
using Galravia.API.Entity.Library;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Shared;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.LibraryManagement
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Stateless wrapper over the API schema's library procedures. Every method takes the caller's
    /// UserCode and passes it to the procedure, so any per-user filtering or auditing happens in
    /// the database.
    /// </summary>
    public class LibraryDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Only shared member. Each method passes it to a new MSSqlDBHelper, so the connection
        /// settings come from here on every call.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Keeps the configuration for later use. Nothing connects to the database until a method
        /// runs.
        /// </summary>
        public LibraryDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Sends every filter field of ObjDocument as a string or Int64 input parameter to
        /// GetDocumentsList. It maps each row of the first result table to a ClsDocumentsList. It
        /// returns an empty list, never null, when the procedure returns no table or no rows.
        /// </summary>
        public async Task<List<ClsDocumentsList>> GetDocumentList(string UserCode, ClsDocumentFilter ObjDocument)
        {
            try
            {

                DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjDocument.DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // DocumentIDs, VersionDateRange, TopicIDs and the other filter values are passed
                // as single strings. Any splitting into lists or date ranges is left to the
                // procedure.
                objDBParameter = new DataHelper.DBParameter("@DocumentID", ObjDocument.DocumentIDs, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@DocumentName", ObjDocument.DocumentName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@VersionDate", ObjDocument.VersionDateRange, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicIDs", ObjDocument.TopicIDs, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // The parameter names do not match the property names here. The DocumentType
                // filter goes to @CategoryIDs, and DocumentFormat goes to @DocTypeIDs. Keep this
                // pairing if either side is renamed, or the filters will land on the wrong column.
                objDBParameter = new DataHelper.DBParameter("@CategoryIDs", ObjDocument.DocumentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@DocTypeIDs", ObjDocument.DocumentFormat, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Doc_Keywords", ObjDocument.Keywords, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // A helper is created for this call alone and is not kept on the class.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // The helper call is synchronous. Task.Run moves it to a pool thread so the
                // awaiting caller is not blocked while the procedure runs.
                DataSet dataset = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[GetDocumentsList]",
                                                       ObJParameterCOl, CommandType.StoredProcedure);
                });

                List<ClsDocumentsList> Documents = new List<ClsDocumentsList>();

                // Checks all three conditions, in order, before touching Tables[0]. A null
                // DataSet, no tables, or zero rows each skip the mapping and leave Documents
                // empty.
                if (dataset != null && dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0)
                {

                    // Row.Field<T> with a non-nullable T, such as long, int or bool, throws
                    // InvalidCastException when the column holds DBNull. So the procedure must
                    // return values in every such column, or the whole list call fails. The string
                    // columns may be null.
                    IList<ClsDocumentsList> DocumentList = (from Row in dataset.Tables[0].AsEnumerable()

                                                            select new ClsDocumentsList()
                                                            {
                                                                // The column names are the procedure's result-set
                                                                // contract. A renamed or missing column raises
                                                                // ArgumentException at this point. Some columns map
                                                                // to properties with different names, for example
                                                                // Ref_DocumentVersionLog_ID to VersionLogID and
                                                                // AssignmentFlag to IsUserBasedAssignment.
                                                                Ref_Topic_ID = Row.Field<long>("Ref_Topic_ID"),
                                                                Ref_Document_ID = Row.Field<long>("Ref_Document_ID"),
                                                                VersionLogID = Row.Field<long>("Ref_DocumentVersionLog_ID"),
                                                                DocumentID = Row.Field<string>("DocumentID"),
                                                                Document_Name = Row.Field<string>("Document_Name"),
                                                                TopicName = Row.Field<string>("Topic_Name"),
                                                                DocCategory = Row.Field<string>("DocumentCategory"),
                                                                DocumentLevel = Row.Field<string>("Level_Name"),
                                                                DocumentType = Row.Field<string>("Doc_Type"),
                                                                Language_Name = Row.Field<string>("Language_Name"),
                                                                AuthorName = Row.Field<string>("AuthorName"),
                                                                FilePath = Row.Field<string>("Document_Filepath"),
                                                                FileSize = Row.Field<string>("DocumentSize"),
                                                                No_Of_Versions = Row.Field<int>("No_Of_Versions"),
                                                                LastVersionDate = Row.Field<string>("LastVersionDate"),
                                                                SaveAs = Row.Field<bool>("SaveAs"),
                                                                Is_Downloadable = Row.Field<bool>("IsDownloadable"),
                                                                Active_Flag = Row.Field<bool>("ACTIVE_FLAG"),
                                                                IsUserBasedAssignment = Row.Field<bool>("AssignmentFlag"),
                                                                UpdatedBy = Row.Field<string>("UpdatedBy"),
                                                                UpdatedDate = Row.Field<string>("UpdatedDate"),
                                                                UpdatedDateTime = Row.Field<string>("UpdatedDateTime"),
                                                                CreatedBy = Row.Field<string>("CreatedBy"),
                                                                CreatedDate = Row.Field<string>("CreatedDate"),
                                                                CreatedDateTime = Row.Field<string>("CreatedDateTime"),
                                                                IsVisibleOnFrontEnd = Row.Field<bool>("IsVisibleOnFrontEnd"),
                                                                IsSearchable = Row.Field<bool>("IsSearchable")
                                                            }).ToList();

                    // The mapped list is copied into Documents so that the empty and filled paths
                    // return the same List type.
                    Documents.AddRange(DocumentList);
                }
                // An empty list here means nothing matched or nothing came back. Database errors
                // do not end up here; they propagate as exceptions instead.
                return Documents;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a document header and then each of its versions. First AddModifyDocument returns
        /// the document's row id. Then AddModifyDocumentVersionLog runs once per entry in
        /// VersionLog, using that id. The reply message is built from the header id, the last
        /// version call's string result, and whether the input had an id.
        /// </summary>
        public async Task<ClsResponseInfo> AddModifyDocuments(string UserCode, ClsDocumentDetail ObjDocument)
        {
            try
            {
                // Turns a null Ref_Document_ID into 0 on the caller's object itself. Zero means
                // "new document", both to the procedure and to the add-or-update message choice
                // further down.
                ObjDocument.Ref_Document_ID = ObjDocument.Ref_Document_ID ?? 0;

                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Document_ID", ObjDocument.Ref_Document_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjDocument.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Topic_ID", ObjDocument.Ref_Topic_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_DocCategory_ID", ObjDocument.Ref_DocCategory_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Rating_ID", ObjDocument.Ref_Rating_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_DocumentLevel_ID", ObjDocument.Ref_DocumentLevel_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Language_ID", ObjDocument.Ref_Language_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Author_ID", ObjDocument.Ref_Author_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                // The Rating property is sent as @RatingType, a Boolean, while Ref_Rating_ID goes
                // separately as an Int64.
                objDBParameter = new DataHelper.DBParameter("@RatingType", ObjDocument.Rating, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@DocumentID", ObjDocument.DocumentID, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Doc_Keywords", ObjDocument.Doc_Keywords, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@ThumbImage", ObjDocument.ThumbImage, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@IsUserBasedAssignment", ObjDocument.IsUserBasedAssignment, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Send_Mail", ObjDocument.Send_Mail, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@DownloadType", ObjDocument.DownloadType, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Active_Flag", ObjDocument.Active_Flag, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@IsVisibleOnFrontEnd", ObjDocument.IsVisibleOnFrontEnd, DbType.Boolean);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@IsSearchable", ObjDocument.IsSearchable, DbType.Boolean);
                paramCol.Add(objDBParameter);

                // This single helper instance is reused for the header call and for every version
                // call in the loop below.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // The header save runs on a pool thread. Its scalar result is the document's row
                // id as the procedure reports it.
                object Ref_Document_ID_result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteScalar("[API].[AddModifyDocument]",
                                                              paramCol, CommandType.StoredProcedure);
                });

                // Convert.ToInt64 turns a null scalar into 0, which skips every version save. A
                // non-numeric value throws here, before any version is written.
                long Ref_Document_ID = Convert.ToInt64(Ref_Document_ID_result);

                // Holds the string result of the most recent version call. It starts empty, so it
                // is still "" when no version call ran.
                string DocumentID = "";

                // Version rows are written only when the header returned a non-zero id. A zero id
                // means no version procedure is called.
                if (Ref_Document_ID != 0)
                {
                    // The versions are saved one after another, in list order, on the thread that
                    // resumed after the await. Nothing is wrapped in a transaction here. If one
                    // version call throws, the header and earlier versions stay written, and the
                    // exception reaches the caller.
                    ObjDocument.VersionLog.ForEach((ClsDocumentVersionLog Version) =>
                    {
                        DataHelper.DBParameterCollection ParamVersionCol = new DataHelper.DBParameterCollection();

                        // The id returned by the header call is used here, not
                        // ObjDocument.Ref_Document_ID. This ties new versions to a document
                        // created in this same call.
                        DataHelper.DBParameter objVersionParameter = new DataHelper.DBParameter("@Ref_Document_ID", Ref_Document_ID, DbType.Int64);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Ref_VersionLog_ID", Version.Ref_VersionLog_ID, DbType.Int64);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Ref_DocType_ID", Version.Ref_DocType_ID, DbType.Int64);
                        ParamVersionCol.Add(objVersionParameter);

                        // Topic, DocumentID and domain come from the parent document. Every
                        // version is therefore saved under the header's values, not its own.
                        objVersionParameter = new DataHelper.DBParameter("@Ref_Topic_ID", ObjDocument.Ref_Topic_ID, DbType.Int64);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@DocumentID", ObjDocument.DocumentID, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Document_Name", Version.Document_Name, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Description", Version.Description, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@FilePath", Version.FilePath, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@FileSize", Version.FileSize, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        // PPRTime is sent as Int16. A value outside -32768..32767 will not fit
                        // this parameter type, even though GetDocumentDetails reads the same
                        // column back as int.
                        objVersionParameter = new DataHelper.DBParameter("@PPRTime", Version.PPRTime, DbType.Int16);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@DownloadAllowedID", Version.DownloadAllowedID, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@SaveAs", Version.SaveAs, DbType.Boolean);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Is_Downloadable", Version.Is_Downloadable, DbType.Boolean);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Active_Flag", Version.Active_Flag, DbType.Boolean);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Send_Mail", Version.Send_Mail, DbType.Boolean);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjDocument.Ref_Domain_ID, DbType.Int64);
                        ParamVersionCol.Add(objVersionParameter);

                        objVersionParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                        ParamVersionCol.Add(objVersionParameter);

                        // Each iteration overwrites DocumentID. With three versions, only the
                        // third call's result is checked below. A null or DBNull scalar becomes ""
                        // through Convert.ToString.
                        DocumentID = Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyDocumentVersionLog]",
                                                             ParamVersionCol, CommandType.StoredProcedure));


                    });
                }

                ClsResponseInfo ObjResponse = new ClsResponseInfo();

                // Success needs both a positive header id and a non-empty last version result. An
                // empty VersionLog leaves DocumentID as "", so a save with no versions takes the
                // else branch below, even when the header id is positive.
                if (Ref_Document_ID > 0 && DocumentID != "")
                {
                    // A last version result containing the marker DOCUMENTNAMEEXISTS takes
                    // priority over the add and update messages.
                    if (DocumentID.Contains("DOCUMENTNAMEEXISTS"))
                    {
                        ObjResponse.message = "Document Name Already Exists. Please Enter Another Document Name";
                    }
                    else if (ObjDocument.Ref_Document_ID == 0)
                    {
                        // ObjDocument.Ref_Document_ID still holds the input value, 0 after the
                        // null check above, because the returned id was kept only in the local. So
                        // 0 here reliably means the call was an add.
                        ObjResponse.message = ObjDocument.DocumentID + " | Document Added Successfully";
                    }
                    else
                    {
                        ObjResponse.message = ObjDocument.DocumentID + " | Document Updated Successfully";
                    }
                }
                else
                {
                    // Reached when the header id is 0 or negative, or when no version call
                    // returned a non-empty string. All of these cases are reported with the same
                    // message.
                    ObjResponse.message = ObjDocument.DocumentID + " | DocumentID Already Exists. Please Enter Another DocumentID";
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a single string of document ids, plus a domain and an Int32 DocFlag, to
        /// ActiveDeActiveDocuments. The procedure's scalar result is returned unchanged as the
        /// message.
        /// </summary>
        public async Task<ClsResponseInfo> ActiveDeActiveDocuments(string UserCode, ClsActiveDeActiveDocuments ObjDocument)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Document_IDs", ObjDocument.Ref_Document_IDs, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjDocument.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                // DocFlag is passed as an Int32. Its meaning, such as which value activates, is
                // decided by the procedure.
                objDBParameter = new DataHelper.DBParameter("@DocFlag", ObjDocument.DocFlag, DbType.Int32);
                paramCol.Add(objDBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                ClsResponseInfo ObjResponse = new ClsResponseInfo();

                // Convert.ToString turns a null or DBNull scalar into "", so the message is never
                // null. An empty message is the only sign that the procedure returned nothing.
                ObjResponse.message = Convert.ToString(await Task.Run(() =>
                {
                    return objDBHelper.ExecuteScalar("[API].[ActiveDeActiveDocuments]",
                                                              paramCol, CommandType.StoredProcedure);
                }));

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads documents with their full version history. The procedure must return the document
        /// rows in table 0 and the version rows in table 1. Each document gets the version rows
        /// whose Ref_Document_ID matches its own.
        /// </summary>
        public async Task<List<ClsDocumentDetail>> GetDocumentDetails(string UserCode, long DomainID, long Ref_Document_ID)
        {
            try
            {

                DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@UserCode ", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_Document_ID ", Ref_Document_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataSet dataset = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[GetDocumentDetails]",
                                                       ObJParameterCOl, CommandType.StoredProcedure);
                });

                List<ClsDocumentDetail> Documents = new List<ClsDocumentDetail>();

                // Only a null DataSet or zero tables are guarded against. Table 1 is read right
                // after, so a result with exactly one table throws IndexOutOfRangeException.
                if (dataset != null && dataset.Tables.Count > 0)
                {
                    DataTable TBLDocument = dataset.Tables[0];
                    DataTable TBLVersion = dataset.Tables[1];

                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        // Table 0 columns are mapped with Field<T>. The long and bool columns
                        // throw on DBNull, so each document row must have them filled.
                        IList<ClsDocumentDetail> DocumentList = (from Row in TBLDocument.AsEnumerable()

                                                                 select new ClsDocumentDetail()
                                                                 {
                                                                     Ref_Domain_ID = Row.Field<long>("Ref_Domain_ID"),
                                                                     Ref_Document_ID = Row.Field<long>("Ref_Document_ID"),
                                                                     Ref_Topic_ID= Row.Field<long>("Ref_Topic_ID"),
                                                                     Ref_DocCategory_ID = Row.Field<long>("Ref_DocCategory_ID"),
                                                                     Ref_DocumentLevel_ID = Row.Field<long>("Ref_DocumentLevel_ID"),
                                                                     Ref_Language_ID = Row.Field<long>("Ref_Language_ID"),
                                                                     Ref_Rating_ID = Row.Field<long>("Ref_Rating_ID"),
                                                                     Ref_Author_ID = Row.Field<long>("Ref_Author_ID"),
                                                                     DocumentID = Row.Field<string>("DocumentID"),
                                                                     Doc_Keywords = Row.Field<string>("Doc_Keywords"),
                                                                     ThumbImage = Row.Field<string>("Thumb_Image"),
                                                                     IsUserBasedAssignment = Row.Field<bool>("IsUserBasedAssignment"),
                                                                     DownloadType = Row.Field<bool>("DownloadType"),
                                                                     Rating = Row.Field<bool>("RatingType"),
                                                                     Active_Flag = Row.Field<bool>("Active_Flag"),
                                                                     IsVisibleOnFrontEnd = Row.Field<bool>("IsVisibleOnFrontEnd"),
                                                                     IsSearchable = Row.Field<bool>("IsSearchable"),
                                                                     VersionLog = (from Version in TBLVersion.AsEnumerable()
                                                                                   where Version.Field<long>("Ref_Document_ID") == Row.Field<long>("Ref_Document_ID")
                                                                                   select new ClsDocumentVersionLog()
                                                                                   {
                                                                                       // Ref_DocumentVersionLog_ID fills Ref_VersionLog_ID.
                                                                                       // This is the same property AddModifyDocuments sends
                                                                                       // back as @Ref_VersionLog_ID, so a loaded version
                                                                                       // can be saved again as an update.
                                                                                       Ref_Document_ID = Version.Field<long>("Ref_Document_ID"),
                                                                                       Ref_VersionLog_ID = Version.Field<long>("Ref_DocumentVersionLog_ID"),
                                                                                       Ref_DocType_ID = Version.Field<long>("Ref_DocType_ID"),
                                                                                       DocumentType = Version.Field<string>("Doc_Type"),
                                                                                       DocCategory = Version.Field<string>("DocumentCategory"),
                                                                                       Document_Name = Version.Field<string>("Document_Name"),
                                                                                       Description = Version.Field<string>("DocumentDescription"),
                                                                                       Document_Version_SeqNo = Version.Field<int>("Document_Version_SeqNo"),
                                                                                       FilePath = Version.Field<string>("Document_Filepath"),
                                                                                       FileSize = Version.Field<string>("DocumentSize"),
                                                                                       PPRTime = Version.Field<int>("PPRTime"),
                                                                                       SaveAs = Version.Field<bool>("SaveAs"),
                                                                                       Is_Downloadable = Version.Field<bool>("IsDownloadable"),
                                                                                       DownloadAllowedID = Version.Field<string>("DownloadAllowedID"),
                                                                                       Active_Flag = Version.Field<bool>("Active_Flag")
                                                                                   }).ToList()
                                                                 }).ToList();

                       // The result usually holds the one requested document, but every row in
                       // table 0 is mapped and returned.
                       Documents.AddRange(DocumentList);
                    }
                }

                return Documents;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the topic fields from objTopic to GetKMSTopic and maps each row of the single
        /// result table to a new ClsTopicDetails. The input object's fields act as both filter and
        /// payload; the procedure decides which ones matter.
        /// </summary>
        public async Task<List<ClsTopicDetails>> GetTopic(string UserCode, ClsTopicDetails objTopic)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicID", objTopic.topicID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@ParentID", objTopic.parentID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicName", objTopic.name, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicImage", objTopic.image, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicDescription", objTopic.description, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataTable is used here because only one result table is expected.
                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetKMSTopic]",
                                                     paramCol, CommandType.StoredProcedure);
                });

                List<ClsTopicDetails> TopicList = new List<ClsTopicDetails>();

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    IList<ClsTopicDetails> TopicDetails = (from row in dataTable.AsEnumerable()

                                                           select new ClsTopicDetails()
                                                           {
                                                               // domainID is not read back. Returned topics keep
                                                               // the default value of that property, whatever is
                                                               // set on objTopic. isParent is read as an int, not a
                                                               // bool.
                                                               topicID = row.Field<long>("Ref_Topic_ID"),
                                                               parentID = row.Field<long>("ParentID"),
                                                               isParent = row.Field<int>("IsParent"),
                                                               name = row.Field<string>("Topic_Name"),
                                                               image = row.Field<string>("Topic_Image"),
                                                               description = row.Field<string>("Topic_Description"),
                                                               response = row.Field<string>("Response")
                                                           }).ToList();

                    // Each row also carries a Response string. Callers read status text from the
                    // rows, not from a separate return value.
                    TopicList.AddRange(TopicDetails);
                }
                return TopicList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a string of topic ids, an action string and the domain to ActiveDeactiveKMSTopic.
        /// Each row returned becomes one object with only its Response set.
        /// </summary>
        public async Task<List<ClsActiveDeactiveTopic>> ActiveDeactiveTopic(string UserCode, ClsActiveDeactiveTopic objTopic)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@TopicIDs", objTopic.topicIDs, DbType.String);
                paramCol.Add(objDBParameter);

                // The action value is passed through as text. The procedure decides which values
                // it accepts.
                objDBParameter = new DataHelper.DBParameter("@Action", objTopic.action, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveKMSTopic]",
                                                     paramCol, CommandType.StoredProcedure);
                });

                List<ClsActiveDeactiveTopic> TopicList = new List<ClsActiveDeactiveTopic>();

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Only the Response column is read. All other fields of the returned objects
                    // keep their defaults. A result with zero rows gives an empty list, not a
                    // failure.
                    IList<ClsActiveDeactiveTopic> TopicDetails = (from row in dataTable.AsEnumerable()

                                                                  select new ClsActiveDeactiveTopic()
                                                                  {
                                                                      response = row.Field<string>("Response")
                                                                  }).ToList();

                    TopicList.AddRange(TopicDetails);
                }

                return TopicList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a domain, a format id and a format name to GetDocumentFormat, then maps the
        /// extensions, MIME type and response text of each returned row.
        /// </summary>
        public async Task<List<ClsDocumentFormat>> GetDocumentFormat(string UserCode, ClsDocumentFormat ObjDocType)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter objDBParameter = new DataHelper.DBParameter("@DomainID", ObjDocType.domainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Ref_DocType_ID", ObjDocType.Ref_DocType_ID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@Doc_Type", ObjDocType.Doc_Type, DbType.String);
                paramCol.Add(objDBParameter);

                objDBParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetDocumentFormat]",
                                                     paramCol, CommandType.StoredProcedure);
                });

                List<ClsDocumentFormat> DocList = new List<ClsDocumentFormat>();

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Ref_DocType_ID is a non-nullable long here. A row with a null id throws
                    // InvalidCastException and fails the whole call.
                    IList<ClsDocumentFormat> Documents = (from row in dataTable.AsEnumerable()

                                                          select new ClsDocumentFormat()
                                                          {
                                                              Ref_DocType_ID = row.Field<long>("Ref_DocType_ID"),
                                                              Doc_Type = row.Field<string>("Doc_Type"),
                                                              Extensions = row.Field<string>("Extensions"),
                                                              MimeType = row.Field<string>("MimeType"),
                                                              response = row.Field<string>("Response")
                                                          }).ToList();

                    DocList.AddRange(Documents);
                }

                return DocList;
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Nothing is held to release, because each method creates and drops its own helper.
        /// Disposing only allows the class to be used in a using block.
        /// </summary>
        public void Dispose()
        {

        }

    }
}
