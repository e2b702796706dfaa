/*
 * Four report methods turn a filter object into stored-procedure parameters and return report
 * JSON, a marker such as "EXCEEDED", or the result of SendReportRequest. When executeProcess is
 * "exe" they set procName, serialize the filter into its own ReportFilters field and queue it.
 * Otherwise they run the procedure through MSSqlDBHelper on a thread-pool task. A result row count
 * is compared to a per-domain limit, taken from the "txtReportRowCount" domain setting (default
 * 5000) or from GetReportRowCount. Over that limit, the assignment and archive reports return
 * "EXCEEDED", while the consent and learning-hours reports queue the work instead.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Report;


namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        #region GetAssignmentReports

        /// <summary>
        /// Runs or queues an assignment report. The response is JSON, "EXCEEDED" when the result is
        /// over the domain row limit, or whatever SendReportRequest returns when the caller asks
        /// for background execution. Only the individual report name runs a query or queues here; any
        /// other name returns an empty string.
        /// </summary>
        public async Task<string> GetAssignmentReports(string UserCode, ClsAssignmentFilters ObjReportFilters)
        {
            // Nothing is handled locally; any database, setting-lookup or queuing failure reaches
            // the caller through the catch below.
            try
            {
                string ObjResponse = "";
                // ReportName must not be null, since ToUpper is called on it; upper-casing makes
                // the match case-insensitive, so "assignmentIndividualReport" also matches.
                if (ObjReportFilters.ReportName.ToUpper() == "ASSIGNMENTINDIVIDUALREPORT")
                {
                    // procName is set before the exe/immediate split so that the JSON serialized
                    // for the queued path carries the procedure name.
                    ObjReportFilters.procName = "[API].[UserAssignmentIndividualReport]";
                }
                else
                {
                    return ObjResponse;
                }

                List<ClsUsersForReports> ObjUserIds = new List<ClsUsersForReports>();
                List<ClsUserMastersDataMap> ObjUserMasters = new List<ClsUserMastersDataMap>();

                DomainSettingDataAccessLayer objRefStaticDataAccess = new DomainSettingDataAccessLayer(_configuration);
                // Fallback limit used when the domain has no "txtReportRowCount" setting.
                long rowsCount = 5000;
                if (objRefStaticDataAccess.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                {
                    // Only the first setting entry counts. For example, SwitchOptions "10000"
                    // raises the limit to 10000. A value that is not a whole number makes
                    // Convert.ToInt64 throw.
                    rowsCount = Convert.ToInt64(objRefStaticDataAccess.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                }

                // Exact, case-sensitive match; any other value, including null, runs the report
                // immediately.
                if (ObjReportFilters.executeProcess == "exe")
                {

                    // The whole filter object becomes the JSON stored in ReportFilters, including
                    // procName and whatever ReportFilters held before. Any filter change must
                    // happen before this line to reach the queued request.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "ASSIGNMENT" tells SendReportRequest which report type is queued; its return
                    // value is handed straight back to the caller.
                    ObjResponse = await SendReportRequest(UserCode, "ASSIGNMENT", ObjReportFilters);

                }
                else
                {
                    // Each name must match a parameter of the stored procedure. Every filter
                    // except the domain ID is sent as a string, so score, attempt, time-spent and
                    // date ranges reach the procedure as text.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignmentIDs", ObjReportFilters.AssignmentIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreDisplayType", ObjReportFilters.ScoreDisplayType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MinimumPassingFrom", ObjReportFilters.MinimumPassingFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MinimumPassingTo", ObjReportFilters.MinimumPassingTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@LearningInterventionGroupIDs", ObjReportFilters.LearningInterventionGroupIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignmentLevel", ObjReportFilters.AssignmentLevel, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Catalogue", ObjReportFilters.Catalogue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignmentMandatory", ObjReportFilters.AssignmentMandatory, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignmentStatus", ObjReportFilters.AssignmentStatus, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@StartDate", ObjReportFilters.StartDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TimeSpentFrom", ObjReportFilters.TimeSpentFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TimeSpentTo", ObjReportFilters.TimeSpentTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreFrom", ObjReportFilters.ScoreFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreTo", ObjReportFilters.ScoreTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AttemptsFrom", ObjReportFilters.AttemptsFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AttemptsTo", ObjReportFilters.AttemptsTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@NumberOfAttemptsFrom", ObjReportFilters.NumberofAttemptsFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@NumberOfAttemptsTo", ObjReportFilters.NumberofAttemptsTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserAssignmentStatus", ObjReportFilters.UserAssignmentStatus, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(objParam);

                    // Uses the helper's default connection, while the other three methods pass
                    // "replication".
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);


                    // Always true here, because any other report name already returned an empty
                    // string above.
                    if (ObjReportFilters.ReportName.ToUpper() == "ASSIGNMENTINDIVIDUALREPORT")
                    { 
                        // ExecuteDataSet is synchronous, so Task.Run moves it to the thread pool
                        // and the await frees the calling thread while the procedure runs.
                        var Results = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[UserAssignmentIndividualReport]", paramCol, CommandType.StoredProcedure); });
                        
                        // The procedure is expected to return at least three result sets; the
                        // third one is held against the row limit.
                        if(Results.Tables[2] != null)
                        {
                            // Example: with a limit of 5000, 5001 rows in the third table gives
                            // "EXCEEDED", while exactly 5000 rows is still formatted and returned.
                            if (Results.Tables[2].Rows.Count > rowsCount)
                            {
                                ObjResponse = "EXCEEDED";
                            }
                            else
                            {
                                // AllReport receives the whole DataSet, not just the third table,
                                // with "Ref_Assignment_ID" as its key column name.
                                var Result = await AllReport(Results, "Ref_Assignment_ID");
                                ObjResponse = Result;
                            }


                        }
                        else
                        {
                            var Result = await AllReport(Results, "Ref_Assignment_ID");
                            ObjResponse = Result;
                        }

                    }
                }



                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Rethrows whatever failed, so callers see database and queuing errors directly.
                throw ex;
            }
        }

        #endregion

        #region GetUserConsentReport

        /// <summary>
        /// Runs a separate count procedure first and executes the full consent report only when
        /// that count fits under the domain limit. When executeProcess is "exe", or the count is
        /// too large, the report is queued under "CONSENT" instead.
        /// </summary>
        public async Task<string> GetUserConsentReport(string UserCode, ClsConsentFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // procName is set only on the queued paths; the immediate path names its
                // procedures directly.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserConsentReport]";
                    // Serializing after procName is set keeps the procedure name inside the queued
                    // JSON.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "CONSENT", ObjReportFilters);
                }
                else
                {

                    // The same parameter collection is passed to both the count procedure and the
                    // report procedure, so both must accept every parameter added here.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ConsentIDs", ObjReportFilters.ConsentIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ConsentVersionIDs", ObjReportFilters.ConsentVersionIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String);
                    paramCol.Add(objParam);

                    objParam = new DBParameter("@UserActionDate", ObjReportFilters.UserActionDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@RequireToUseSite", ObjReportFilters.RequireToUseSite, DbType.String);
                    paramCol.Add(objParam);
                    // Unlike the other methods, ReportName is sent to the procedures, and this
                    // method performs no report-name check of its own.
                    objParam = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objParam);

                    // The same helper instance, on its "replication" connection, runs both
                    // procedures below.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // Called synchronously, without Task.Run. The number of rows this returns, not
                    // a value inside them, is compared to the limit.
                    var reportcounts = objDBHelper.ExecuteDataTable("[API].[GetUserConsentReportCounts]", paramCol, CommandType.StoredProcedure);
                    long contentlen = reportcounts.Rows.Count;
                    // The limit comes from GetReportRowCount here, instead of the inline
                    // domain-setting lookup used by the assignment and archive reports.
                    long rowsCount = await GetReportRowCount(ObjReportFilters.DomainID);

                    if (contentlen > rowsCount)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.procName = "[API].[GetUserConsentReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        // This call's result replaces the "EXCEEDED" set just above, so the caller
                        // receives SendReportRequest's response rather than the marker. Example: a
                        // limit of 5000 and 7000 count rows means the report is queued and not run
                        // now.
                        ObjResponse = await SendReportRequest(UserCode, "CONSENT", ObjReportFilters);
                    }
                    else
                    {
                      
                        // Reached only when the count fits; the full report runs with the same
                        // parameters as the count.
                        var Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[GetUserConsentReport]", paramCol, CommandType.StoredProcedure); });
                        // A null DataSet leaves the response as an empty string.
                        if (Result != null)
                        {
                            // AllReport uses "Ref_User_ID" as its key column name for this report.
                            ObjResponse = await AllReport(Result, "Ref_User_ID");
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

        #endregion

        #region GetUserLearningHours

        /// <summary>
        /// Serves two report names, each mapped to its own procedure. Unlike the consent report,
        /// the full procedure runs first and the limit check uses the row count of its first table.
        /// An oversized result is therefore fetched before the report is queued instead.
        /// </summary>
        public async Task<string> GetUserLearningHours(string UserCode, ClsLearningHourFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // Only these two names set procName. Any other name returns an empty string
                // without running or queuing anything.
                if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGHOURSINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserLearningHours]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERTARGETCOMPLETIONHOURS")
                {
                    ObjReportFilters.procName = "[API].[GetUserTargetCompletionHours]";
                }
                else
                {
                    return ObjResponse;
                }

                // Exact, case-sensitive "exe" queues the report; any other value runs it now.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName was already set above, so the serialized filter names whichever of
                    // the two procedures matched.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "LEARNINGHOURS", ObjReportFilters);
                }
                else
                {

                    // The Month and Week filter properties go to @AccessMonth and @AccessWeek. The
                    // same nine parameters are sent to whichever procedure was chosen, so both
                    // procedures must accept them.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@LearningHours", ObjReportFilters.LearningHours , DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AccessMonth", ObjReportFilters.Month, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AccessWeek", ObjReportFilters.Week, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // procName chosen above decides which procedure runs; the call is moved to the
                    // thread pool because ExecuteDataSet is synchronous.
                    var Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure); });

                    if (Result != null)
                    {
                        // The first table must exist. Only its row count is checked against the
                        // limit, even when more tables follow.
                        long contlen = Result.Tables[0].Rows.Count;
                        long rowsCount = await GetReportRowCount(ObjReportFilters.DomainID);


                        // Example: a limit of 5000 and 5200 rows in the first table sends the
                        // report to the queue. The caller then gets SendReportRequest's response,
                        // not "EXCEEDED".
                        if (contlen > rowsCount)
                        {
                            ObjResponse = "EXCEEDED";
                            ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                            ObjResponse = await SendReportRequest(UserCode, "LEARNINGHOURS", ObjReportFilters);

                        }
                        else if (Result.Tables.Count > 1)
                        {
                            if (Result != null)
                            {
                                // With more than one table, JoinReportDataTable builds a single
                                // JSON response from the whole DataSet.
                                ObjResponse = JoinReportDataTable(Result);

                            }
                        }
                        else if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                        {
                            // A single table is serialized directly only when it has rows; a
                            // single empty table leaves the response as an empty string.
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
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

        #endregion

        #region ArchiveCommunicationLogReport

        /// <summary>
        /// Normalizes a "from#to" send-date range to at most 31 days, then queues the archive log
        /// report or runs it. Its parameters come in the opposite order to the other methods:
        /// filters first, user code second.
        /// </summary>
        public async Task<string> ArchiveCommunicationLogReport(ClsCommunicationLogReport ObjReportFilters, string UserCode)
        {
            try
            {
                string ObjResponse = "";
                string FromDate = string.Empty;
                string ToDate = string.Empty;

                // With no range given, the 31 days up to now are used, so the default range always
                // passes the limit checked in the other branch.
                if (string.IsNullOrEmpty(ObjReportFilters.SendDateTime))
                {
                    DateTime currentDate = DateTime.Now;
                    DateTime fromDate = currentDate.AddDays(-31);
                    DateTime toDate = currentDate;
                    // In .NET custom formats "/" is the current culture's date separator, so the
                    // exact text written depends on culture.
                    FromDate = fromDate.ToString("yyyy/MM/dd");
                    ToDate = toDate.ToString("yyyy/MM/dd");

                    // Both branches write this same "from#to" form, so the procedure and the
                    // queued filter see one format.
                    ObjReportFilters.SendDateTime = FromDate + "#" + ToDate;
                }
                else
                {
                    // Replacing "#" with "," lets both "from#to" and "from,to" split on commas. At
                    // least two parts are required, and any extra parts are ignored.
                    // Convert.ToDateTime parses with the current culture.
                    string[] dtRange = ObjReportFilters.SendDateTime.ToString().Replace("#", ",").Split(',');
                    DateTime DtFrom = Convert.ToDateTime(dtRange[0]);
                    DateTime DtTo = Convert.ToDateTime(dtRange[1]);

                    // Day count between the two parsed dates. Example: from day 1 to day 31 of a
                    // span gives 30 and passes; from day 1 to day 33 gives 32 and is rejected
                    // below.
                    int diff = Convert.ToInt32((DtTo - DtFrom).TotalDays.ToString());

                    // A range of exactly 31 days passes. Rejection returns before any query,
                    // setting lookup or queuing happens.
                    if (diff > 31)
                    {
                        ObjResponse = "DATE31DAYEXCEEDED";
                        return ObjResponse;
                    }

                    FromDate = DtFrom.ToString("yyyy/MM/dd");
                    ToDate = DtTo.ToString("yyyy/MM/dd");
                    ObjReportFilters.SendDateTime = FromDate + "#" + ToDate;
                }

                if (ObjReportFilters.executeProcess == "exe")
                {
                    // Only the queued path stores procName; the immediate path below names the
                    // procedure directly.
                    ObjReportFilters.procName = "[API].[ArchiveCommunicationLogReport]";                   
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // The range normalized above is already in the filter, so the queued JSON
                    // carries the "from#to" dates.
                    ObjResponse = await SendReportRequest(UserCode, "ArchiveCommunicationLogReport", ObjReportFilters);
                }
                else
                {

                    // The domain limit is looked up only on the immediate path, with the same 5000
                    // default and first-entry rule as the assignment report.
                    DomainSettingDataAccessLayer objRefStaticDataAccess = new DomainSettingDataAccessLayer(_configuration);
                    long rowsCount = 5000;
                    if (objRefStaticDataAccess.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objRefStaticDataAccess.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@User_Code", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Search_By", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Search_Value", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Master_Data_IDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@User_Field_Code", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@User_Field_Value", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Audience_IDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    // The row limit is also passed to the procedure as @Count, sent as a string.
                    objParam = new DBParameter("@Count", rowsCount, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SendDateTime", ObjReportFilters.SendDateTime, DbType.String);
                    paramCol.Add(objParam);

                    // Uses the "replication" connection and runs the synchronous call on the
                    // thread pool.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    var Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[ArchiveCommunicationLogReport]", paramCol, CommandType.StoredProcedure); });

                    // The procedure is expected to return at least three result sets; the third
                    // one carries the rows that are checked and returned.
                    if (Result.Tables[2] != null)
                    {
                        if (Result.Tables[2].Rows.Count > rowsCount)
                        {
                            // More rows than the limit returns only the marker; no data is sent
                            // back and nothing is queued.
                            ObjResponse = "EXCEEDED";
                        }
                        else
                        {
                            // Only the third table is returned, serialized directly with
                            // JsonConvert rather than passed through AllReport.
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[2]);
                        }
                    }
                    else
                    {
                        ObjResponse = "";
                    }
                }


                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion


    }
}
