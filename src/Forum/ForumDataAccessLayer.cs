/*
 * Sends forum, post, answer, interest and invite requests to SQL Server stored procedures and
 * hands the results back as a DataTable, a DataSet, a scalar string or a mapped list of
 * ForumModel. Each public method follows the same path. It builds a new DBParameterCollection of
 * named input parameters, creates a new MSSqlDBHelper from the stored configuration, and runs one
 * procedure. Several methods share a procedure and differ only in the @Flag value, which is either
 * passed in by the caller or fixed inside the method. The configuration reference is the only
 * shared state, so no call order is needed and exceptions reach the caller.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Forum;

namespace Galravia.API.DataAccessLayer.Forum
{
    /// <summary>
    /// Holds nothing but the configuration reference, so instances can be reused across calls or
    /// created per request; each method opens its own helper and keeps nothing between calls.
    /// </summary>
    public class ForumDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Passed into every MSSqlDBHelper the methods create, so all database calls read their
        /// settings from this one object; it is set once in the constructor and never reassigned.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// Stores the injected configuration as it is; no settings are read or checked here, so a
        /// missing setting only shows up when a method first builds a helper.
        /// </summary>
        public ForumDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }
        public DataTable GetUserInterest(InterestBO objInterest)
        {
            try
            {
                // A new collection is built for every call, so parameters from one call never
                // carry over into the next.
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                // One variable is reassigned for each parameter, and every new DBParameter is
                // added to the collection before the variable is pointed at the next one.
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Interest", objInterest.Interest, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objInterest.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Created_By", objInterest.Created_By, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", objInterest.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                // A helper is created per call from the stored configuration rather than kept in a
                // field, which is why the class itself holds no connection.
                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                DataTable objDs = dbHelper.ExecuteDataTable("[dbo].[USP_ManageUserInterest]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                // Passes the caught exception on unchanged to the caller; nothing is logged,
                // wrapped or swallowed here, so a database or parameter failure ends the call with
                // that same exception object.
                throw _Error;
            }
        }
        public DataSet GetForumList(long DomainID, string LoginUserCode, string Flag)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@CreatedBy", LoginUserCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // ExecuteDataSet is used rather than ExecuteDataTable, so callers index into
                // Tables themselves and must cope with however many tables come back.
                DataSet objDs = dbHelper.ExecuteDataSet("[dbo].[USP_ManageForums]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        public DataSet GetPostsByForumId(long DomainID, long Ref_Forum_ID, long CreatedBy)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_ID", Ref_Forum_ID, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", CreatedBy, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // Fixed flag literal; to reach another branch of USP_ManageForums a caller must
                // use GetForumList or ManageForum, which take the flag as input.
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "GETPOSTs", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                DataSet objDs = dbHelper.ExecuteDataSet("[dbo].[USP_ManageForums]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Sends seventeen values, sixteen from the ForumModel plus the caller's login code, to the
        /// forum procedure. It returns the first column of the first row from ExecuteScalar as a
        /// string. Convert.ToString turns a null result into an empty string, and DBNull also
        /// becomes an empty string, so callers get a string back and never null.
        /// </summary>
        public string ManageForum(ForumModel objForum, string LoginUserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;

                // The id and the flag (sent further down) both come from the model, so the same
                // method carries whichever write branch the caller selects through objForum.Flag.
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_ID", objForum.Ref_Forum_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ForumName", objForum.ForumName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ForumIdentifier", objForum.ForumIdentifier, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Description", objForum.ForumDescription, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ForumRule", objForum.ForumRule, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Topic_ID", objForum.Ref_Topic_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // objectType and objectValues are passed through as plain strings; any list or
                // delimiter format inside them is agreed between the caller and the procedure, not
                // checked here.
                dbParam = new DataHelper.DataHelper.DBParameter("@objectType", objForum.objectType, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@objectValues", objForum.objectValues, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // IsPublic and Is_Active travel as DbType.Boolean, so the model must supply values
                // the helper can send as booleans.
                dbParam = new DataHelper.DataHelper.DBParameter("@IsPublic", objForum.IsPublic, System.Data.DbType.Boolean, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@FilePath", objForum.Filepath, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // Admin users go over as one string, so a set of users has to be packed into a
                // single value by the caller before this call.
                dbParam = new DataHelper.DataHelper.DBParameter("@adminUsers", objForum.AdminUsers, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@IsActive", objForum.Is_Active, System.Data.DbType.Boolean, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objForum.Ref_Domain_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // The login code is sent as a string @CreatedBy, which matches GetForumList's use
                // of the same name and type.
                dbParam = new DataHelper.DataHelper.DBParameter("@CreatedBy", LoginUserCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", objForum.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // PostRight and ReplyOnPostRight are passed through as strings without any check;
                // their allowed values are set by the procedure.
                dbParam = new DataHelper.DataHelper.DBParameter("@PostRight", objForum.PostRight, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ReplyOnPostRight", objForum.ReplyOnPostRight, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);


                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // Convert.ToString is used here rather than ToString, so a missing scalar comes
                // back as an empty string and no exception is thrown.
                return Convert.ToString(dbHelper.ExecuteScalar("[dbo].[USP_ManageForums]", parameters, CommandType.StoredProcedure));
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Reads posts through the posts procedure with the fixed flag "S". The domain, the
        /// logged-in user id, the poster id and the post id are sent as separate Int64 values, so a
        /// caller can filter by poster and still identify the viewer. The whole DataSet is
        /// returned.
        /// </summary>
        public DataSet GetForumPostsList(ForumPostRequestModel objForumPostRequest)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objForumPostRequest.Ref_Domain_id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // loggedUserId is sent apart from @PostedBy; the viewer and the author of the
                // posts are two different inputs to the procedure.
                dbParam = new DataHelper.DataHelper.DBParameter("@loggedUserId", objForumPostRequest.loggedUserId, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", objForumPostRequest.Posted_by, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objForumPostRequest.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "S", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // Every result set from the procedure is returned as it is, with no mapping to
                // models.
                DataSet objDs = dbHelper.ExecuteDataSet("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }

        public string ManageForumPosts(ForumPostModel objForum, string LoginUserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;

                // Ref_Post_ID comes from the model, so any id handling, such as a zero or a new
                // id, is left to the procedure.
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objForum.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostTitle", objForum.PostTitle, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Description", objForum.Description, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Hashtags", objForum.Hashtags, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@FilePath", objForum.FilePath, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@objectType", objForum.objectType, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@objectValues", objForum.objectValues, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objForum.Ref_Domain_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // Created_By goes out under the name @PostedBy, the same name the read methods use
                // to filter by author.
                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", objForum.Created_By, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ImageName", objForum.ImageName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_ID", objForum.Ref_Forum_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                // The flag is fixed, so unlike ManageForum the caller cannot pick the branch
                // through the model.
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "I", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);


                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // Convert.ToString gives an empty string when the scalar is null or DBNull.
                return Convert.ToString(dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure));
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Sends only the post id, the deletion reason and the fixed flag "D" to the posts
        /// procedure. No domain or user id goes with the request, so any limit on who may delete
        /// has to come from the caller or from the procedure.
        /// </summary>
        public string DeleteRequest(DeletePostModal objDeletePost)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objDeletePost.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@ReasonForDeletion", objDeletePost.ReasonForDeletion, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "D", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);


                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // ToString is called directly on the scalar, so a null from ExecuteScalar throws a
                // NullReferenceException here, where Convert.ToString in the sibling methods would
                // give an empty string; the procedure has to return a value.
                return dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure).ToString();
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Sends the domain id with the fixed flag "A" to the posts procedure and returns only the
        /// first result table, through ExecuteDataTable.
        /// </summary>
        public DataTable AllFlags(long DomainId)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainId, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "A", System.Data.DbType.String, System.Data.ParameterDirection.Input);

                parameters.Add(dbParam);
                // The helper is created and used in one expression, because it is needed for only
                // this one call.
                DataTable objDs = new DataHelper.DataHelper.MSSqlDBHelper(configuration).ExecuteDataTable("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        public string PostAction(UserFlagModel objUserFlagModel)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objUserFlagModel.Ref_Post_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@objectValues", objUserFlagModel.Action_Value, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objUserFlagModel.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", objUserFlagModel.CreatedBy, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", objUserFlagModel.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                return dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure).ToString();
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }

        public string AnswerAction(AnswerActionModel objAnswerActionModel)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Answer_Id", objAnswerActionModel.Ref_Answer_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@objectValues", objAnswerActionModel.Action_Value, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objAnswerActionModel.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@AnsweredBy", objAnswerActionModel.CreatedBy, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", objAnswerActionModel.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                return dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPostAnswers]", parameters, CommandType.StoredProcedure).ToString();
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Writes an answer through the answers procedure with the fixed flag "I". It sends the
        /// post id, the answer id, the parent answer id, the author, the domain, the description
        /// and the file path, and returns the scalar as a string, giving an empty string when the
        /// scalar is null.
        /// </summary>
        public string ManageForumPostAnswers(ReplyModel objReply)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;

                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objReply.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Description", objReply.Description, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@FilePath", objReply.FilePath, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@AnsweredBy", objReply.AnsweredBy, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Answer_Id", objReply.Ref_Answer_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // Parent_Answer_Id is passed as an Int64 like the other ids; how a zero or missing
                // parent is treated is up to the procedure.
                dbParam = new DataHelper.DataHelper.DBParameter("@Parent_Answer_Id", objReply.Parent_Answer_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objReply.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "I", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);


                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                return Convert.ToString(dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPostAnswers]", parameters, CommandType.StoredProcedure));
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Sends part of a ForumPostModel to the posts procedure with the fixed flag "V" and
        /// returns the scalar as a string. Compared with ManageForumPosts it leaves out the
        /// description, hashtags, object fields, image name and forum id, so the procedure sees
        /// only the post id, title, file path, author and domain.
        /// </summary>
        public string ValidateForumPost(ForumPostModel objForum)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;

                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_ID", objForum.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostTitle", objForum.PostTitle, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@FilePath", objForum.FilePath, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", objForum.Created_By, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objForum.Ref_Domain_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // The fixed "V" keeps this call apart from the "I" write sent for the same model
                // in ManageForumPosts.
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "V", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);


                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                // Convert.ToString gives an empty string when the procedure returns no scalar, so
                // callers check the text and need no null check.
                return Convert.ToString(dbHelper.ExecuteScalar("[dbo].[USP_ManageForumPosts]", parameters, CommandType.StoredProcedure));
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }

        public List<ForumModel> GetForumLists(string UserCode,ClsForumFilter ObjClsForumFilter)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                // This DBParameter constructor takes three arguments and no direction, unlike the
                // other methods.
                dbParam = new DataHelper.DataHelper.DBParameter("@DomainID", ObjClsForumFilter.DomainID, DbType.Int64);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                parameters.Add(dbParam);
                // Several forum ids travel in one string, so the caller must format them the way
                // the procedure reads them.
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_IDs", ObjClsForumFilter.Ref_Forum_IDs, DbType.String);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper objHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                DataSet objDs = objHelper.ExecuteDataSet("[API].[GetForumLists]", parameters, CommandType.StoredProcedure);

                List<ForumModel> objDocumentList = new();
                // Guards the mapping: a null DataSet, a DataSet with no tables, or a first table
                // with no rows all skip it, and the method returns the empty list created above.
                if (objDs != null && objDs.Tables.Count > 0 && objDs.Tables[0].Rows.Count > 0)
                {
                    // Reads five columns by name, so the procedure's columns must keep these
                    // names. Field<long> and Field<bool> throw when a column holds DBNull, while
                    // Field<string> returns null. For example, a row with Ref_Forum_ID 7 and
                    // Is_Active true becomes a ForumModel with those two values and its three
                    // strings. Properties not listed keep their default values.
                    IList<ForumModel> _Result = objDs.Tables[0].AsEnumerable()
                        .Select(row => new ForumModel()
                        {
                            Ref_Forum_ID = row.Field<long>("Ref_Forum_ID"),
                            ForumIdentifier = row.Field<string>("ForumIdentifier"),
                            ForumName = row.Field<string>("ForumName"),
                            ForumDescription = row.Field<string>("ForumDescription"),
                            Is_Active = row.Field<bool>("Is_Active")
                        }).ToList();
                    // The mapped rows are copied into the list made before the guard, so both the
                    // empty case and the filled case return the same object.
                    objDocumentList.AddRange(_Result);
                }

                return objDocumentList;
            }
            catch
            {
                // A bare throw passes the current exception on to the caller; no handling happens
                // at this level.
                throw;
            }
        }
        public DataSet GetForumPostsEditList(ForumPostRequestModel objForumPostRequest)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objForumPostRequest.Ref_Domain_id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@PostedBy", objForumPostRequest.Posted_by, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Post_Id", objForumPostRequest.Ref_Post_ID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                DataSet objDs = dbHelper.ExecuteDataSet("[dbo].[USP_GetPostEditHistory]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Runs the invite procedure with the domain, the forum and a flag from the caller, and
        /// returns the whole DataSet, so the caller picks the branch and reads every result set.
        /// </summary>
        public DataSet GetForumUserList(long DomainID,long Ref_Forum_Id, string Flag)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_Id", DomainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_Id", Ref_Forum_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                DataSet objDs = dbHelper.ExecuteDataSet("[dbo].[USP_ManageForumInvite]", parameters, CommandType.StoredProcedure);
                return objDs;
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }
        /// <summary>
        /// Sends an invite to the invite procedure with the fixed flag "I". The ids of the invited
        /// users are sent as one string, so a list has to be packed by the caller. The scalar
        /// result is returned through Convert.ToString, which gives an empty string when it is
        /// null.
        /// </summary>
        public string InviteMembers(InviteRequestBO objInvite)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameters = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dbParam = null;

                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Forum_Id", objInvite.Ref_Forum_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                // userIds is passed through without splitting or checks, and its format is agreed
                // between the caller and the procedure.
                dbParam = new DataHelper.DataHelper.DBParameter("@UserIds", objInvite.userIds, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@CreatedBy", objInvite.CreatedBy, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);
                dbParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_Id", objInvite.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter("@Flag", "I", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                parameters.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper dbHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);
                return Convert.ToString(dbHelper.ExecuteScalar("[dbo].[USP_ManageForumInvite]", parameters, CommandType.StoredProcedure));
            }
            catch (Exception _Error)
            {
                throw _Error;
            }
        }

        /// <summary>
        /// Has nothing to release, because the class keeps only the configuration reference;
        /// callers may wrap instances in using blocks, but calling Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
