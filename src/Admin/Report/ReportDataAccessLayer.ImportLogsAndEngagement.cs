/*
 * Runs admin log, engagement and competency reports through stored procedures on the "replication"
 * connection. It returns either the result table serialized as JSON or whatever SendReportRequest
 * returns for a queued request. Apart from GetLeftMenuReport, every method settles a procedure
 * name and then branches. When executeProcess is "exe", the filters are serialized into
 * ReportFilters and handed to SendReportRequest under a category string. Otherwise the filters are
 * bound as parameters and the procedure runs inline. Five of the methods compare the inline row
 * count with GetReportRowCount for the domain and queue the request instead when that limit is
 * exceeded.
 */
using System;



using Microsoft.Extensions.Configuration;

using System.Threading.Tasks;

using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Admin;
using Galravia.API.DataHelper.DataHelper;

using System.Data;
using Newtonsoft.Json;
using Galravia.API.Entity;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Primitives;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Serves three data-file log reports from one method, because they share the same filter
        /// shape and differ only in the stored procedure, which is picked from ReportName.
        /// </summary>
        public async Task<string> GetDomainDataFileImportLog(string UserCode, ClsDataFileImportLogFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // The comparison upper-cases ReportName, so it is case-insensitive. For example,
                // "DataFileErrorLog" becomes "DATAFILEERRORLOG" and selects the error-log
                // procedure. A null ReportName throws NullReferenceException here before any
                // database work.
                if (ObjReportFilters.ReportName.ToUpper() == "DATAFILEIMPORTLOG")
                {
                    ObjReportFilters.procName = "[API].[GetDomainDataFileImportLog]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "DATAFILEERRORLOG")
                {
                    ObjReportFilters.procName = "[API].[GetDomainDataFileErrorLog]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "DATAFILETRANSFERLOG")
                {
                    ObjReportFilters.procName = "[API].[GetDomainDataFileTransferLog]";
                }
                else
                {
                    // Any name outside the three listed is rejected before anything is queued or
                    // executed, so adding a report means adding a branch here.
                    throw new ArgumentException("Unknown report name.", nameof(ObjReportFilters));
                }

                // The match is exact and case-sensitive: "EXE" or a null executeProcess falls
                // through to the inline path rather than the queue.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is already set by the switch above, so the serialized snapshot sent
                    // for background execution names the chosen procedure.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode,"ActivityLog", ObjReportFilters);

                }
                else
                {
                    // A fresh parameter collection is built per call. The values come straight
                    // from the filter object, so null filter fields reach the procedure as given.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    // DomainID is bound as Int64, while the date and status filters are passed as
                    // strings, so any date parsing is left to the procedure.
                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@FileName", ObjReportFilters.FileName, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ImportDate", ObjReportFilters.ImportDate, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ImportStatus", ObjReportFilters.ImportStatus, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);


                    // The helper is constructed per call against the "replication" connection name
                    // from _configuration. The synchronous ExecuteDataTable is wrapped in Task.Run
                    // so this method can await it.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    long count = Result.Rows.Count;
                    // The row limit is looked up per domain after the query has already run. The
                    // full result is fetched even when it ends up being queued instead.
                    long maxrecord = await GetReportRowCount(ObjReportFilters.DomainID);

                    // The test is strictly greater-than: with a limit of 1000, exactly 1000 rows
                    // are returned inline, while 1001 rows send the request to SendReportRequest.
                    if (count > maxrecord)
                    {
                        ObjResponse = "EXCEEDED";
                        // The filters are serialized again, so the queued snapshot includes the
                        // procedure name chosen above from ReportName.
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                        ObjResponse = await SendReportRequest(UserCode,"ActivityLog", ObjReportFilters);
                    }
                    else
                    {
                        // Only the inline path serializes the DataTable. If Result were null, the
                        // method would return the empty string it started with.
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                // Every failure propagates to the caller, including the unknown-report
                // ArgumentException and any database error; nothing is logged or swallowed here.
                throw objEx;
            }
        }

        /// <summary>
        /// Handles the file upload log. There is no ReportName switch here, so the procedure name
        /// is a fixed literal in every branch.
        /// </summary>
        public async Task<string> GetDomainFileUploadLogReport(string UserCode, ClsFileUploadLogFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName must be assigned before serialization so the queued filters carry
                    // it; this method has no earlier switch that would have set it.
                    ObjReportFilters.procName = "[API].[GetDomainFileUploadLogReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);

                }
                else
                {

                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ModuleType", ObjReportFilters.ModuleType, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UploadDate", ObjReportFilters.UploadDate, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // The inline call uses the literal procedure name rather than procName, so the
                    // inline path works whether or not procName was set.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainFileUploadLogReport]", paramCol, CommandType.StoredProcedure));

                    long count = Result.Rows.Count;
                    long maxrecord = await GetReportRowCount(ObjReportFilters.DomainID);

                    if (count > maxrecord)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName is assigned only now, on the overflow branch, so the snapshot
                        // serialized next names the procedure to run later.
                        ObjReportFilters.procName = "[API].[GetDomainFileUploadLogReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                        ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);
                    }
                    else
                    {
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Handles the provider content import log with the same queue, inline and overflow flow,
        /// using a fixed procedure name throughout.
        /// </summary>
        public async Task<string> GetProviderContentImportLog(string UserCode, ClsContentImportLogFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetProviderContentImportLog]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    // ProviderID is bound as a string, whatever its type on the filter object.
                    param = new DataHelper.DataHelper.DBParameter("@ProviderID", ObjReportFilters.ProviderID, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ImportDate", ObjReportFilters.ImportDate, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetProviderContentImportLog]", paramCol, CommandType.StoredProcedure));


                    long count = Result.Rows.Count;
                    long maxrecord = await GetReportRowCount(ObjReportFilters.DomainID);

                    // Same strict comparison as the other row-limited reports: only a count above
                    // the domain limit diverts to SendReportRequest.
                    if (count > maxrecord)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.procName = "[API].[GetProviderContentImportLog]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                        ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);
                    }
                    else
                    {
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Handles the content provider user activity log with the fixed-procedure pattern and five
        /// filter parameters plus the caller's UserCode.
        /// </summary>
        public async Task<string> GetContentProviderUserActivityLog(string UserCode, ClsProviderUserActivityFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetContentProviderUserActivityLog]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    // A single filter value carries either an email or a code. How it is matched
                    // is left to the procedure.
                    param = new DataHelper.DataHelper.DBParameter("@UserEmailOrCode", ObjReportFilters.UserEmailOrCode, DbType.String);
                    paramCol.Add(param);


                    param = new DataHelper.DataHelper.DBParameter("@ModuleName", ObjReportFilters.ModuleName, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SyncStatus", ObjReportFilters.SyncStatus, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SyncDate", ObjReportFilters.SyncDate, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetContentProviderUserActivityLog]", paramCol, CommandType.StoredProcedure));


                    long count = Result.Rows.Count;
                    long maxrecord = await GetReportRowCount(ObjReportFilters.DomainID);

                    // On overflow, the request goes to SendReportRequest under the same
                    // "ActivityLog" category used by the "exe" branch.
                    if (count > maxrecord)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.procName = "[API].[GetContentProviderUserActivityLog]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                        ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);
                    }
                    else
                    {

                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Unlike the log reports, this method has no row-limit check. The inline path always
        /// returns the whole table as JSON, however many rows it has.
        /// </summary>
        public async Task<string> GetUserProbationFlagReport(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserProbationFlagReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    // Queued probation-flag requests are filed under "LearningPath" rather than
                    // "ActivityLog".
                    ObjResponse = await SendReportRequest(UserCode, "LearningPath", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserProbationFlagReport]", paramCol, CommandType.StoredProcedure));

                    if (Result != null)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result);
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Promotion report: same shape as the probation report, plus a ReportType filter. It is
        /// queued under "User", with no row-limit check inline.
        /// </summary>
        public async Task<string> GetUserPromotionReport(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserPromotionReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "User", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserPromotionReport]", paramCol, CommandType.StoredProcedure));

                    if (Result != null)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result);
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Three user-level reports share this method. ReportName selects the procedure, and the
        /// inline call passes procName, so both paths run the same chosen procedure.
        /// </summary>
        public async Task<string> GetUserEngagementReport(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // Matching is case-insensitive through ToUpper, as in the data-file log method,
                // and a null ReportName throws before any work.
                if (ObjReportFilters.ReportName.ToUpper() == "USERENGAGEMENT")
                {
                    ObjReportFilters.procName = "[API].[GetUserEngagementReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "REPOTEETOPICSTATUSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetRepoteeTopicStatusReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "DOMAINCULTUREKPIREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDomainCultureKPIReport]";
                }
                else
                {
                    // Unrecognized names stop the call here, so neither the queue nor the database
                    // is touched.
                    throw new ArgumentException("Unknown report name.", nameof(ObjReportFilters));
                }

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "User", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    if (Result != null)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result);
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Builds the report menu for a domain. It has no queued path and no row limit, and always
        /// runs the procedure inline with just domain, report type and user.
        /// </summary>
        public async Task<string> GetLeftMenuReport(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DataHelper.DBParameter param;

                param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLeftMenuReport]", paramCol, CommandType.StoredProcedure));

                // Zero rows produce an empty string rather than the JSON of an empty table, so
                // callers can test for "" to detect an empty menu.
                if (Result.Rows.Count > 0)
                {

                    var leftmenu = JsonConvert.SerializeObject(Result);
                    return leftmenu;
                }
                else
                    return "";

            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        /// <summary>
        /// Two competency reports share this method, chosen by ReportName. The inline call passes
        /// procName, so the selected procedure runs on either path.
        /// </summary>
        public async Task<string> GetUserCompetencyReport(string UserCode, ClsUserCompetencyReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "USERCOMPETENCYREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserCompetencyReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERMASTERCOMPETENCYREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserMasterCompetencyReport]";
                }
                else
                {
                    throw new ArgumentException("Unknown report name.", nameof(ObjReportFilters));
                }

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    // Requests sent directly through the "exe" branch use the "Competency"
                    // category.
                    ObjResponse = await SendReportRequest(UserCode, "Competency", ObjReportFilters);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param;

                    param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@CompetencyType", ObjReportFilters.CompetencyType, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@Competency", ObjReportFilters.Competency, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@Proficiency", ObjReportFilters.Proficiency, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    long count = Result.Rows.Count;
                    long maxrecord = await GetReportRowCount(ObjReportFilters.DomainID);

                    // With a domain limit of 500, a 501-row result is queued here, while 500 rows
                    // are returned inline.
                    if (count > maxrecord)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                        // The overflow branch queues under "UserCompetency", a different category
                        // string from the "Competency" used by the "exe" branch.
                        ObjResponse = await SendReportRequest(UserCode, "UserCompetency", ObjReportFilters);
                    }
                    else
                    {
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }
    }
}
