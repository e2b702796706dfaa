using System;
using System.Data;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.AuditLog;

namespace Galravia.API.DataAccessLayer.Admin.AuditLog
{
    public class AuditLogDataAccessLayer : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Passed to the new MSSqlDBHelper that SetUserAuditLog builds on each call.
        /// </summary>
        IConfiguration _configuration;
        private readonly RedisCacheService _cache;
        #endregion

        /// <summary>
        /// AuditLogDataAccessLayer
        /// </summary>
        /// <param name="iconfiguration">IConfiguration iconfiguration</param>
        /// <param name="cache">cache</param>
        public AuditLogDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _cache = cache;
            _configuration = iconfiguration;
        }

        #region Public Method

        /// <summary>
        /// SetUserAuditLog
        /// </summary>
        /// <param name="UserCode">UserCode</param>
        /// <param name="ObjLog">ObjLog</param>
        /// <returns>string</returns>
        public async Task<string> SetUserAuditLog(string UserCode, ClsAuditLog ObjLog)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                // DomainId is sent as a 64-bit integer and the other three values as strings,
                // under the parameter names given to [API].[SetUserAuditLog].
                DBParameter paramDomainId = new DBParameter("@DomainID", ObjLog.DomainId, DbType.Int64);
                paramCol.Add(paramDomainId);
                // The same variable is reassigned for each parameter, and each DBParameter is
                // added to the collection before the reference is replaced, so all four are sent.
                paramDomainId = new DBParameter("@ObjectID", ObjLog.ObjectId, DbType.String);
                paramCol.Add(paramDomainId);
                paramDomainId = new DBParameter("@Action", ObjLog.Action, DbType.String);
                paramCol.Add(paramDomainId);
                // UserCode comes from the method argument, not from ObjLog, so the caller decides
                // which user is recorded.
                paramDomainId = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramDomainId);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Task.Run moves the synchronous ExecuteDataTable call onto a thread-pool thread
                // so the method can be awaited.
                DataTable dtAppAccessControl = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[SetUserAuditLog]", paramCol, CommandType.StoredProcedure);
                });


                // The result is an empty string whenever the procedure call returns without
                // throwing; exceptions go to the caller through the catch below.
                return "";
            }
            catch (Exception ec)
            {
                throw ec;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose has an empty body, so a using block around this class releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion Dispose
    }
}
