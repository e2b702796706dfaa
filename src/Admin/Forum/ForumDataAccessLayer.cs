/*
 * Admin forum data access: each public method packs its arguments into a DBParameterCollection,
 * builds a fresh MSSqlDBHelper from the stored configuration, and runs one stored procedure on a
 * thread-pool thread via Task.Run. Two methods return the procedure's scalar result as a string,
 * and the other four return the whole DataSet for callers to read. Calls share nothing beyond the
 * configuration, so they may come in any order. Every method catches any exception and throws it
 * again to the caller.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Forum;
using Galravia.API.Entity.Forum;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Admin.Forum
{
    /// <summary>
    /// Holds no connection of its own; the configuration is its only instance state.
    /// </summary>
    public class ForumDataAccessLayer : IDisposable
    {
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Runs once, before the type is first used, however many instances are created.
        /// </summary>
        static ForumDataAccessLayer()
        {
            // This adds to the same process-wide callback as the gateway layer, once per
            // process rather than once per instance.
            ServicePointManager.ServerCertificateValidationCallback +=
                 (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Keeps the configuration; each method builds its own MSSqlDBHelper from it, so no helper
        /// outlives a call.
        /// </summary>
        public ForumDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        #region Admin Forum Activity
        /// <summary>
        /// Sends the five activity fields to USP_ManageForumActivity. Ref_Object_Id goes as a
        /// string, domain and creator go as Int64, and Flag is passed through unchanged for the
        /// procedure to interpret.
        /// </summary>
        public async Task<string> ManageForumActivity(adminActivityBO objActivity)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Object_ID", objActivity.Ref_Object_Id, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Domain_ID", objActivity.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Object_Type", objActivity.Object_Type, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Created_By", objActivity.Created_By, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Flag", objActivity.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Task.Run moves the blocking ExecuteScalar onto a pool thread, so the await frees
                // the caller's thread but still occupies one pool thread.
                var result = await Task.Run(() => objDBHelper.ExecuteScalar("[dbo].[USP_ManageForumActivity]", ObJParameterCOl, CommandType.StoredProcedure));
                // ToString runs after the await: a DBNull scalar yields an empty string, while a
                // null one throws NullReferenceException, which the catch below rethrows.
                return result.ToString();
            }
            catch (Exception ex)
            {
                // Every method here ends with this catch, so callers get the exception with its
                // original type.
                throw ex;
            }
        }
        #endregion

        #region Forum Flags
        public async Task<DataSet> GetFroumFlagDetails(long DomainID, long Ref_User_Id)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@loggedUserId", Ref_User_Id, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_ForumFlagDetails]", ObJParameterCOl, CommandType.StoredProcedure));
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// Reads edit history from USP_GetPostEditHistory, filtered by domain, poster and post
        /// taken from the request model; the table layout is left to the caller.
        /// </summary>
        public async Task<DataSet> GetForumPostsEditList(adminForumPostRequestModel objForumPostRequest)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", objForumPostRequest.Ref_Domain_id, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@PostedBy", objForumPostRequest.Posted_by, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Post_Id", objForumPostRequest.Ref_Post_ID, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_GetPostEditHistory]", ObJParameterCOl, CommandType.StoredProcedure));
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Takes only the domain, so USP_GetForumRequestForDeletion receives no user or post
        /// filter.
        /// </summary>
        public async Task<DataSet> GetForumDeleteDetails(long DomainID)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_GetForumRequestForDeletion]", ObJParameterCOl, CommandType.StoredProcedure));
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same request model as GetForumPostsEditList but adds loggedUserId and Flag,
        /// five parameters in all, and returns the DataSet that USP_DeletePostDetails produces.
        /// </summary>
        public async Task<DataSet> GetDeleteFlagPostsList(adminForumPostRequestModel objForumPostRequest)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", objForumPostRequest.Ref_Domain_id, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@loggedUserId", objForumPostRequest.loggedUserId, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@PostedBy", objForumPostRequest.Posted_by, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Post_ID", objForumPostRequest.Ref_Post_ID, DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Flag", objForumPostRequest.Flag, DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_DeletePostDetails]", ObJParameterCOl, CommandType.StoredProcedure));
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same scalar path as ManageForumActivity, with Interest as a string and
        /// domain and creator as Int64.
        /// </summary>
        public async Task<string> ManageUserInterest(InterestBO objInterest)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Interest", objInterest.Interest, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Domain_ID", objInterest.Ref_Domain_Id, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Created_By", objInterest.Created_By, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Flag", objInterest.Flag, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Here ToString runs inside the lambda, so a null scalar throws on the pool thread
                // and surfaces at the await; the caller sees the same outcome.
                var result = await Task.Run(() => objDBHelper.ExecuteScalar("[dbo].[USP_ManageUserInterest]", ObJParameterCOl, CommandType.StoredProcedure).ToString());
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Empty because the class holds nothing disposable; IDisposable only lets callers wrap it
        /// in a using block.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
