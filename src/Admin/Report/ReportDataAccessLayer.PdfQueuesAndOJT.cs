/*
 * Builds administrative reports and report-queue lookups by calling SQL Server stored procedures
 * through the DBHelper wrapper, and returns each result as a string. The learning-path PDF, OJT
 * and announcement reports follow one flow. When executeProcess is "exe", the method serializes
 * the filter object into its own ReportFilters property and hands it to SendReportRequest.
 * Otherwise it runs the query inline and compares a row count with the domain limit from
 * GetReportRowCount, queuing the same request instead when that limit is exceeded. Inline results
 * go through AllReport along with the key column name for that report. The two queue lookups and
 * the course suggestions report run one procedure and return its output directly, with no limit
 * check.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Galravia.API.Entity.Admin.AssignmentManagement;
using DBHelper = Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns either the outcome of a queued report request or the inline report produced by
        /// AllReport. The filter object is changed in place: LearningPathIDs, procName and
        /// ReportFilters may all be overwritten. Callers that reuse the instance will therefore see
        /// those changes.
        /// </summary>
        public async Task<string> AnthemPDFDownloadReport(string UserCode, ClsLearningPathFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // PathIDs takes priority over LearningPathIDs whenever it holds text. This copy
                // happens before both serialization and parameter binding, so the queued and
                // inline paths see the same value. A null or empty PathIDs leaves LearningPathIDs
                // as the caller supplied it.
                if (ObjReportFilters.PathIDs != null && ObjReportFilters.PathIDs != "")
                {
                    ObjReportFilters.LearningPathIDs = ObjReportFilters.PathIDs;
                }
                // The check is an exact, case-sensitive string comparison. Any other value,
                // including null or "EXE", falls through to the inline branch.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set on both queued paths. The background processor presumably
                    // runs the procedure named in the serialized filters, so it must match the
                    // inline procedure below.
                    ObjReportFilters.procName = "[dbo].[AnthemPDFDownloadReport]";
                    // procName must be assigned before this call, so that it is part of the JSON.
                    // ReportFilters is itself a property of the object being serialized, so the
                    // JSON carries whatever ReportFilters held just before this line.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "LEARNINGPATH" is the module code sent with the request. The threshold
                    // fallback further down sends the same code, so both queued routes produce the
                    // same kind of request.
                    ObjResponse = await SendReportRequest(UserCode, "LEARNINGPATH", ObjReportFilters);
                }
                else
                {
                    // The same parameter collection is passed first to the counts procedure and
                    // then, when under the limit, to the report procedure. Both procedures must
                    // therefore accept this full set of parameter names.
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter dbParam;
                    dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@Level", ObjReportFilters.Level, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@UserLPStatus", ObjReportFilters.UserLPStatus, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@LastAccessedDate", ObjReportFilters.LastAccessedDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@StepsFrom", ObjReportFilters.StepsFrom, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@StepsTo", ObjReportFilters.StepsTo, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ManagerFeedback", ObjReportFilters.MangerFeedback, DbType.String);
                    paramCol.Add(dbParam);
                    // The overdue and version ranges are bound as Int32, while the dates, step
                    // bounds and ID lists are all passed as strings. The procedure is left to
                    // parse those strings.
                    dbParam = new DBHelper.DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.Int32);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.Int32);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@VersionNoFrom", ObjReportFilters.VersionNoFrom, DbType.Int32);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@VersionNoTo ", ObjReportFilters.VersionNoTo, DbType.Int32);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@Rating", ObjReportFilters.Rating, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@Catalouge", ObjReportFilters.Catalouge, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@Certificate", ObjReportFilters.Certificate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@IsMandatory", ObjReportFilters.IsMandatory, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(dbParam);
                    // UserCode comes from the method argument, not from the filter object, so the
                    // caller's identity is always the one bound here.
                    dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(dbParam);
                    // The helper is built with the "replication" argument, unlike the queue
                    // lookups, which use the single-argument constructor. The same helper instance
                    // serves the counts call and the report call.
                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    var responseData = await Task.Run(() =>
                    {
                        // ExecuteDataTable is synchronous, so wrapping it in Task.Run keeps the
                        // database wait off the calling thread while the method awaits.
                        return objDBHelper.ExecuteDataTable("[dbo].[AnthemPDFDownloadReportCounts]", paramCol, CommandType.StoredProcedure);
                    });
                    // The limit is compared with the number of rows the counts procedure returns,
                    // not with a value read from those rows. For example, 6,000 rows against a
                    // domain limit of 5,000 takes the queued branch, while exactly 5,000 stays
                    // inline because the test is strictly greater.
                    long responseCount = responseData.Rows.Count;
                    var ConfigReportRowCount = await GetReportRowCount(ObjReportFilters.DomainID);
                    if (responseCount > ConfigReportRowCount)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName is set again here because the inline branch never set it.
                        // Without it, the queued request would be serialized without a procedure
                        // name.
                        ObjReportFilters.procName = "[dbo].[AnthemPDFDownloadReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "LEARNINGPATH", ObjReportFilters);
                    }
                    else
                    {
                        // The report procedure is run only after the count check passes, so an
                        // oversized result is never materialized inline. When the helper returns
                        // null, the method returns the empty string it started with.
                        var response = objDBHelper.ExecuteDataSet("[dbo].[AnthemPDFDownloadReport]", paramCol, CommandType.StoredProcedure);
                        if (response != null)
                        {
                            // "Ref_LP_ID" is the key column name handed to AllReport for this
                            // report's data set.
                            ObjResponse = await AllReport(response, "Ref_LP_ID");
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
        /// Returns the queue rows for one domain as JSON, filtered by status, module code and
        /// report name. Newtonsoft serializes a DataTable as an array of row objects. A null table
        /// leaves the result as an empty string rather than "[]".
        /// </summary>
        public async Task<string> GetDomainPendingReportQueue(string UserCode, long DomainID, string QueueStatus, string ModuleCode, string ReportName)
        {
            try
            {
                string ObjResponse = "";
                DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                DBHelper.DBParameter dbParam;
                dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@QueueStatus", QueueStatus, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@ModuleCode", ModuleCode, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@ReportName", ReportName, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);
                // The queue lookups use the single-argument helper constructor, not the
                // "replication" one used by the report queries.
                DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration);
                var responseData = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetDomainPendingReportQueue]", paramCol, CommandType.StoredProcedure);
                });
                if (responseData != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(responseData);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works like GetDomainPendingReportQueue but filters only by domain, status and user. It
        /// calls a different procedure and returns the same JSON-or-empty-string result.
        /// </summary>
        public async Task<string> GetPendingUserQueue(string UserCode, long DomainID, string QueueStatus)
        {
            try
            {
                string ObjResponse = "";
                DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                DBHelper.DBParameter dbParam;
                dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@QueueStatus", QueueStatus, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);
                DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration);
                var responseData = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetPendingUserQueue]", paramCol, CommandType.StoredProcedure);
                });
                if (responseData != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(responseData);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other queued reports, this one has no separate counts procedure. The full
        /// report runs inline first, and its third result table decides whether the result is
        /// returned directly or queued.
        /// </summary>
        public async Task<string> GetUserOJTReport(string UserCode, ClsUserOJTHoursFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // ReportName must not be null, because ToUpper would throw before any branch runs.
                // The comparison ignores case, so "UserOjtHours" selects the same procedure as
                // "USEROJTHOURS".
                if (ObjReportFilters.ReportName.ToUpper() == "USEROJTHOURS")
                {
                    ObjReportFilters.procName = "[API].[GetUserOJTHoursReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "OJTAUDIENCEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetOJTAudienceReport]";
                }
                else
                {
                    // Any other report name stops the method here, before anything is queued or
                    // queried.
                    throw new ArgumentException("Unsupported report name: " + ObjReportFilters.ReportName);
                }
                // procName has already been chosen above, so the queued and inline paths run the
                // same procedure. Both report names are queued under the single module code
                // "OJTHours".
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "OJTHours", ObjReportFilters);
                }
                else
                {
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter dbParam;
                    dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@OJTStartDate", ObjReportFilters.OJTStartDate, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@OJTEndDate", ObjReportFilters.OJTEndDate, DbType.String);
                    paramCol.Add(dbParam);
                    // Only seven parameters are bound here, far fewer than the learning-path
                    // report. Whichever procedure was chosen must accept exactly these names.
                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    var Result = await Task.Run(() =>
                    {
                        // The procedure is taken from procName instead of a literal, so adding a
                        // report name only needs a new branch above, provided the new procedure
                        // accepts these parameters.
                        return objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure);
                    });
                    // The data set must contain at least three tables, or indexing Tables[2]
                    // throws. The row count of that third table is what is measured against the
                    // domain limit.
                    long responseCount = Result.Tables[2].Rows.Count;
                    var ConfigReportRowCount = await GetReportRowCount(ObjReportFilters.DomainID);
                    // When the limit is exceeded, the report that has just run is discarded and
                    // the same filters are queued. The work is therefore done once inline and
                    // again by the queued request.
                    if (responseCount > ConfigReportRowCount)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "OJTHours", ObjReportFilters);
                    }
                    else if (Result.Tables[2].Rows.Count > 0)
                    {
                        ObjResponse = await AllReport(Result, "Ref_User_ID");
                    }
                    else if (Result.Tables.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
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
        /// Follows the same queue-or-inline flow as AnthemPDFDownloadReport, with a counts
        /// procedure deciding the branch. It uses the announcement filters and the "COMMUNICATION"
        /// module code.
        /// </summary>
        public async Task<string> AnnouncementsUserTrackReport(string UserCode, ClsAnnouncementsReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // This procName must match the one set in the threshold branch below, so that
                    // a request receives the same procedure however it ends up queued.
                    ObjReportFilters.procName = "[dbo].[AnnouncementsUserTrackReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "COMMUNICATION", ObjReportFilters);
                }
                else
                {
                    DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                    DBHelper.DBParameter dbParam;
                    dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AnnouncementType", ObjReportFilters.AnnouncementType, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReadDateTime", ObjReportFilters.ReadDateTime, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@AnnouncementStatus", ObjReportFilters.AnnouncementStatus, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(dbParam);
                    dbParam = new DBHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(dbParam);
                    DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration, "replication");
                    var responseData = await Task.Run(() =>
                    {
                        // Only the number of rows from the counts procedure is used. Their
                        // contents are not read before the limit check.
                        return objDBHelper.ExecuteDataTable("[dbo].[AnnouncementsUserTrackReportCounts]", paramCol, CommandType.StoredProcedure);
                    });
                    long responseCount = responseData.Rows.Count;
                    var ConfigReportRowCount = await GetReportRowCount(ObjReportFilters.DomainID);
                    // The comparison is strictly greater than, so a count equal to the domain
                    // limit still runs inline.
                    if (responseCount > ConfigReportRowCount)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName is assigned here as well, because the inline branch reaches
                        // this point without having set it.
                        ObjReportFilters.procName = "[dbo].[AnnouncementsUserTrackReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "COMMUNICATION", ObjReportFilters);
                    }
                    else
                    {
                        // Unlike the learning-path report, this report call is also wrapped in
                        // Task.Run, so both database calls in this method run off the calling
                        // thread.
                        var response = await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteDataSet("[dbo].[AnnouncementsUserTrackReport]", paramCol, CommandType.StoredProcedure);
                        });
                        if (response != null)
                        {
                            // "Ref_User_Announcements_Id" is the key column name handed to
                            // AllReport for this data set.
                            ObjResponse = await AllReport(response, "Ref_User_Announcements_Id");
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
        /// Always runs inline. It has no executeProcess check, no counts call and no domain row
        /// limit, so every request returns the full report regardless of size.
        /// </summary>
        public async Task<string> CourseSuggestionsReport(string UserCode, ClsCourseSuggestionsReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                DBHelper.DBParameterCollection paramCol = new DBHelper.DBParameterCollection();
                DBHelper.DBParameter dbParam;
                dbParam = new DBHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@Suggestion", ObjReportFilters.Suggestion, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@SuggestionDateTime", ObjReportFilters.SuggestionDateTime, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                paramCol.Add(dbParam);
                // Uses the single-argument helper constructor, like the queue lookups, rather than
                // the "replication" one used by the other report queries.
                DBHelper.MSSqlDBHelper objDBHelper = new DBHelper.MSSqlDBHelper(_configuration);
                var responseData = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[CourseSuggestionsReport]", paramCol, CommandType.StoredProcedure);
                });
                // A null data set returns an empty string. Otherwise AllReport receives the data
                // set with "Ref_SuggestionId" as the key column name.
                if (responseData != null)
                {
                    ObjResponse = await AllReport(responseData, "Ref_SuggestionId");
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
