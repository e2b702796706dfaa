/*
 * Each public method builds a DBParameterCollection, creates a new MSSqlDBHelper from the stored
 * configuration, and runs one stored procedure on a thread-pool thread through Task.Run. The
 * result comes back as a long, a string, JSON text or a typed list. The only state kept between
 * calls is the IConfiguration given at construction, so the methods can be called in any order and
 * do not depend on each other. Lookups read from the [API] schema procedures, while attendance,
 * session info and logging go through [dbo] procedures.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Linq;
using Galravia.API.Entity;
using Galravia.API.Entity.OpenAPI;
using Galravia.API.Entity.Shared;
using Galravia.API.Entity.Training;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.OpenAPI
{
    public class OpenAPIDataAccessLayer : IDisposable
    {
        /// <summary>
        /// The only instance state; every MSSqlDBHelper created below is built from it, so all
        /// calls use the same database settings.
        /// </summary>
        IConfiguration configuration;
        public OpenAPIDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }


		/// <summary>
		/// Returns the scalar from [API].[GetDomainID] as a long; Convert.ToInt64 turns a null
		/// scalar into 0 but throws on a DBNull value.
		/// </summary>
		public async Task<long> GetDomainID(string DomainUrl)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@DomainUrl", DomainUrl, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The helper call is synchronous, so Task.Run frees the caller while a pool thread
                // blocks on the database round trip.
                return await Task.Run(() =>
                {
                    return Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[GetDomainID]", ObJParameterCOl, CommandType.StoredProcedure));
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		
		
		 /// <summary>
		 /// Maps each result row to a ClsSwitchOptions, reading every option column by name as a
		 /// string; a missing column makes Field throw, and a DBNull cell becomes null.
		 /// </summary>
		 public async Task<List<ClsSwitchOptions>> GetDomainSwitchOptions(long DomainID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetDomainSwitchOptions]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // The list is created up front so the method returns an empty list, never null,
                // when the table is null or has no rows.
                List<ClsSwitchOptions> Result = new List<ClsSwitchOptions>();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // LastUpdatedDateTime is read as DateTime? so a DBNull date maps to null
                    // instead of throwing; DomainID is copied from the argument, not from the row.
                    IList<ClsSwitchOptions> Option = dataTable.AsEnumerable().Select(row => new ClsSwitchOptions
                    {
                        TextBoxOptions = row.Field<string>("TextBoxOptions"),
                        TextFieldOptions = row.Field<string>("TextFieldOptions"),
                        DropDownOptions = row.Field<string>("DropDownOptions"),
                        CheckBoxOptions = row.Field<string>("CheckBoxOptions"),
                        BrowseOptions = row.Field<string>("BrowseOptions"),
                        RadioButtonOptions = row.Field<string>("RadioButtonOptions"),
                        ListBoxOptions = row.Field<string>("ListBoxOptions"),
                        LanguageOptions = row.Field<string>("LanguageOptions"),
                        LastUpdatedDateTime = row.Field<DateTime?>("LastUpdatedDateTime"),
                        DomainID=DomainID
                    }).ToList();
                    Result.AddRange(Option);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the domain, assessment and count to the procedure and returns the rows as JSON;
        /// count defaults to 5 when the caller omits it.
        /// </summary>
        public async Task<string> GetAssessmentTopRankers(long domainId, long assessmentId, int count = 5)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@Ref_Domain_ID ", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@AssessmentID", assessmentId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Count ", count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetAssessmentTopRankers]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // No rows gives an empty string rather than "[]", so callers must test for an
                // empty string before parsing; Newtonsoft serializes a DataTable as an array of
                // objects keyed by column name, e.g. [{"Name":"x","Score":90}].
                if (dataTable.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(dataTable);
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as GetAssessmentTopRankers but filtered by topic, and count has no default,
        /// so every caller must supply it.
        /// </summary>
        public async Task<string> GetTopicWiseRankers(long domainId, long topicId, int count)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter = new DBParameter("@Ref_Domain_ID ", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@TopicID", topicId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Count ",count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dataTable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetTopicWiseRankers]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dataTable.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(dataTable);
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Copies eleven fields of the QR code entity into procedure parameters: Unique_ID goes as
        /// a Guid, and latitude and longitude go as strings. There is no try block, so database
        /// errors reach the caller directly.
        /// </summary>
        public async Task<string> MarkExternalUserAttendance(ClsQRCode ObjCode)
        {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@Ref_Domain_ID", ObjCode.DomainID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@EmailID", ObjCode.EmailID, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@FirstName", ObjCode.FirstName, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@LastName", ObjCode.LastName, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@MobileNumber", ObjCode.MobileNumber, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@TrainingBatchID", ObjCode.TrainingBatchID, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@QRCodeID", ObjCode.QRID, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Latitude", ObjCode.Latitude, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Longitude", ObjCode.Longitude, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@UniqueID", ObjCode.Unique_ID, DbType.Guid, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@IMEINO", ObjCode.IMEI_NO, DbType.String, ParameterDirection.Input);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() =>
                {
                    // Convert.ToString yields an empty string both for a null scalar and for
                    // DBNull, so an empty result cannot be told apart from a blank reply.
                    return Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[MarkExternalUserAttendance]", paramCol, CommandType.StoredProcedure));
                });
        }

        /// <summary>
        /// Returns the session details for one domain, batch and session as serialized JSON.
        /// </summary>
        public async Task<string> GetTrainingSessionBasicInfo(long domainId,long batchId,long sessionId)
        {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Batch_ID", batchId, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Session_ID", sessionId, DbType.Int64, ParameterDirection.Input);
                paramCol.Add(param);
                 MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable data = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[GetTrainingSessionBasicInfo]", paramCol, CommandType.StoredProcedure);
                });
                // Only null is checked here, so an empty table serializes to "[]", unlike the
                // ranker methods, which return "" when there are no rows.
                if (data != null)
                {
                    return JsonConvert.SerializeObject(data);
                }
                return "";
        }
        /// <summary>
        /// Writes one API log entry built from the request URL, payload, method, status code and
        /// error text, and returns what ExecuteNonQuery reports. That int is widened to long to
        /// match the declared return type.
        /// </summary>
        public async Task<long> SaveLog(ApiLog log)
        {
            int result = 0;
            try
            {
                
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter();
                param = new DBParameter { Name = "@RequestUrl", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = log.RequestUrl };
                paramCol.Add(param);
                param = new DBParameter { Name = "@Payload", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = log.Payload };
                paramCol.Add(param);
                param = new DBParameter { Name = "@HttpMethod", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = log.HttpMethod };
                paramCol.Add(param);
                // StatusCode is sent as Int64 regardless of the numeric type used on the log
                // entity.
                param = new DBParameter { Name = "@StatusCode", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = log.StatusCode };
                paramCol.Add(param);
                param = new DBParameter { Name = "@ErrorMessage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = log.ErrorMessage };
                paramCol.Add(param);
                // A fixed operation code is passed on every call, so this method always requests
                // the same action from the procedure.
                param = new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "I"};
                paramCol.Add(param);
                
                 MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // result stays 0 if nothing is assigned, but any exception skips the return
                // because the catch rethrows.
                result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[dbo].[SaveApiLog]", paramCol, CommandType.StoredProcedure);
                });
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace intact.
                throw;
            }
            return result;
        }
        /// <summary>
        /// Nothing to release: each MSSqlDBHelper is a local of its own method, and the class holds
        /// only the configuration reference.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
