/*
 * Reads document-library data from SQL Server stored procedures in the API schema and maps the
 * returned rows into entity objects for the API layer. Every public method follows the same path:
 * build a DBParameterCollection, create a new MSSqlDBHelper from the injected configuration, run
 * the procedure inside Task.Run, then project rows with DataRow.Field<T> into entity lists. The
 * configuration is the only state the methods share, so they need no particular call order.
 * Procedures that return several result sets are joined in memory, with rating-option rows
 * attached to their documents by Ref_Document_ID. One method sends download details to a procedure
 * and returns its scalar result as a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Library;
using Galravia.API.Entity.Report;
using Galravia.API.Entity.Shared;
using Galravia.API.Entity.Dashboard;
using Microsoft.Extensions.Configuration;
using System.Net.Security;
using Microsoft.Data.SqlClient;

namespace Galravia.API.DataAccessLayer.Library
{
    /// <summary>
    /// Holds only the configuration, so one instance can serve any number of calls, and Dispose has
    /// nothing of its own to release.
    /// </summary>
    public class LibraryDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Passed to every MSSqlDBHelper this class creates; it is stored without a null check, so
        /// the constructor never rejects a null value.
        /// </summary>
        private IConfiguration configuration;
        /// <summary>
        /// Receives the application configuration, which each data call hands to its own database
        /// helper.
        /// </summary>
        public LibraryDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        /// <summary>
        /// Returns one ClsDocumentFormat per row of [API].[GetDocumentFormat] for the given domain,
        /// or an empty list when the procedure returns nothing.
        /// </summary>
        public async Task<List<ClsDocumentFormat>> GetDocumentFormat(long DomainID)
        {
            try
            {
                // The procedure receives its only input, the domain, as a 64-bit @DomainID
                // parameter.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter param;
                param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // ExecuteDataTable is synchronous, so Task.Run moves it to a thread-pool thread;
                // the caller's thread is freed while that pool thread waits on the database.
                DataTable dtList = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDocumentFormat]", paramCol, CommandType.StoredProcedure));

                List<ClsDocumentFormat> FormatList = new List<ClsDocumentFormat>();
                // A null table or a table with zero rows skips mapping, so callers get an empty
                // list rather than null.
                if (dtList != null && dtList.Rows.Count > 0)
                {
                    // Field<long> throws on a NULL Ref_DocType_ID because long is not nullable,
                    // while NULL string columns simply map to null.
                    IList<ClsDocumentFormat> ObjFormatList = dtList.AsEnumerable().Select(row =>
                   new ClsDocumentFormat
                   {
                       Ref_DocType_ID = row.Field<long>("Ref_DocType_ID"),
                       Doc_Type = row.Field<string>("Doc_Type"),
                       Extensions = row.Field<string>("Extensions"),
                       MimeType = row.Field<string>("MimeType")
                   }).ToList();
                    FormatList.AddRange(ObjFormatList);
                }

                return FormatList;
            }
            catch (Exception ex)
            {
                // Errors from parameter building, the procedure call or row mapping all reach the
                // caller; nothing is caught for recovery here.
                throw ex;
            }
        }

        public async Task<DocumentListWithTopic> GetUserDocumentsList(string UserCode, long DomainID, long TopicID, long CategoryID, string DocumentType, int startIndex, int Count)
        {
            try
            {
                // A single DBParameter variable is reused: each new instance is added to the
                // collection before the variable is pointed at the next one.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObJDBParameter = null;

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@TopicID", TopicID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@CategoryID", CategoryID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@DocumentType", DocumentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@StartIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@count", Count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                // A new helper is built for each call and never kept, so no connection state
                // carries over between methods.
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // ExecuteDataSet is used because this procedure returns three result sets: topics,
                // documents and rating options, in that order.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserDocumentsListWithTopic]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsTopicList> TopicListObj = new List<ClsTopicList>();
                List<ClsDocumentList> Documents = new List<ClsDocumentList>();
                DocumentListWithTopic topicdocfinal = new DocumentListWithTopic();

                // When the data set is null, the result object is returned exactly as constructed,
                // without lists being assigned here.
                if (Result != null)
                {
                    // Indexing Tables[0], Tables[1] and Tables[2] requires the procedure to return
                    // all three result sets; a missing one throws even when the earlier sets are
                    // empty.
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        // IsParent and IsDocumentsAvailable are read as Int32 flags and parentID
                        // as a long, so a NULL in any of these columns throws instead of mapping
                        // to a default.
                        IList<ClsTopicList> ObjTopicList = Result.Tables[0].AsEnumerable().Select(TopicListRow => new ClsTopicList
                        {

                            Topic_ID = TopicListRow.Field<long>("Ref_Topic_ID"),
                            Topic_Name = TopicListRow.Field<string>("Topic_Name"),
                            Topic_image = TopicListRow.Field<string>("Topic_image"),
                            Topic_Description = TopicListRow.Field<string>("Topic_Description"),
                            IsParent = TopicListRow.Field<Int32>("IsParent"),
                            IsContentAvailable = TopicListRow.Field<Int32>("IsDocumentsAvailable"),
                            ParentID=TopicListRow. Field<long>("parentID")

                        }).ToList();
                        // Rows are appended in the order the procedure returns them; no sorting or
                        // de-duplication happens here.
                        TopicListObj.AddRange(ObjTopicList);

                    }

                    // The second result set holds one row per document on the requested page.
                    if (Result.Tables[1].Rows.Count > 0)
                    {
                        // For each document, RatingOption scans every row of Tables[2] and keeps
                        // those whose Ref_Document_ID matches, in table order. With 20 documents
                        // and 100 rating rows that is 2,000 comparisons. A document with no
                        // matching rows gets an empty list, not null. AvgRating is always an empty
                        // string array, separate from the decimal AVGRating read from the
                        // AvgRating column. Dates arrive as strings and are stored as the
                        // procedure formats them.
                        IList<ClsDocumentList> ObjResult = Result.Tables[1].AsEnumerable().Select(row => new ClsDocumentList()
                        {
                            id = row.Field<long>("Ref_Document_ID"),
                            Topic_ID = row.Field<long>("Topic_ID"),
                            DocumentVersionLog_ID = row.Field<long>("Ref_DocumentVersionLog_ID"),
                            type = row.Field<string>("Doc_Type"),
                            Document = row.Field<string>("DocumentID"),
                            Keywords = row.Field<string>("Doc_Keywords"),
                            name = row.Field<string>("Name"),
                            description = row.Field<string>("Description"),
                            downloadurl = row.Field<string>("URL"),
                            IMG_DOCTYPE = row.Field<string>("IMG_DOCTYPE"),
                            thumbImage = row.Field<string>("Thumb_Image"),
                            version = row.Field<Int32>("Doc_Version"),
                            rating = row.Field<decimal>("Rating"),
                            AVGRating = row.Field<decimal>("AvgRating"),
                            IsDownloaded = row.Field<Int32>("IsDownloaded"),
                            PPRTime = row.Field<Int32>("PPRTime"),
                            DownloadAllowedID = row.Field<string>("DownloadAllowedID"),
                            SaveAs = row.Field<bool>("SaveAs"),
                            IsDownloadable = row.Field<bool>("IsDownloadable"),
                            DownloadCount = row.Field<Int32>("DownloadCount"),
                            documentSize = row.Field<string>("DocumentSize"),
                            PageLocation = row.Field<Int32>("PageLocation"),
                            createdAt = row.Field<string>("CreatedDate"),
                            LastVersionDate = row.Field<string>("LastVersionDate"),
                            AvgRating = new String[] { },
                            RatingOption = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Ref_Document_ID") == row.Field<long>("Ref_Document_ID")).Select(RO =>
                                new ClsRatingOption()
                                {
                                    RatingID = RO.Field<long>("Ref_Rating_ID"),
                                    Rating = RO.Field<string>("RatingName"),
                                    RatingShape = RO.Field<string>("RatingShape"),
                                    RatingOptionID = RO.Field<long>("Ref_RatingOption_ID"),
                                    RatingOption = RO.Field<string>("RatingOption"),
                                    RatingIconCode = RO.Field<string>("RatingIconCode"),
                                    RatingOptionValue = RO.Field<int>("RatingOptionValue"),
                                    RatingOptionSequence = RO.Field<int>("RatingOptionSequence")
                                }).ToList()
                        }).ToList();
                        // Documents are copied into the list in the procedure's order; this order
                        // is the page order the caller sees.
                        Documents.AddRange(ObjResult);
                    }

                    // Both lists are assigned even when empty, so a non-null data set always
                    // yields non-null topicList and documentList.
                    topicdocfinal.topicList = TopicListObj;
                    topicdocfinal.documentList = Documents;
                }

                return topicdocfinal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the topic tree rows for a user, filtered by category, document type and search
        /// text, from [API].[GetUserLibraryTopicList]. Unlike GetUserDocumentsList it takes no
        /// topic or paging inputs and reads only the first result set.
        /// </summary>
        public async Task<List<ClsTopicList>> GetUserLibraryTopicList(string UserCode, long DomainID, long CategoryID, string DocumentType, string SearchText)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObJDBParameter = null;

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@CategoryID", CategoryID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@DocumentType", DocumentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@SearchText", SearchText, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                // Another short-lived helper, following the same pattern as the other methods.
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // ExecuteDataSet is used even though only Tables[0] is read; any further result
                // sets are ignored.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserLibraryTopicList]", ObJParameterCOl, CommandType.StoredProcedure));


                List<ClsTopicList> TopicListObj = new List<ClsTopicList>();
                // The && short-circuits, so a null data set skips the Tables[0] access; a non-null
                // set with no tables still throws here.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // Column mapping matches the topic mapping in GetUserDocumentsList, so a
                    // change to ClsTopicList columns must be made in both places.
                    IList<ClsTopicList> ObjTopicList = Result.Tables[0].AsEnumerable().Select(TopicListRow => new ClsTopicList
                    {
                        Topic_ID = TopicListRow.Field<long>("Ref_Topic_ID"),
                        ParentID = TopicListRow.Field<long>("parentID"),
                        Topic_Name = TopicListRow.Field<string>("Topic_Name"),
                        Topic_image = TopicListRow.Field<string>("Topic_image"),
                        Topic_Description = TopicListRow.Field<string>("Topic_Description"),
                        IsParent = TopicListRow.Field<Int32>("IsParent"),
                        IsContentAvailable = TopicListRow.Field<Int32>("IsDocumentsAvailable")
                    }).ToList();
                    TopicListObj.AddRange(ObjTopicList);
                }


                // Returns an empty list, never null, when the procedure yields no topic rows.
                return TopicListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one page of documents for a topic from [API].[GetUserLibraryObjectList], without
        /// the topic list. Documents come from Tables[0] and rating options from Tables[1], one
        /// index lower than in GetUserDocumentsList.
        /// </summary>
        public async Task<List<ClsDocumentList>> GetUserLibraryObjectList(string UserCode, long DomainID, long TopicID, long CategoryID, string DocumentType, int startIndex, int Count)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObJDBParameter = null;

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@TopicID", TopicID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@CategoryID", CategoryID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@DocumentType", DocumentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                // startIndex and Count pass through unchanged; negative or zero values are not
                // checked here and are left to the procedure.
                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@StartIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@count", Count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Two result sets are expected: documents first, then the rating-option rows for
                // those documents.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserLibraryObjectList]", ObJParameterCOl, CommandType.StoredProcedure));


                List<ClsDocumentList> Documents = new List<ClsDocumentList>();

                // A non-null data set must contain Tables[1] as well, because the rating lookup
                // below reads it for every document row.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // This projection mirrors the document mapping in GetUserDocumentsList column
                    // for column. Each document's RatingOption list is built by scanning all of
                    // Tables[1] for rows with the same Ref_Document_ID, so a document with no
                    // options gets an empty list. SaveAs and IsDownloadable are read as bool, and
                    // IsDownloaded, PPRTime, DownloadCount and PageLocation as Int32; a NULL in
                    // any of them throws.
                    IList<ClsDocumentList> ObjResult = Result.Tables[0].AsEnumerable().Select(row => new ClsDocumentList()
                    {
                        id = row.Field<long>("Ref_Document_ID"),
                        Topic_ID = row.Field<long>("Topic_ID"),
                        DocumentVersionLog_ID = row.Field<long>("Ref_DocumentVersionLog_ID"),
                        type = row.Field<string>("Doc_Type"),
                        Document = row.Field<string>("DocumentID"),
                        Keywords = row.Field<string>("Doc_Keywords"),
                        name = row.Field<string>("Name"),
                        description = row.Field<string>("Description"),
                        downloadurl = row.Field<string>("URL"),
                        IMG_DOCTYPE = row.Field<string>("IMG_DOCTYPE"),
                        thumbImage = row.Field<string>("Thumb_Image"),
                        createdAt = row.Field<string>("CreatedDate"),
                        LastVersionDate = row.Field<string>("LastVersionDate"),
                        version = row.Field<Int32>("Doc_Version"),
                        rating = row.Field<decimal>("Rating"),
                        AVGRating = row.Field<decimal>("AvgRating"),
                        PPRTime = row.Field<Int32>("PPRTime"),
                        DownloadAllowedID = row.Field<string>("DownloadAllowedID"),
                        IsDownloaded = row.Field<Int32>("IsDownloaded"),
                        SaveAs = row.Field<bool>("SaveAs"),
                        IsDownloadable = row.Field<bool>("IsDownloadable"),
                        DownloadCount = row.Field<Int32>("DownloadCount"),
                        documentSize = row.Field<string>("DocumentSize"),
                        PageLocation = row.Field<Int32>("PageLocation"),
                        AvgRating = new String[] { },
                        RatingOption = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Document_ID") == row.Field<long>("Ref_Document_ID")).Select(RO =>
                            new ClsRatingOption()
                            {
                                RatingID = RO.Field<long>("Ref_Rating_ID"),
                                Rating = RO.Field<string>("RatingName"),
                                RatingShape = RO.Field<string>("RatingShape"),
                                RatingOptionID = RO.Field<long>("Ref_RatingOption_ID"),
                                RatingOption = RO.Field<string>("RatingOption"),
                                RatingIconCode = RO.Field<string>("RatingIconCode"),
                                RatingOptionValue = RO.Field<int>("RatingOptionValue"),
                                RatingOptionSequence = RO.Field<int>("RatingOptionSequence"),
                            }).ToList()
                    }).ToList();
                    // The copy keeps the procedure's ordering, so any sorting must be done by the
                    // procedure.
                    Documents.AddRange(ObjResult);
                }
                return Documents;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns documents matching a domain, document category and document name taken from the
        /// request object; a null ObjRequest throws a NullReferenceException when the first
        /// parameter is built.
        /// </summary>
        public async Task<List<ClsDocumentListByCategory>> GetDocumentListByDocumentCategory(ClsDocumentFilter ObjRequest)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObJDBParameter = null;

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", ObjRequest.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@DocumentCategory ", ObjRequest.DocumentCategory, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                ObJDBParameter = new DataHelper.DataHelper.DBParameter("@Document_name ", ObjRequest.Document_name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Only a single table is read, so each row maps directly to one
                // ClsDocumentListByCategory with no joining.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDocumentListByDocumentCategory]", ObJParameterCOl, CommandType.StoredProcedure));
                List<ClsDocumentListByCategory> LabelListObj = new List<ClsDocumentListByCategory>();

                // Zero rows or a null table returns an empty list.
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Ref_Document_ID must be non-NULL because it is read as long; the six string
                    // columns map NULL to null.
                    IList<ClsDocumentListByCategory> ObjLabelList = Result.AsEnumerable().Select(TopicListRow => new ClsDocumentListByCategory
                    {

                        Ref_Document_ID = TopicListRow.Field<long>("Ref_Document_ID"),
                        Document_name = TopicListRow.Field<string>("Document_name"),
                        DocumentID = TopicListRow.Field<string>("DocumentID"),
                        DocumentDescription = TopicListRow.Field<string>("DocumentDescription"),
                        Document_Filepath = TopicListRow.Field<string>("Document_Filepath"),
                        Doc_Keywords = TopicListRow.Field<string>("Doc_Keywords"),
                        Doc_Type = TopicListRow.Field<string>("Doc_Type")
                    }).ToList();
                    LabelListObj.AddRange(ObjLabelList);

                }

                return LabelListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the user, domain, document and page location to [API].[SetUserDocumentDownload]
        /// and returns the procedure's single scalar value as text.
        /// </summary>
        public async Task<string> SetUserDocumentDownload(string UserCode, long DomainID, long DocumentID, int PageLocation)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObJDBParameterDomainID;
                DataHelper.DataHelper.DBParameter ObJDBParameterDocumentID;
                DataHelper.DataHelper.DBParameter ObJUserCode;
                DataHelper.DataHelper.DBParameter ObJPageLocation;

                // All four parameters use the helper's default direction, since no
                // ParameterDirection is given here.
                ObJDBParameterDomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                ObJDBParameterDocumentID = new DataHelper.DataHelper.DBParameter("@Ref_Document_ID", DocumentID, DbType.Int64);
                ObJPageLocation = new DataHelper.DataHelper.DBParameter("@PageLocation", PageLocation, DbType.Int32);
                ObJUserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);

                paramCol.Add(ObJDBParameterDomainID);
                paramCol.Add(ObJDBParameterDocumentID);
                paramCol.Add(ObJPageLocation);
                paramCol.Add(ObJUserCode);

                // As in the read methods, a fresh helper is created per call from the shared
                // configuration.
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // ExecuteScalar yields the first column of the first row; Convert.ToString turns a
                // null or DBNull result into an empty string, so callers never get null. For
                // example, a procedure that selects 1 produces "1".
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[SetUserDocumentDownload]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The body is empty, so disposing has no effect and the instance stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
