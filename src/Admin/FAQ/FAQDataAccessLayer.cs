/*
 * Runs the FAQ administration stored procedures on SQL Server and maps their results into entity
 * objects. Each public method packs its arguments into a DBParameterCollection, builds a new
 * MSSqlDBHelper from the injected configuration, and runs one procedure (one per item in
 * SetQuestionSequence) inside Task.Run. It then turns the rows or scalar value into lists or
 * response objects. The methods share only the configuration and the objCommon field, and no call
 * order is required between them. Read methods return an empty list when the procedure gives back
 * null, no tables or no rows, and write methods return the procedure's scalar converted to a
 * string.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.FAQ;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Admin.Shared;


namespace Galravia.API.DataAccessLayer.Admin.FAQ
{
    /// <summary>
    /// Holds no open connection or other resource between calls, since every method builds its own
    /// helper. Instances can be reused for any number of calls and disposed in any order.
    /// </summary>
    public class FAQDataAccessLayer : IDisposable
    {

        #region Properties
        /// <summary>
        /// Passed unchanged into each MSSqlDBHelper that the methods create, so every procedure
        /// call uses the settings given to the constructor.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Assigned only by AddModifyFAQ, which replaces it with a new instance on every call, so
        /// no value carries over between calls.
        /// </summary>
        private Common.ClsCommon objCommon;
        #endregion


        /// <summary>
        /// Only stores the configuration; no database work happens until a method is called.
        /// </summary>
        public FAQDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }


        #region FAQTopics


        /// <summary>
        /// Sends every field of objTopic as a filter or input to GetFAQTopic and maps each returned
        /// row to a new ClsTopicDetails. The domainID field is not copied back into the results.
        /// </summary>
        public async Task<List<ClsTopicDetails>> GetTopic(string UserCode, ClsTopicDetails objTopic)
        {
            List<ClsTopicDetails> Topics = new List<ClsTopicDetails>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@TopicID", objTopic.topicID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@ParentID", objTopic.parentID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@TopicName", objTopic.name, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@TopicImage", objTopic.image, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@TopicDescription", objTopic.description, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataTable is synchronous, so it runs on a thread-pool thread to keep the
                // caller's thread free while the query runs.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetFAQTopic]", paramCol, CommandType.StoredProcedure));
                // A null table or zero rows skips mapping and leaves Topics empty, so callers get
                // an empty list rather than null.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Field<T> with a non-nullable type such as long, int or bool throws
                    // InvalidCastException when the column holds DBNull. The procedure must
                    // therefore return values in Ref_Topic_ID, ParentID, IsParent and IsActive on
                    // every row. IsParent is read as an int, not a bool.
                    var dtTopics = dt.AsEnumerable().Select(row => new ClsTopicDetails()
                    {
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        parentID = row.Field<long>("ParentID"),
                        isParent = row.Field<int>("IsParent"),
                        name = row.Field<string>("Topic_Name"),
                        description = row.Field<string>("FAQTopic_Description"),
                        image = row.Field<string>("Topic_Image"),
                        isActive = row.Field<bool>("IsActive"),
                        response = row.Field<string>("Response")
                    }).ToList();

                    Topics.AddRange(dtTopics);
                }
                return Topics;
            }
            catch (Exception ex)
            {
                // The same exception object is rethrown, so the stack trace callers see starts at
                // this method; the same holds in every catch block below.
                throw ex;
            }
        }

        /// <summary>
        /// Passes a batch of topic IDs as one string together with an action string, and the
        /// procedure applies that action to them. Each returned row is mapped to an object that
        /// carries only the Response column.
        /// </summary>
        public async Task<List<ClsActiveDeactiveTopic>> ActiveDeactiveTopic(string UserCode, ClsActiveDeactiveTopic objTopic)
        {
            List<ClsActiveDeactiveTopic> lsTopics = new List<ClsActiveDeactiveTopic>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(param);
                // The IDs travel as a single string parameter, so any splitting or parsing of the
                // list happens inside the procedure.
                param = new DBParameter("@TopicIDs", objTopic.topicIDs, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Action", objTopic.action, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveFAQTopic]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    var dtTopics = dt.AsEnumerable().Select(row => new ClsActiveDeactiveTopic()
                    {
                        response = row.Field<string>("Response"),
                    }).ToList();

                    lsTopics.AddRange(dtTopics);
                }
                return lsTopics;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validates the question, answer and search keywords before touching the database, then
        /// inserts or updates through AddModifyFAQ. The result is returned in the message field of
        /// a ClsAdminResponseInfo.
        /// </summary>
        public async Task<ClsAdminResponseInfo> AddModifyFAQ(string UserCode, ClsFAQDetail clsFAQs)
        {
            try
            {
                objCommon = new Common.ClsCommon();
                ClsAdminResponseInfo ObjResponse = new ClsAdminResponseInfo();

                // All three fields are checked against the same character set, and the procedure
                // is only called when the helper reports false for every one of them.
                bool InvalidQuestion = objCommon.IsContainSpecialChar(clsFAQs.Question, @"\|!$%()=?»«@£§€{}");
                bool InvalidAnswer = objCommon.IsContainSpecialChar(clsFAQs.Answer, @"\|!$%()=?»«@£§€{}");
                bool InvalidKeyword = objCommon.IsContainSpecialChar(clsFAQs.FAQSearch, @"\|!$%()=?»«@£§€{}");

                if (InvalidQuestion == false && InvalidAnswer == false && InvalidKeyword == false)
                {

                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DBParameter("@Ref_FAQ_ID", clsFAQs.Ref_FAQ_ID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@Ref_Domain_ID", clsFAQs.Ref_Domain_ID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@Ref_Topic_ID", clsFAQs.Ref_Topic_ID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@Question", clsFAQs.Question, DbType.String);
                    paramCol.Add(param);
                    param = new DBParameter("@Answer", clsFAQs.Answer, DbType.String);
                    paramCol.Add(param);
                    param = new DBParameter("@Sequence", clsFAQs.Sequence, DbType.Int32);
                    paramCol.Add(param);
                    param = new DBParameter("@FAQSearch", clsFAQs.FAQSearch, DbType.String);
                    paramCol.Add(param);
                    param = new DBParameter("@Active_Flag", clsFAQs.Active_Flag, DbType.Boolean);
                    paramCol.Add(param);
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // Convert.ToString turns a null or DBNull scalar into an empty string, so the
                    // message is never null when the procedure returns no value.
                    ObjResponse.message = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyFAQ]", paramCol, CommandType.StoredProcedure)));
                }
                else
                {
                    // Gives callers a fixed marker they can test for rejected input; no database
                    // call is made on this path.
                    ObjResponse.message = "INVALIDINPUT";
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a string of FAQ IDs with a domain ID and an integer flag to ActiveDeActiveFAQs.
        /// The message is whatever scalar the procedure returns, converted to a string.
        /// </summary>
        public async Task<ClsAdminResponseInfo> ActiveDeActiveFAQs(string UserCode, ClsActiveDeActiveFAQ ObjFAQ)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Ref_FAQ_IDs", ObjFAQ.Ref_FAQ_IDs, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Domain_ID", ObjFAQ.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@FAQFlag", ObjFAQ.FAQFlag, DbType.Int32);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                ClsAdminResponseInfo ObjResponse = new ClsAdminResponseInfo();
                ObjResponse.message = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ActiveDeActiveFAQs]", paramCol, CommandType.StoredProcedure)));

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Filters the FAQ list by domain, search keyword, a topic ID string and an active flag.
        /// Unlike AddModifyFAQ, this method passes the flag as a string, not a Boolean.
        /// </summary>
        public async Task<List<ClsFAQsList>> GetFAQsList(string UserCode, long DomainID, string SearchKeyword, string TopicIDs, string Active_Flag)
        {
            try
            {
                List<ClsFAQsList> ObjTheme = new List<ClsFAQsList>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@UserCode ", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@SearchKeyword", SearchKeyword, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@TopicIDs", TopicIDs, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Active_Flag", Active_Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet may return several tables, but only the first is read, and any
                // further result sets are ignored.
                DataSet DS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFAQsList]", ObJParameterCOl, CommandType.StoredProcedure));
                if (DS != null && DS.Tables.Count > 0)
                {
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        // Each row gives one list item carrying topic name, keywords, sequence and
                        // active flag but no answer text. Question_SequenceNo must hold a non-null
                        // int, or Field<int> throws.
                        var ObjFAQ = (from Row in DS.Tables[0].AsEnumerable()
                                      select new ClsFAQsList()
                                      {
                                          Ref_FAQ_ID = Row.Field<long>("Ref_QuestionAnswer_ID"),
                                          Ref_Topic_ID = Row.Field<long>("Ref_FAQTopic_ID"),
                                          TopicName = Row.Field<string>("FAQTopic_Name"),
                                          Question = Row.Field<string>("FAQ_Question"),
                                          FAQ_Keywords = Row.Field<string>("FAQ_Search_Keywords"),
                                          Sequence = Row.Field<int>("Question_SequenceNo"),
                                          Active_Flag = Row.Field<bool>("Active_Flag")
                                      }).ToList();
                        ObjTheme.AddRange(ObjFAQ);
                    }
                }
                return ObjTheme;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads one topic's ID, name and description for the given domain. The result is still a
        /// list, holding every row the procedure returns, so it may contain more than one entry.
        /// </summary>
        public async Task<List<ClsFAQData>> GetTopicDetails(string UserCode, long DomainID, long Ref_Topic_ID)
        {
            try
            {
                List<ClsFAQData> ObjFAQ = new List<ClsFAQData>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Topic_ID", Ref_Topic_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet DS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFAQTopicDetails]", ObJParameterCOl, CommandType.StoredProcedure));
                if (DS != null && DS.Tables.Count > 0)
                {
                    // The second Rows.Count check is a guard on the same first table; when it is
                    // empty the list stays empty.
                    DataTable dt = DS.Tables[0]; if (DS.Tables[0].Rows.Count > 0)
                    {
                        var objFAQ = (from Row in dt.AsEnumerable()
                                      select new ClsFAQData()
                                      {
                                          FAQRefTopicID = Row.Field<long>("Ref_FAQTopic_ID"),
                                          FAQTopicName = Row.Field<string>("FAQTopic_Name"),
                                          FAQTopicDesc = Row.Field<string>("FAQTopic_Description"),
                                      }).ToList();
                        ObjFAQ.AddRange(objFAQ);
                    }
                }
                return ObjFAQ;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method for Save the Question sequence of FAQ's
        /// </summary>

        public async Task<string> SetQuestionSequence(string UserCode, ClsSequenceList ObjSequence)
        {
            // Ends up holding the scalar from the last procedure call, or stays empty when the
            // sequence list has no items.
            string message = "";
            try
            {
                // Each item is saved by its own procedure call, one after another, and each call
                // is awaited before the next begins. If a call throws, the calls made before it
                // have already run and are not undone here. A null Sequence list makes the foreach
                // throw NullReferenceException.
                foreach (ClsSequence Sequence in ObjSequence.Sequence)
                {
                    /* Common Parameters Used to Call SP */
                    DBParameterCollection paramCol = new DBParameterCollection();
                    // A new parameter collection is built for each item, because the values differ
                    // on every pass through the loop.
                    DBParameter param = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DBParameter("@DomainID", Sequence.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@Ref_Question_ID", Sequence.Ref_Question_ID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@Sequence", Sequence.Sequence, DbType.Int32);
                    paramCol.Add(param);
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                    Galravia.API.Entity.Shared.ClsResponseInfo ObjResponse = new Galravia.API.Entity.Shared.ClsResponseInfo();
                    // Each pass overwrites message, so with three items the method returns only
                    // the third call's result, and the results of the first two are discarded.
                    message = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[SetQuestionSequence]", paramCol, CommandType.StoredProcedure)));
                }
                return message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads one FAQ, including its answer text, in the same ClsFAQDetail shape that
        /// AddModifyFAQ accepts, so the result can be edited and sent back. It still returns a list
        /// of every row the procedure returns.
        /// </summary>
        public async Task<List<ClsFAQDetail>> GetFAQDetails(string UserCode, long DomainID, long Ref_FAQ_ID)
        {
            try
            {
                List<ClsFAQDetail> ObjFAQ = new List<ClsFAQDetail>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@UserCode ", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_FAQ_ID ", Ref_FAQ_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet DS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFAQDetails]", ObJParameterCOl, CommandType.StoredProcedure));
                if (DS != null && DS.Tables.Count > 0)
                {
                    DataTable dt = DS.Tables[0]; if (DS.Tables[0].Rows.Count > 0)
                    {
                        var objFAQ = (from Row in dt.AsEnumerable()
                                      select new ClsFAQDetail()
                                      {
                                          // Ref_QuestionAnswer_ID is mapped to Ref_FAQ_ID, the
                                          // same ID that AddModifyFAQ sends back as @Ref_FAQ_ID.
                                          Ref_FAQ_ID = Row.Field<long>("Ref_QuestionAnswer_ID"),
                                          Ref_Topic_ID = Row.Field<long>("Ref_FAQTopic_ID"),
                                          Question = Row.Field<string>("FAQ_Question"),
                                          Answer = Row.Field<string>("FAQ_Answer"),
                                          FAQSearch = Row.Field<string>("FAQ_Search_Keywords"),
                                          Sequence = Row.Field<int>("Question_SequenceNo"),
                                          Active_Flag = Row.Field<bool>("Active_Flag")
                                      }).ToList();
                        ObjFAQ.AddRange(objFAQ);
                    }
                }
                return ObjFAQ;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the FAQs of one topic in the ClsFAQExport shape, with question, answer, sequence
        /// and keywords but no topic or active flag.
        /// </summary>
        public async Task<List<ClsFAQExport>> GetFAQ(string UserCode, long DomainID, long Ref_Topic_ID)
        {
            try
            {
                List<ClsFAQExport> ObjFAQ = new List<ClsFAQExport>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Topic_ID", Ref_Topic_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet DS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFAQ]", ObJParameterCOl, CommandType.StoredProcedure));
                if (DS != null && DS.Tables.Count > 0)
                {
                    DataTable dt = DS.Tables[0]; if (DS.Tables[0].Rows.Count > 0)
                    {
                        var objFAQ = (from Row in dt.AsEnumerable()
                                      select new ClsFAQExport()
                                      {
                                          // The export fields are renamed from the database
                                          // columns, so the column names the procedure returns
                                          // must match these strings exactly, or Field throws
                                          // ArgumentException.
                                          QuestionID = Row.Field<long>("Ref_QuestionAnswer_ID"),
                                          FAQ_Question_Text = Row.Field<string>("FAQ_Question"),
                                          FAQ_Answer = Row.Field<string>("FAQ_Answer"),
                                          Set_FAQ_Sequence_No = Row.Field<int>("Question_SequenceNo"),
                                          Keywords_For_Search = Row.Field<string>("FAQ_Search_Keywords"),
                                      }).ToList();
                        ObjFAQ.AddRange(objFAQ);
                    }
                }
                return ObjFAQ;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Left empty because the class holds nothing to release, which lets callers wrap it in a
        /// using block without side effects.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
