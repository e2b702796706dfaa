/*
 * Reads and saves integration provider settings and queries provider content through stored
 * procedures. Each method builds its own MSSqlDBHelper from the injected configuration. Listing
 * reads two result tables and nests model rows under their provider in memory. Saving writes the
 * provider row first, then uses the ID it returns to save each model, then turns that ID into a
 * status code. The content query returns the result table as a JSON string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Integration;

namespace Galravia.API.DataAccessLayer.Integration
{
    /// <summary>
    /// Keeps no state beyond the configuration, and Dispose releases nothing, so wrapping it in a
    /// using block costs nothing.
    /// </summary>
    public class ContentProviderDataAccessLayer :IDisposable
    {
        /// <summary>
        /// Passed to every MSSqlDBHelper created here; it is the only field, so one instance can
        /// serve repeated calls.
        /// </summary>
        private readonly IConfiguration _configuration;

        public ContentProviderDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        #region Content Provider Configuration
        /// <summary>
        /// Returns an empty list, not null, when the first result table has no rows. The second
        /// table, holding the models, is only read when providers exist.
        /// </summary>
        public List<ClsIntegrationProvider> GetIntegrationProviderList(Int64 DomainID, string ProviderType)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramProviderType = new DBParameter("@ProviderType", ProviderType, DbType.String);
                paramCol.Add(paramProviderType);

                DBParameter paramDomainID = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(paramDomainID);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet Result = objDBHelper.ExecuteDataSet("[API].[GetIntegrationProviderList]", paramCol, CommandType.StoredProcedure);

                List<ClsIntegrationProvider> ObjResponse = new List<ClsIntegrationProvider>();
                // The null check guards the whole DataSet, but Tables[0] must exist whenever a
                // DataSet comes back.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
			    {
                    // Each provider row scans all of Tables[1] for matching
                    // Ref_IntegrationProvider_ID values. For example, provider 7 gets only the
                    // model rows whose ID is 7, and a provider with no models gets an empty list.
                    // Field<T> with a non-nullable type such as bool, int or decimal throws on a
                    // DBNull column.
                    var clsIntegrationProvider = Result.Tables[0].AsEnumerable().Select(row => new ClsIntegrationProvider
                    {
                        IntegrationID = row.Field<Int64>("Ref_IntegrationProvider_ID"),
                        ProviderIdentifier = row.Field<string>("ProviderIdentifier"),
                        ProviderName = row.Field<string>("ProviderName"),
                        ProviderType = row.Field<string>("ProviderType"),
                        Activated = row.Field<bool>("Activated"),
                        ImageUrl = row.Field<string>("ImageUrl"),
                        PrivacyPolicy = row.Field<string>("PrivacyPolicy"),
                        ProviderExtraInfo = row.Field<string>("ProviderExtraInfo"),
                        providerModels = Result.Tables[1].AsEnumerable().Where(x=> x.Field<Int64>("Ref_IntegrationProvider_ID") == row.Field<Int64>("Ref_IntegrationProvider_ID"))
                                        .Select(Models=> new ClsIntegrationProviderModels
                                        {
                                            ProviderModelID = Models.Field<Int64>("Ref_ProviderModel_ID"),
                                            ModelName = Models.Field<string>("ModelName"),
                                            ContentCount = Models.Field<int>("ContentCount"),
                                            UserCount = Models.Field<int>("UserCount"),
                                            ModelPrice = Models.Field<decimal>("ModelPrice"),
                                        }).ToList(),
                    }).ToList();
                    ObjResponse.AddRange(clsIntegrationProvider);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column or table, reaches the caller unchanged
                // in type; nothing is logged here.
                throw ex;
            }
        }


        /// <summary>
        /// An incoming IntegrationID of 0 is treated as an add and a positive one as an update. The
        /// returned string reports which happened or that the provider exists.
        /// </summary>
        public async Task<string> AddModifyIntegrationProvider(string UserCode, ClsIntegrationProvider ObjIntegrationProvider)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramProfileCode = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramProfileCode);

                DBParameter paramIntegrationID = new DBParameter("@IntegrationID", ObjIntegrationProvider.IntegrationID, DbType.Int64);
                paramCol.Add(paramIntegrationID);

                DBParameter paramProviderIdentifier = new DBParameter("@ProviderIdentifier", ObjIntegrationProvider.ProviderIdentifier, DbType.String);
                paramCol.Add(paramProviderIdentifier);

                DBParameter paramProviderName = new DBParameter("@ProviderName", ObjIntegrationProvider.ProviderName, DbType.String);
                paramCol.Add(paramProviderName);

                DBParameter paramProviderType = new DBParameter("@ProviderType", ObjIntegrationProvider.ProviderType, DbType.String);
                paramCol.Add(paramProviderType);

                DBParameter paramImageUrl = new DBParameter("@ImageUrl", ObjIntegrationProvider.ImageUrl, DbType.String);
                paramCol.Add(paramImageUrl);

                DBParameter paramPrivacyPolicy = new DBParameter("@PrivacyPolicy", ObjIntegrationProvider.PrivacyPolicy, DbType.String);
                paramCol.Add(paramPrivacyPolicy);

                DBParameter paramProviderExtraInfo = new DBParameter("@ProviderExtraInfo", ObjIntegrationProvider.ProviderExtraInfo, DbType.String);
                paramCol.Add(paramProviderExtraInfo);

                DBParameter paramIsActive = new DBParameter("@IsActive", ObjIntegrationProvider.IsActive, DbType.String);
                paramCol.Add(paramIsActive);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToInt64 turns a null scalar into 0, which skips the model loop and
                // yields INTEGRATIONPROVIDEREXISTS.
                Int64 IntegrationID = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyIntegrationProvider]", paramCol, CommandType.StoredProcedure)));


                // Models are saved under the ID the procedure returned, not the incoming one, so
                // the models of a newly added provider attach to its new ID.
                if (IntegrationID > 0)
                {
                    // providerModels must not be null here. Models are sent one call at a time in
                    // list order, and an exception ends the loop, so later models are not sent.
                    ObjIntegrationProvider.providerModels.ForEach(delegate (ClsIntegrationProviderModels Models)
                    {
                        // A fresh collection is built for each model because every call needs its
                        // own set of parameter values.
                        DBParameterCollection _paramCol = new DBParameterCollection();

                        DBParameter _paramIntegrationID = new DBParameter("@IntegrationID", IntegrationID, DbType.Int64);
                        _paramCol.Add(_paramIntegrationID);

                        DBParameter _paramProviderModelID = new DBParameter("@ProviderModelID", Models.ProviderModelID, DbType.Int64);
                        _paramCol.Add(_paramProviderModelID);

                        DBParameter _paramModelName = new DBParameter("@ModelName", Models.ModelName, DbType.String);
                        _paramCol.Add(_paramModelName); 
                        
                        // The int counts are sent as Int64 parameters.
                        DBParameter _paramContentCount = new DBParameter("@ContentCount", Models.ContentCount, DbType.Int64);
                        _paramCol.Add(_paramContentCount);

                        DBParameter _paramUserCount = new DBParameter("@UserCount", Models.UserCount, DbType.Int64);
                        _paramCol.Add(_paramUserCount);

                        DBParameter _paramModelPrice = new DBParameter("@ModelPrice", Models.ModelPrice, DbType.Decimal);
                        _paramCol.Add(_paramModelPrice);

                        DBParameter paramUserCode1 = new DBParameter("@UserCode", UserCode, DbType.String);
                        _paramCol.Add(paramUserCode1);

                        // The scalar this returns is ignored, so a model the procedure declines to
                        // save does not change the status string.
                        objDBHelper.ExecuteScalar("[API].[AddModifyIntegrationProviderModels]", _paramCol, CommandType.StoredProcedure);

                    });
                }



                String Result = "";
                if (Result == "") 
                {
                    // Worked cases: incoming 0 and returned 15 gives ADDED; incoming 15 and
                    // returned 15 gives UPDATED; any returned value of 0 or below gives EXISTS,
                    // whatever the incoming ID.
                    if (IntegrationID > 0 && ObjIntegrationProvider.IntegrationID == 0)
                        Result = "INTEGRATIONPROVIDERADDED";
                    else if (IntegrationID > 0 && ObjIntegrationProvider.IntegrationID > 0)
                        Result = "INTEGRATIONPROVIDERUPDATED";
                    else
                        Result = "INTEGRATIONPROVIDEREXISTS";
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Content Aggregator
        /// <summary>
        /// Every filter field is passed straight to the procedure as a string parameter, leaving
        /// the filtering itself to the procedure. The result is a JSON string, or an empty string
        /// when nothing matches.
        /// </summary>
        public async Task<string> GetLearningProviderContentList(string UserCode, ClsProviderContentFilter ObjProviderFilter)
        {
            try
            {
                String ObjResponse = "";

                #region Request Object
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter paramDomainID = new DBParameter("@DomainID", ObjProviderFilter.DomainID, DbType.Int64);
                paramCol.Add(paramDomainID);

                DBParameter paramUserCode = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramUserCode);

                DBParameter paramProvider = new DBParameter("@Provider", ObjProviderFilter.Provider, DbType.String);
                paramCol.Add(paramProvider);

                DBParameter paramContentIDs = new DBParameter("@ContentIDs", ObjProviderFilter.ContentIDs, DbType.String);
                paramCol.Add(paramContentIDs);

                DBParameter paramContentTopic = new DBParameter("@ContentTopic", ObjProviderFilter.ContentTopic, DbType.String);
                paramCol.Add(paramContentTopic);

                DBParameter paramContentLevel = new DBParameter("@ContentLevel", ObjProviderFilter.ContentLevel, DbType.String);
                paramCol.Add(paramContentLevel);

                DBParameter paramContentType = new DBParameter("@ContentType", ObjProviderFilter.ContentType, DbType.String);
                paramCol.Add(paramContentType);

                DBParameter paramContentLanguage = new DBParameter("@ContentLanguage", ObjProviderFilter.ContentLanguage, DbType.String);
                paramCol.Add(paramContentLanguage);

                DBParameter paramContentDuration = new DBParameter("@ContentDuration", ObjProviderFilter.ContentDuration, DbType.String);
                paramCol.Add(paramContentDuration);

                DBParameter paramContentAuthor = new DBParameter("@ContentAuthor", ObjProviderFilter.ContentAuthor, DbType.String);
                paramCol.Add(paramContentAuthor);
                
                DBParameter paramContentKeyword = new DBParameter("@ContentKeyword", ObjProviderFilter.ContentKeyword, DbType.String);
                paramCol.Add(paramContentKeyword);

                #endregion 

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Task.Run moves the synchronous query onto a thread-pool thread, which stays
                // blocked for the length of the query.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLearningProviderContentList]", paramCol, CommandType.StoredProcedure));

                if(Result != null && Result.Rows.Count > 0)
                {
                    // Newtonsoft serializes a DataTable as an array of objects, one per row, keyed
                    // by column name.
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }

                // Callers must handle an empty string rather than an empty JSON array when there
                // are no rows.
                return ObjResponse;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }


        #endregion




        /// <summary>
        /// Has an empty body, so disposing has no effect on the configuration or on any helper
        /// created earlier.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
