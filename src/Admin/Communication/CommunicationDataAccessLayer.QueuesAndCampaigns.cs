/*
 * Runs the SQL Server stored procedures behind the communication admin area: the error queue and
 * its resend, campaign data, template bodies, dashboard widgets, domain template approval,
 * campaign create and list, and thread lookups. Most methods follow one path: build a
 * DBParameterCollection, create a new MSSqlDBHelper from _configuration, run the procedure inside
 * Task.Run, then turn the result into a DataTable, a typed list or a status string. The only
 * instance state the methods use is _configuration, and no call depends on another having run
 * first. Methods handle failure in two ways: some let exceptions reach the caller, while others
 * catch everything and return "ERROR_OCCURED".
 */
#region "used namespace"

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Communication;

#endregion

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public partial class CommunicationDataAccessLayer : IDisposable
    {
        #region Error Queue
        /// <summary>
        /// Returns the error-queue rows for one domain. If the helper returns null or zero rows,
        /// the caller gets a new, column-less DataTable, so it can test Rows.Count without checking
        /// for null.
        /// </summary>
        public async Task<DataTable> CommunicationErrorQueue(long domainID)
        {
            DataTable dataTableResponse = new DataTable();
            try
            {
               
                // Parameters are matched to the procedure by the names given here, such as
                // "@Ref_Domain_ID", so a name must match the procedure's declaration exactly.
                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
               
                _dBParameterCollection.Add(_dBParameter);


                // A new helper is built for each call from the shared _configuration, so the
                // instance keeps no connection between calls.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataTable is synchronous, and Task.Run moves it onto a thread-pool thread
                // so the awaiting caller is not blocked; that pool thread stays busy until the
                // query ends.
                DataTable dtResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[CommunicationErrorQueue]", _dBParameterCollection, CommandType.StoredProcedure);
                });

                // The helper's table replaces the empty default only when it holds at least one
                // row.
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    dataTableResponse = dtResult;
                }

            }

            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // sees the database failure itself.
                throw;
            }
            return dataTableResponse;
        }
        #endregion
        /// <summary>
        /// Resends queued events by their codes and reports "SUCCESS", "FAILED" or "ERROR_OCCURED".
        /// An empty array returns "" without touching the database. A null array makes the Length
        /// check throw inside the try, so the method returns "ERROR_OCCURED".
        /// </summary>
        public async Task<string> ReSendErrorQueue(string[] objReSendQueue)
        {
            string response = "";
            try
            {
                if (objReSendQueue.Length > 0)
                {
                    
                    // All codes travel as one comma-separated string parameter; for example
                    // {"A1","B2","C3"} becomes "A1,B2,C3".
                    string errorQueueCodes = string.Join(",",objReSendQueue);
                    DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                    // Uses the helper overload that takes a single DBParameter. The method reports
                    // SUCCESS only when the procedure reports at least one affected row; zero
                    // affected rows gives FAILED.
                    if (await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteNonQuery("[API].[ReSendErrorQueue]", new DataHelper.DBParameter() { Name = "@EventTriggersHistory_Code", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = errorQueueCodes }, CommandType.StoredProcedure);

                    }) > 0)
                    {
                        response = "SUCCESS";

                    }
                    else
                    {
                        response = "FAILED";

                    }

                }




            }
            catch
            {
                // Any exception becomes this string, and its details are not passed on, so callers
                // cannot tell a bad input from a database failure.
                response = "ERROR_OCCURED";
            }

            return response;
        }
        #region Campaign Data
        /// <summary>
        /// Returns campaign rows for a domain, optionally limited by date. An empty DataTable
        /// stands for no rows, and exceptions are rethrown.
        /// </summary>
        public async Task<DataTable> GetCampaignData(long domainID, DateTime? fromDate, DateTime? toDate)
        {
            DataTable dataTableResponse = new DataTable();
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);


                _dBParameterCollection.Add(_dBParameter);

                // Each date parameter is added only when it has a value, so a missing date is left
                // out entirely rather than sent as null. For example, fromDate set and toDate null
                // sends just @DomainID and @FromDate.
                if (fromDate.HasValue)
                {
                    // The nullable itself is passed, and the HasValue check above ensures it is
                    // not null.
                    _dBParameter = new DataHelper.DBParameter("@FromDate", fromDate, DbType.DateTime, ParameterDirection.Input);
                    _dBParameterCollection.Add(_dBParameter);
                }
                if (toDate.HasValue)
                {
                    _dBParameter = new DataHelper.DBParameter("@ToDate", toDate, DbType.DateTime, ParameterDirection.Input);
                    _dBParameterCollection.Add(_dBParameter);
                }
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dtResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Campaign].[USP_GetCampaignData]", _dBParameterCollection, CommandType.StoredProcedure);
                });

                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    dataTableResponse = dtResult;
                }

            }

            catch (Exception ex)
            {
                throw;
            }
            return dataTableResponse;
        }

        /// <summary>
        /// Returns a template's body as text, or "ERROR_OCCURED" on any exception. If the helper
        /// returns null for the scalar, the ToString call throws and that same sentinel comes back,
        /// so "not found" and "database error" look alike to the caller.
        /// </summary>
        public async Task<string> GetTemplateBody(Guid templateCode, long domainID)
        {
            string templateBody = String.Empty;
            try
            {

                DataHelper.DBParameterCollection _dbParameterCollection = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter _dbParameter = new DataHelper.DBParameter("@TemplateCode", templateCode, DbType.Guid, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);


                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                templateBody = await Task.Run(() =>
                {
                   // ExecuteScalar reads the first column of the first row the procedure returns;
                   // the value is turned into a string inside the task.
                   return objDBHelper.ExecuteScalar("[Campaign].[USP_GetTemplateBody]", _dbParameterCollection, CommandType.StoredProcedure).ToString();
                });
            }
            catch
            {
                // The sentinel shares the variable with real bodies, so callers can only detect
                // failure by comparing the result with "ERROR_OCCURED".
                templateBody = "ERROR_OCCURED";
            }

            return templateBody;
        }
        /// <summary>
        /// Asks the procedure to resend a campaign. It uses the same result strings as
        /// ReSendErrorQueue: SUCCESS when more than zero rows are affected, FAILED for zero, and
        /// ERROR_OCCURED for any exception.
        /// </summary>
        public async Task<string> ResendCampaignToPendingAudience(Guid campaignCode,string actionBy)
        {
            string response = string.Empty;
            try
            {

                DataHelper.DBParameterCollection _dbParameterCollection = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter _dbParameter = new DataHelper.DBParameter("@CampaignCode", campaignCode, DbType.Guid, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                // actionBy is passed through unchanged as a string; no check for null or empty
                // happens here.
                _dbParameter = new DataHelper.DBParameter("@ActionBy", actionBy, DbType.String, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);
              


                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                if(await Task.Run(() => {
                    return objDBHelper.ExecuteNonQuery("[Campaign].[USP_ResendCampaignToPendingAudience]", _dbParameterCollection, CommandType.StoredProcedure);
                }) > 0)
                {
                    response = "SUCCESS";
                }
                else
                {
                    response = "FAILED";
                }
            }
            catch
            {
                response = "ERROR_OCCURED";
            }

            return response;
        }
        #endregion

        #region  Widgets
      
        /// <summary>
        /// Returns the "Campaign" column of each row as a list. The result is never null: a null
        /// table or zero rows both give an empty list. A DBNull cell becomes a null entry, because
        /// Field&lt;string&gt; maps DBNull to null.
        /// </summary>
        public async Task<List<string>> GetCampaignName(long domainID)
        {
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);

                _dBParameterCollection.Add(_dBParameter);
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // The using block disposes the table when the block ends. By then the names are
                // already copied into the list, so the returned list is unaffected.
                using (DataTable dtResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Campaign].[USP_GetCampaignName]", _dBParameterCollection, CommandType.StoredProcedure);
                }))
                {
                    if (dtResult != null)
                    {
                        if (dtResult.Rows.Count > 0)
                        {
                            // Fetch the "Campaign" column values into a list of strings
                            List<string> campaignNames = dtResult.AsEnumerable()
                                                                 .Select(row => row.Field<string>("Campaign"))
                                                                 .ToList();
                            return campaignNames;
                        }
                        else
                        {
                            return new List<string>(); // no records
                        }

                    }
                    else
                    {
                        return new List<string>(); // no records
                    }
                }


            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns analytics rows for a domain filtered by Audience and Modes. Both strings are
        /// sent as they are, so their format must be what the procedure expects. An empty DataTable
        /// stands for no rows.
        /// </summary>
        public async Task<DataTable> GetAnalyticalData(long DomainId, string Audience, string Modes)
        {
            DataTable dataTableResponse = new DataTable();
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@DomainID", DomainId, DbType.Int64, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@Audience", Audience, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@Modes", Modes, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dtResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Campaign].[USP_GetAudienceAnalyticalData]", _dBParameterCollection, CommandType.StoredProcedure);
                });

                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    dataTableResponse = dtResult;
                }

            }
            catch 
            {
                throw;
            }
            return dataTableResponse;
        }
        #endregion

        #region "Domain Template"
        /// <summary>
        /// Returns the helper's table directly, without replacing it with an empty table, so
        /// whatever the helper gives back for "no templates" reaches the caller unchanged.
        /// </summary>
        public async Task<DataTable> GetDomainTemplate(long DomainId)
        {
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", DomainId, DbType.Int64, ParameterDirection.Input);

                _dBParameterCollection.Add(_dBParameter);
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                return await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[USP_GetTemplatesForApproval]", _dBParameterCollection, CommandType.StoredProcedure);
                });

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The call returns after the procedure has run, and exceptions rethrown here reach the
        /// caller.
        /// </summary>
        public void ApproveDomainTemplate(TemplateApprove templateApprove, long domainId, string actionBy)
        {
            // templateApprove must not be null, because its properties are read while the
            // parameters are built; a null argument throws there and the catch rethrows it.
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                // Template code, language, parameter name and parameter value come from the
                // request object, while the domain and the acting user come from the separate
                // arguments.
                _dBParameter = new DataHelper.DBParameter("@TemplateCode", templateApprove.TemplateCode, DbType.Guid, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@Ref_Language_ID", templateApprove.LanguageID, DbType.Int64, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@ParamName", templateApprove.ParamName, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@ParamValue", templateApprove.ParamValue, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@ActionBy", actionBy, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);
                    

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // The affected-row count is ignored, so an approval that matches no rows still
                // returns normally; only exceptions signal failure.
                objDBHelper.ExecuteNonQuery("[Communication].[USP_ApproveDomainTemplate]", _dBParameterCollection, CommandType.StoredProcedure);

            }
            catch
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Returns the audience rows for one campaign and mail event. The strings are sent as they
        /// are, and an empty DataTable stands for no matches.
        /// </summary>
        public async Task<DataTable> GetCampaignAudienceForMailEvents(long domainID, string EventName, string CampaignName)
        {
            DataTable dataTableResponse = new DataTable();
            try
            {

                DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@DomainID", domainID, DbType.Int64, ParameterDirection.Input);


                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@CampaignName", CampaignName, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                _dBParameter = new DataHelper.DBParameter("@Event", EventName, DbType.String, ParameterDirection.Input);
                _dBParameterCollection.Add(_dBParameter);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dtResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Campaign].[USP_GetCampaignAudienceForMailEvents]", _dBParameterCollection, CommandType.StoredProcedure);
                });

                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    dataTableResponse = dtResult;
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return dataTableResponse;
        }
        #region Manage Campaign

        /// <summary>
        /// Saves a campaign by sending every CampaignMaster field, plus the caller's UserCode, to
        /// one procedure. It returns the procedure's "RESPONSE" text from the first result row, or
        /// "" when no rows come back.
        /// </summary>
        public async Task<String> CreateCampaign(string UserCode,CampaignMaster objCampaignMaster)
        {
            String response = "";
            try
            {

                DataHelper.DBParameterCollection _dbParameterCollection = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter _dbParameter = new DataHelper.DBParameter("@Ref_Domain_ID", objCampaignMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                // Campaign_ID is sent along with the other fields, and the procedure decides what
                // to do with it.
                _dbParameter = new DataHelper.DBParameter("@CampaignID", objCampaignMaster.Campaign_ID, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@CampaignName", objCampaignMaster.CampaignName, DbType.String, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@Description", objCampaignMaster.Description, DbType.String, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@ThreadCount", objCampaignMaster.ThreadCount, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@StartDate", objCampaignMaster.StartDate, DbType.DateTime, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@EndDate", objCampaignMaster.EndDate, DbType.DateTime, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@IsProcess", objCampaignMaster.IsProcess, DbType.Boolean, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@ThreadID", objCampaignMaster.ThreadID, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@Priority", objCampaignMaster.Priority, DbType.Int64, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);



            
                _dbParameter = new DataHelper.DBParameter("@IsActive", objCampaignMaster.IsActive, DbType.Boolean, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@IsDeleted", objCampaignMaster.IsDeleted, DbType.Boolean, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);

                _dbParameter = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                _dbParameterCollection.Add(_dbParameter);


                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                DataTable dtResult = await Task.Run(() =>
                {
                    // ExecuteDataTable is used instead of ExecuteNonQuery because the procedure
                    // reports its outcome as a result row, not as an affected-row count.
                    return objDBHelper.ExecuteDataTable("[Communication].[CampaignMaster]", _dbParameterCollection, CommandType.StoredProcedure);
                });

                if (dtResult != null && dtResult.Rows.Count > 0)
                {                    
                      // Only the first row is read, and any further rows are ignored. If the
                      // "RESPONSE" column is missing, the DataRow indexer throws, and the
                      // exception is rethrown to the caller.
                      response = dtResult.Rows[0]["RESPONSE"].ToString();
                }

            }
            catch
            {
                throw;
            }
            return response;
        }
        /// <summary>
        /// Lists campaigns for a domain as CampaignMaster objects. There is no try/catch, so
        /// database and mapping exceptions reach the caller directly.
        /// </summary>
        public async Task<List<CampaignMaster>> CampaignList(long Ref_Domain_ID,long CampaignID)
        {
            DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
            DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            _dBParameterCollection.Add(_dBParameter);

             _dBParameter = new DataHelper.DBParameter("@CampaignID", CampaignID, DbType.String, ParameterDirection.Input);
            _dBParameterCollection.Add(_dBParameter);

            DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

            DataTable dtResult = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[Communication].[GetCampaignMaster]", _dBParameterCollection, CommandType.StoredProcedure);
            });
            List<CampaignMaster> jsonArray = new List<CampaignMaster>();
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // Field<T> with a non-nullable type (Int64, Guid, Boolean) throws
                // InvalidCastException when that cell is DBNull; only the DateTime? and string?
                // columns allow nulls. Properties not set here, such as StartDate, ThreadCount and
                // ThreadID, keep CampaignMaster's defaults.
                jsonArray = dtResult.AsEnumerable().Select(x => new CampaignMaster
                {
                    Campaign_ID = x.Field<Int64>("Campaign_ID"),
                    Campaign_Code = x.Field<System.Guid>("Campaign_Code"),
                    CampaignName = x.Field<string>("CampaignName"),
                    Description = x.Field<string>("Description"),
                    
                    IsProcess = x.Field<Boolean>("IsProcess"),
                    Priority = x.Field<Int64>("Priority"),

                    EndDate = x.Field<DateTime?>("EndDate"),
                    CreatedDateTime = x.Field<DateTime?>("CreatedDateTime"),
                    ModifiedDatetime = x.Field<DateTime?>("ModifiedDatetime"),
                    IsActive = x.Field<Boolean>("IsActive"),
                    IsDeleted = x.Field<Boolean>("IsDeleted"),
                    CreatedBy = x.Field<string?>("CreatedBy"),
                    ModifiedBy = x.Field<string?>("ModifiedBy"),
                    Ref_Domain_ID = x.Field<Int64>("Ref_Domain_ID"),
                }).ToList();
            }

            // Returns an empty list, never null, when the procedure yields no rows.
            return jsonArray;
        }
        public async Task<List<DomainThread>> GetDomainThread(long Ref_Domain_ID,string? ServerIP=null)
        {
            DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
            DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            _dBParameterCollection.Add(_dBParameter);

            _dBParameter = new DataHelper.DBParameter("@ServerIP", ServerIP, DbType.String, ParameterDirection.Input);
            _dBParameterCollection.Add(_dBParameter);

            DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

            DataTable dtResult = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[Communication].[USP_GetDomainThreads]", _dBParameterCollection, CommandType.StoredProcedure);
            });
            List<DomainThread> jsonArray = new List<DomainThread>();
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // DomainID and ThreadID must be non-null Int64 values in every row or Field<Int64>
                // throws; Identifier may be null.
                jsonArray = dtResult.AsEnumerable().Select(x => new DomainThread
                {
                    DomainID = x.Field<Int64>("DomainID"),
                   
                    ThreadID = x.Field<Int64>("ThreadID"),
                    Identifier = x.Field<String?>("Identifier"),
                    
                }).ToList();
            }

            return jsonArray;
        }

        /// <summary>
        /// Returns one CampaingThreadCount per row that the procedure returns for the domain, or an
        /// empty list when it returns none. Exceptions are not caught here.
        /// </summary>
        public async Task<List<CampaingThreadCount>> CampaignThreadCount(long Ref_Domain_ID)
        {
            DataHelper.DBParameterCollection _dBParameterCollection = new DataHelper.DBParameterCollection();
            DataHelper.DBParameter _dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            _dBParameterCollection.Add(_dBParameter);

            DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
            var response = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[Communication].[GetCampaignThreads]", _dBParameterCollection, CommandType.StoredProcedure);
            });
            List<CampaingThreadCount> responses = new List<CampaingThreadCount>();
            if (response != null && response.Rows.Count > 0)
            {
                // Id, Count, Campaign_ID and Ref_Domain_ID must be non-null bigint values.
                // ThreadID is read with Field<string>, so that column must hold a string type, or
                // the cast throws InvalidCastException.
                responses = response.AsEnumerable().Select(row => new CampaingThreadCount
                {
                    Id = row.Field<long>("Id"),
                    Count = row.Field<long>("Count"),
                    Campaign_ID = row.Field<long>("Campaign_ID"),
                    Name = row.Field<string>("Name"),
                    ThreadID = row.Field<string>("ThreadID"),
                    Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                }).ToList();
            }
            // The list is returned as built; it is empty rather than null when there are no rows.
            return responses;
        }
        #endregion
    }
}
