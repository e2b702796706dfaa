/*
 * Builds admin report results as JSON strings for several report families: learning-batch scores
 * and feedback, user activation logs, object change logs, device info, course sync and other
 * domain reports, admin activity logs, and domain user counts. Each public method takes one of two
 * paths, chosen by the filter object's executeProcess field. The value "exe" stores the procedure
 * name on the filters, serializes the whole filter object into its ReportFilters property and
 * hands it to SendReportRequest. Any other value runs the stored procedure directly and serializes
 * the resulting table. Four methods also compare the direct result's row count with
 * GetReportRowCount for the domain, and switch to SendReportRequest when that limit is passed.
 */
using Galravia.API.DataHelper;
using Newtonsoft.Json;
using System;
using System.Data;
using static System.DateTime;
using Galravia.API.Entity.Admin.Report;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using DBHelper = Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Chooses one of two stored procedures from ReportName. ReportName is upper-cased before
        /// comparing, so "UserLearningBatchScoreReport" and "USERLEARNINGBATCHSCOREREPORT" pick the
        /// same procedure. A null ReportName throws here, before any branch is chosen, and the
        /// exception reaches the caller.
        /// </summary>
        public async Task<string> GetLearningLinkReports(string UserCode, ClsLinkReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "USERLEARNINGBATCHSCOREREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserLearningBatchScoreReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERLEARNINGBATCHFEEDBACKREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserLearningBatchFeedbackReport]";
                }
                else
                {
                    // An unrecognised report name returns an empty string without touching the
                    // database or SendReportRequest. Callers therefore see the same "" for a bad
                    // name as for an empty result.
                    return ObjResponse;
                }
                // The comparison is exact and case-sensitive: only the lowercase string "exe"
                // routes the report through SendReportRequest. Any other value, including null,
                // runs the procedure directly.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName was assigned above, so it is part of the serialized snapshot.
                    // Serializing before that assignment would send filters with no procedure to
                    // run. The request is filed under the "User" category.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "User", ObjReportFilters);
                }
                else
                {
                    // Every call sends @Ref_Domain_ID and @UserCode. Because the report name was
                    // already validated above, exactly one of the two ID parameters below is
                    // added, matching the procedure that was chosen.
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    if (ObjReportFilters.ReportName.ToUpper() == "USERLEARNINGBATCHSCOREREPORT")
                    {
                        paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_LA_ID", ObjReportFilters.Ref_LA_ID, DbType.Int64);
                        paramCol.Add(paramstudRowProperty3);
                    }
                    if (ObjReportFilters.ReportName.ToUpper() == "USERLEARNINGBATCHFEEDBACKREPORT")
                    {
                        paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_LAUM_ID", ObjReportFilters.Ref_LAUM_ID, DbType.Int64);
                        paramCol.Add(paramstudRowProperty3);
                    }

                    // The helper is built with the "replication" name, the same one used by every
                    // other direct query in this file except the billing report.
                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataSet is synchronous, so Task.Run moves it onto a thread-pool
                    // thread. The await then frees the calling thread while the query runs.
                    DataSet objresult = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    // With two or more result tables, JoinReportDataTable merges them into one
                    // JSON string. With a single table, it is serialized only if it has at least
                    // one row. Zero tables or an empty single table leave the response as "".
                    if (objresult.Tables.Count > 1)
                    {
                        if (objresult != null)
                        {
                            ObjResponse = JoinReportDataTable(objresult);
                        }
                    }
                    else
                    {
                        if (objresult.Tables.Count > 0 && objresult.Tables[0].Rows.Count > 0)
                        {
                            ObjResponse = JsonConvert.SerializeObject(objresult.Tables[0]);
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure, whether from the database, serialization or SendReportRequest, is
                // passed on to the caller rather than turned into a response string.
                throw ex;
            }
        }
        /// <summary>
        /// Always targets one procedure, with no report-name switch. Unlike the learning-link
        /// reports, the direct path enforces the per-domain row limit and falls back to
        /// SendReportRequest under the "USERACTIVEDEACTIVE" category.
        /// </summary>
        public async Task<string> GetUserActiveDeactiveLogReports(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set here rather than before the branch, so the direct path below
                    // sets it again before its own fallback serialization.
                    ObjReportFilters.procName = "[API].[GetUserActiveDeactiveLogReports]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "USERACTIVEDEACTIVE", ObjReportFilters);
                }
                else
                {
                    // SearchBy, SearchValue and MasterDataIDs are passed as plain strings. Any
                    // list format inside MasterDataIDs is whatever the caller and the procedure
                    // agree on.
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    // The full result is loaded into memory before the limit is checked, so the
                    // limit decides only how the data is delivered, not whether the query runs.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserActiveDeactiveLogReports]", paramCol, CommandType.StoredProcedure));
                    Int64 resultcount = Result.Rows.Count;
                    // The limit comes from GetReportRowCount for this domain and is compared with
                    // a strict greater-than. With a limit of 5000, a result of 5001 rows goes to
                    // SendReportRequest, while exactly 5000 rows are returned inline as JSON.
                    Int64 reportcount = await GetReportRowCount(ObjReportFilters.DomainID);
                    if (resultcount > reportcount)
                    {
                        ObjResponse = "EXCEEDED";
                        // The direct path never set procName, so it must be assigned before
                        // ReportFilters is serialized. Otherwise the request would carry no
                        // procedure name.
                        ObjReportFilters.procName = "[API].[GetUserActiveDeactiveLogReports]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "USERACTIVEDEACTIVE", ObjReportFilters);
                    }
                    else
                    {
                        if (Result != null)
                        {
                            // Rows are serialized even when the table is empty, so this path
                            // returns a JSON array rather than "" for an empty result.
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same two-path flow and row-limit fallback as the activation log report, but with object
        /// type, object IDs, log date range and report type filters. Requests are filed under the
        /// "SYSTEMLOG" category.
        /// </summary>
        public async Task<string> GetLIObjectChangeLogReports(string UserCode, ClsLIObjectLogReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetLIObjectChangeLogReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "SYSTEMLOG", ObjReportFilters);
                }
                else
                {
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    // ObjectType, ObjectIDs, LogDateRange and ReportType are passed through as
                    // strings. Any parsing of ID lists or date ranges happens inside the
                    // procedure.
                    paramstudRowProperty3 = new DBHelper.DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@ObjectIDs", ObjReportFilters.ObjectIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@LogDateRange", ObjReportFilters.LogDateRange, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLIObjectChangeLogReport]", paramCol, CommandType.StoredProcedure));
                    Int64 resultcount = Result.Rows.Count;
                    // Same strict comparison as the other log reports: only a row count above the
                    // domain limit diverts to SendReportRequest.
                    Int64 reportcount = await GetReportRowCount(ObjReportFilters.DomainID);
                    if (resultcount > reportcount)
                    {
                        ObjResponse = "EXCEEDED";
                        // Assigned before serializing so that the request built from this
                        // oversized result names the change-log procedure.
                        ObjReportFilters.procName = "[API].[GetLIObjectChangeLogReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "SYSTEMLOG", ObjReportFilters);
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks the limit with a separate counts procedure before running the full device-info
        /// procedure. The expensive query is therefore skipped whenever the result goes to
        /// SendReportRequest under the "DeviceInfo" category.
        /// </summary>
        public async Task<string> GetUserDeviceInfoReport(string UserCode, ClsUserDeviceInfoFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserDeviceInfoReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                }
                else
                {
                    // The same parameter collection serves both the counts procedure and the full
                    // report procedure. Both must therefore accept all twelve parameters added
                    // here.
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@OSVersion", ObjReportFilters.OSVersion, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@Browser", ObjReportFilters.Browser, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@LogDateRange", ObjReportFilters.LogDateRange, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    // Unlike the other methods, this call runs synchronously on the calling
                    // thread, not through Task.Run. Its row count is what gets compared, not any
                    // numeric value inside its rows.
                    DataTable Result = objDBHelper.ExecuteDataTable("[API].[GetUserDeviceInfoReportCounts]", paramCol, CommandType.StoredProcedure);
                    Int64 resultcount = Result.Rows.Count;
                    Int64 reportcount = await GetReportRowCount(ObjReportFilters.DomainID);
                    // For example, if the counts procedure returns 12 rows and the domain limit is
                    // 10, the full report is never run and the request path is taken instead.
                    if (resultcount > reportcount)
                    {
                        ObjResponse = "EXCEEDED";
                        // Set here because the direct branch only named the counts procedure. The
                        // queued request must name the full report procedure.
                        ObjReportFilters.procName = "[API].[GetUserDeviceInfoReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                    }
                    else
                    {
                        // Runs only when the count is within the limit, reusing the same helper
                        // and parameters as the counts query.
                        DataSet objresult = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserDeviceInfoReport]", paramCol, CommandType.StoredProcedure));

                        // The first table is serialized even if it has no rows, so an empty report
                        // comes back as a JSON array. The response is "" only when no table is
                        // returned at all.
                        if (objresult.Tables.Count > 0)
                        {
                            ObjResponse = JsonConvert.SerializeObject(objresult.Tables[0]);
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps six report names, compared case-insensitively, to their procedures. All six use one
        /// shared parameter set and the "ActivityLog" request category.
        /// </summary>
        public async Task<string> GetDomainOtherReport(string UserCode, ClsOtherReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "NOTSYNCEDCOURSEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetNotSyncedCourseReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "SYNCEDCOURSEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetSyncedCourseReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "NOTSYNCEDCOURSEERRORREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetNotSyncedCourseErrorReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "INTEGRATIONCLASSIDREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetIntegrationClassIDReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERLEAVEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserLeaveReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERBASICINFORMATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserBasicInformationReport]";
                }
                else
                {
                    // Unknown names return "" immediately. A null ReportName throws on the ToUpper
                    // calls above instead of reaching this branch.
                    return ObjResponse;
                }
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // procName from the name switch is already on the filters, so it is captured
                    // in the serialized ReportFilters.
                    ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);
                }
                else
                {
                    // All six procedures receive the same six parameters. Adding a report that
                    // needs another filter means either adding it here for every procedure or
                    // giving it its own branch.
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    // The procedure name comes from the switch above, so each mapped procedure
                    // must accept exactly the parameters built in this block.
                    DataTable objresult = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    // This method has no row-limit check, so any number of rows is returned
                    // inline. Zero rows leave the response as "".
                    if (objresult.Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(objresult);
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the other log reports, with audience, course, assessment, date-range and
        /// assigned-by filters. It uses the "ActivityLog" category for both the "exe" path and the
        /// over-limit fallback.
        /// </summary>
        public async Task<string> GetUserObjectAdminActivityLog(string UserCode, ClsObjectAdminActivityLogFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserObjectAdminActivityLog]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "ActivityLog", ObjReportFilters);
                }
                else
                {
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    // AudienceIDs, CourseIDs and AssessmentIDs are passed as strings in whatever
                    // format the caller supplies. No validation or splitting happens here.
                    paramstudRowProperty3 = new DBHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@LogDateRange", ObjReportFilters.LogDateRange, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserObjectAdminActivityLog]", paramCol, CommandType.StoredProcedure));
                    Int64 resultcount = Result.Rows.Count;
                    // Rows above the domain's GetReportRowCount value divert the report to
                    // SendReportRequest. At or below the limit, the table is serialized inline,
                    // even when empty.
                    Int64 reportcount = await GetReportRowCount(ObjReportFilters.DomainID);
                    if (resultcount > reportcount)
                    {
                        ObjResponse = "EXCEEDED";
                        // Set before serializing so that the fallback request carries the
                        // activity-log procedure name.
                        ObjReportFilters.procName = "[API].[GetUserObjectAdminActivityLog]";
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other name-switched methods, ReportName is compared without upper-casing.
        /// "domainusercountreport" in lowercase therefore matches neither branch and returns "".
        /// </summary>
        public async Task<string> GetUserBillingReports(string UserCode, ClsDomainKPIsFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName == "DOMAINUSERCOUNTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDomainUserCountReport]";
                }
                else if(ObjReportFilters.ReportName == "DOMAINUSERSTATUSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDomainUserStatusReport]";
                }
                else
                {
                    return ObjResponse;
                }
                // Requests from this method are filed under the "DOMAINKPIS" category.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "DOMAINKPIS", ObjReportFilters);
                }
                else
                {
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter paramstudRowProperty3 = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    // The numeric DomainID goes to @Ref_Domain_ID, while the separate string
                    // DomainIDs goes to @DomainID. The two carry different values and should not
                    // be swapped.
                    paramstudRowProperty3 = new DBHelper.DBParameter("@DomainID", ObjReportFilters.DomainIDs, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@FromToDate", ObjReportFilters.FromToDate, DbType.String);
                    paramCol.Add(paramstudRowProperty3);
                    paramstudRowProperty3 = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramstudRowProperty3);

                    // This helper is constructed without the "replication" name, so it uses a
                    // different connection setting from every other direct query in this file.
                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration);
                    DataTable objresult = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));

                    // There is no row-limit check here either. A non-empty table is serialized
                    // inline, and an empty one leaves the response as "".
                    if (objresult.Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(objresult);
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
