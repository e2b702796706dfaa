/*
 * Builds admin reports on forum posts, answers and replies, user support tickets, contact
 * enquiries and individual user registrations by running stored procedures. The filter-driven
 * methods take one of two paths. When executeProcess is "exe", they store the procedure name,
 * serialize the filter object into its own ReportFilters field and pass it to SendReportRequest
 * with a category. Otherwise they bind the filter fields as parameters, run the procedure through
 * a helper built with "replication", and return JSON or a status word such as "EXCEEDED" or
 * "NORECORDSFOUND". Enquiry details run without that name and are mapped to typed objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Report;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.Security;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        #region Master_Data
        /// <summary>
        /// Returns whatever SendReportRequest returns on the queued path. Otherwise it returns one
        /// of three things: "EXCEEDED", "NORECORDSFOUND", or the string AllReport builds from the
        /// whole DataSet.
        /// </summary>
        public async Task<string> GetPostsReport(string UserCode, ClsForumReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // The match is exact and case-sensitive, so any other value, including null or
                // "EXE", runs the procedure directly in this call.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before serialization so the JSON carries the procedure name.
                    ObjReportFilters.procName = "[API].[USP_GetPostsReport]";
                    // ReportFilters is assigned only after SerializeObject returns, so the JSON
                    // holds whatever ReportFilters contained before this call, not a copy of
                    // itself.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "FORUM", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    // Parameter names must match the procedure's signature. DomainID is the only
                    // value bound as Int64; every other filter goes in as a string.
                    DBParameter arg = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(arg);
                    DBParameter arg2 = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(arg2);
                    DBParameter arg3 = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(arg3);
                    DBParameter arg4 = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(arg4);
                    DBParameter arg5 = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(arg5);
                    DBParameter arg6 = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(arg6);
                    DBParameter arg7 = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(arg7);
                    DBParameter arg8 = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(arg8);
                    DBParameter arg9 = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(arg9);
                    DBParameter arg10 = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(arg10);
                    DBParameter arg11 = new DBParameter("@ForumNames", ObjReportFilters.ForumNames, DbType.String);
                    paramCol.Add(arg11);
                    DBParameter arg12 = new DBParameter("@CourseName", ObjReportFilters.CourseName, DbType.String);
                    paramCol.Add(arg12);
                    DBParameter arg13 = new DBParameter("@InvolvementSpace", ObjReportFilters.InvolvementSpace, DbType.String);
                    paramCol.Add(arg13);
                    DBParameter arg14 = new DBParameter("@PostedDate", ObjReportFilters.PostedDate, DbType.String);
                    paramCol.Add(arg14);
                    DBParameter arg15 = new DBParameter("@Hashtag_Like", ObjReportFilters.Hashtag_Like, DbType.String);
                    paramCol.Add(arg15);
                    // Range bounds such as reply, like and flag counts are sent as strings, so any
                    // parsing or empty-value handling happens inside the procedure.
                    DBParameter arg16 = new DBParameter("@NumberRepliesFrom", ObjReportFilters.NumberRepliesFrom, DbType.String);
                    paramCol.Add(arg16);
                    DBParameter arg17 = new DBParameter("@NumberRepliesTo", ObjReportFilters.NumberRepliesTo, DbType.String);
                    paramCol.Add(arg17);
                    DBParameter arg18 = new DBParameter("@NumberLikesFrom", ObjReportFilters.NumberLikesFrom, DbType.String);
                    paramCol.Add(arg18);
                    DBParameter arg19 = new DBParameter("@NumberLikesTo", ObjReportFilters.NumberLikesTo, DbType.String);
                    paramCol.Add(arg19);
                    DBParameter arg20 = new DBParameter("@NumberFlagsFrom", ObjReportFilters.NumberFlagsFrom, DbType.String);
                    paramCol.Add(arg20);
                    DBParameter arg21 = new DBParameter("@NumberFlagsTo", ObjReportFilters.NumberFlagsTo, DbType.String);
                    paramCol.Add(arg21);
                    // The report query is built with the "replication" name, while the
                    // domain-setting lookup below uses its own layer built from the same
                    // configuration.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    DomainSettingDataAccessLayer objDomainSettingDataAccessLayer = new DomainSettingDataAccessLayer(_configuration);
                    // 5000 is the row limit used when the domain has no "txtReportRowCount"
                    // setting. For example, a setting of "2000" lowers the limit so that 2001 rows
                    // yield "EXCEEDED".
                    long rowsCount = 5000;
                    // The setting list is fetched twice when it exists: once to test for it and
                    // once to read the first entry. A SwitchOptions value that is not numeric
                    // makes Convert.ToInt64 throw, and that exception reaches the caller.
                    if (objDomainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objDomainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }
                    // Task.Run moves the synchronous ExecuteDataSet call onto a thread-pool thread
                    // so the awaiting caller is not blocked.
                    DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_GetPostsReport]", paramCol, CommandType.StoredProcedure));
                    // The third result table, at index 2, alone decides the outcome. The indexing
                    // assumes the procedure returns at least three tables.
                    if (ds.Tables[2] != null)
                    {
                        // The comparison is strictly greater, so a table with exactly rowsCount
                        // rows (for example 5000 of 5000) still goes on to AllReport.
                        if (ds.Tables[2].Rows.Count > rowsCount)
                        {
                            ObjResponse = "EXCEEDED";
                        }
                        else if (ds.Tables[2].Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            // AllReport receives the full DataSet, not only table 2, along with
                            // "Ref_User_ID" as its column argument.
                            ObjResponse = await AllReport(ds, "Ref_User_ID");
                        }
                        // If AllReport yields an empty JSON array even though table 2 had rows,
                        // the caller still gets the same "NORECORDSFOUND" word as for an empty
                        // table.
                        if (ObjResponse == "[]")
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                    }
                    else
                    {
                        ObjResponse = "NORECORDSFOUND";
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure propagates to the caller; no status string is produced for errors.
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same two paths, row-limit check and status words as GetPostsReport. It
        /// differs in its procedure, which takes AnsweredDate instead of PostedDate and has no
        /// hashtag filter.
        /// </summary>
        public async Task<string> GetAnswersRepliesReport(string UserCode, ClsForumReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[USP_GetAnswersRepliesReport]";
                    // As in the posts report, the serialized JSON holds the earlier ReportFilters
                    // value and the procName just assigned.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "FORUM", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter arg = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(arg);
                    DBParameter arg2 = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(arg2);
                    DBParameter arg3 = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(arg3);
                    DBParameter arg4 = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(arg4);
                    DBParameter arg5 = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(arg5);
                    DBParameter arg6 = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(arg6);
                    DBParameter arg7 = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(arg7);
                    DBParameter arg8 = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(arg8);
                    DBParameter arg9 = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(arg9);
                    DBParameter arg10 = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(arg10);
                    DBParameter arg11 = new DBParameter("@ForumNames", ObjReportFilters.ForumNames, DbType.String);
                    paramCol.Add(arg11);
                    DBParameter arg12 = new DBParameter("@CourseName", ObjReportFilters.CourseName, DbType.String);
                    paramCol.Add(arg12);
                    DBParameter arg13 = new DBParameter("@InvolvementSpace", ObjReportFilters.InvolvementSpace, DbType.String);
                    paramCol.Add(arg13);
                    // AnsweredDate takes the place of PostedDate here, and Hashtag_Like is not
                    // sent, so the parameter list is one shorter than the posts report.
                    DBParameter arg14 = new DBParameter("@AnsweredDate", ObjReportFilters.AnsweredDate, DbType.String);
                    paramCol.Add(arg14);
                    DBParameter arg15 = new DBParameter("@NumberRepliesFrom", ObjReportFilters.NumberRepliesFrom, DbType.String);
                    paramCol.Add(arg15);
                    DBParameter arg16 = new DBParameter("@NumberRepliesTo", ObjReportFilters.NumberRepliesTo, DbType.String);
                    paramCol.Add(arg16);
                    DBParameter arg17 = new DBParameter("@NumberLikesFrom", ObjReportFilters.NumberLikesFrom, DbType.String);
                    paramCol.Add(arg17);
                    DBParameter arg18 = new DBParameter("@NumberLikesTo", ObjReportFilters.NumberLikesTo, DbType.String);
                    paramCol.Add(arg18);
                    DBParameter arg19 = new DBParameter("@NumberFlagsFrom", ObjReportFilters.NumberFlagsFrom, DbType.String);
                    paramCol.Add(arg19);
                    DBParameter arg20 = new DBParameter("@NumberFlagsTo", ObjReportFilters.NumberFlagsTo, DbType.String);
                    paramCol.Add(arg20);
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    DomainSettingDataAccessLayer objDomainSettingDataAccessLayer = new DomainSettingDataAccessLayer(_configuration);
                    // The same per-domain limit applies, falling back to 5000 when
                    // "txtReportRowCount" is absent.
                    long rowsCount = 5000;
                    if (objDomainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objDomainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }
                    DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_GetAnswersRepliesReport]", paramCol, CommandType.StoredProcedure));
                    // As above, table index 2 holds the rows that are counted and must exist in
                    // the procedure's result.
                    if (ds.Tables[2] != null)
                    {
                        if (ds.Tables[2].Rows.Count > rowsCount)
                        {
                            ObjResponse = "EXCEEDED";
                        }
                        else if (ds.Tables[2].Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            // The same "Ref_User_ID" column argument is passed to AllReport as in
                            // the posts report.
                            ObjResponse = await AllReport(ds, "Ref_User_ID");
                        }
                        if (ObjResponse == "[]")
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                    }
                    else
                    {
                        ObjResponse = "NORECORDSFOUND";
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
        /// Unlike the forum reports, this path applies no row limit and produces no status words.
        /// It returns the table serialized as JSON, or an empty string when the helper returns no
        /// table.
        /// </summary>
        public async Task<string> GetUserSupportTicketsReport(string UserCode, ClsUserSupportTicketsFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserSupportTicketsReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Queued requests for this report use the "Support" category instead of
                    // "FORUM".
                    ObjResponse = await SendReportRequest(UserCode, "Support", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter arg = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(arg);
                    DBParameter arg2 = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(arg2);
                    DBParameter arg3 = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(arg3);
                    DBParameter arg4 = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(arg4);
                    DBParameter arg5 = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(arg5);
                    DBParameter arg6 = new DBParameter("@Subject", ObjReportFilters.Subject, DbType.String);
                    paramCol.Add(arg6);
                    DBParameter arg7 = new DBParameter("@TicketDateRange", ObjReportFilters.TicketDateRange, DbType.String);
                    paramCol.Add(arg7);
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataTable yields a single table, so no result-set index is involved
                    // here.
                    DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserSupportTicketsReport]", paramCol, CommandType.StoredProcedure));
                    // A null table leaves ObjResponse as an empty string. An empty table is still
                    // serialized by Json.NET, as an empty JSON array.
                    if (dt != null)
                    {
                        ObjResponse = JsonConvert.SerializeObject(dt);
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
        /// Has no queued path. It always runs the procedure directly and returns a typed list,
        /// which is empty rather than null when nothing matches.
        /// </summary>
        public async Task<List<ClsEnquiryContactusReport>> GetEnquiryDetails(long DomainID, string NameOrEmail)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter arg = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(arg);
                // The caller's name-or-email text goes to the procedure as a single search string,
                // so any matching rules live in the procedure.
                DBParameter arg2 = new DBParameter("@SearchValue", NameOrEmail, DbType.String);
                paramCol.Add(arg2);
                // No connection name is passed here, unlike the report methods above that use
                // "replication".
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[Enquiry_Contactus_Report]", paramCol, CommandType.StoredProcedure));
                List<ClsEnquiryContactusReport> NewsList = new List<ClsEnquiryContactusReport>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Field<T> returns null for DBNull in string columns. For the long ID and the
                    // DateTime column, a DBNull value throws instead, which ends the call through
                    // the catch below.
                    IList<ClsEnquiryContactusReport> list = Enumerable.ToList<ClsEnquiryContactusReport>(Enumerable.Select<DataRow, ClsEnquiryContactusReport>(dt.AsEnumerable(), (DataRow row) => new ClsEnquiryContactusReport
                    {
                        Ref_Speakup_ID = row.Field<long>("Ref_Speakup_ID"),
                        First_Name = row.Field<string>("First_Name"),
                        Last_Name = row.Field<string>("Last_Name"),
                        SManager_Email = row.Field<string>("SManager_Email"),
                        Mobile_No = row.Field<string>("Mobile_No"),
                        Message_Query = row.Field<string>("Message_Query"),
                        FilePath = row.Field<string>("FilePath"),
                        Email_ID = row.Field<string>("Email_ID"),
                        CREATED_DATETIME = row.Field<DateTime>("CREATED_DATETIME")
                    }));
                    // Rows are copied into the list created before the check, so the zero-row and
                    // null-table cases both return that empty list.
                    NewsList.AddRange(list);
                }
                return NewsList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The bool reports success and the string carries either the JSON rows or a status word. A
        /// queued request returns true with an empty string.
        /// </summary>
        public async Task<KeyValuePair<bool, string>> GetUserRegistrationIndividualReports(string userCode, ClsUserRegistrationFilter ObjReportFilters)
        {
            try
            {
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[UserRegistrationIndividualReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // The text returned by SendReportRequest is not used; the caller only learns
                    // that the request was sent.
                    await SendReportRequest(userCode, "USERREGISTRATION", ObjReportFilters);
                    return new KeyValuePair<bool, string>(true, string.Empty);
                }
                // Execution reaches this point only for non-"exe" requests, because the queued
                // branch returns early.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter arg = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(arg);
                DBParameter arg2 = new DBParameter("@UserCode", userCode, DbType.String);
                paramCol.Add(arg2);
                DBParameter arg3 = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                paramCol.Add(arg3);
                DBParameter arg4 = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                paramCol.Add(arg4);
                DBParameter arg5 = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                paramCol.Add(arg5);
                // Like the other report queries, this one goes through the helper built with
                // "replication".
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                DataTable dt2 = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[UserRegistrationIndividualReport]", paramCol, CommandType.StoredProcedure));
                if (dt2 != null)
                {
                    if (dt2.Rows.Count > 0)
                    {
                        // This limit is fixed at 10000 and does not read the domain's
                        // "txtReportRowCount" setting. For example, 10001 rows give (false,
                        // "EXCEEDED"), while exactly 10000 rows are serialized and returned with
                        // true.
                        if (dt2.Rows.Count > 10000)
                        {
                            return new KeyValuePair<bool, string>(false, "EXCEEDED");
                        }
                        return new KeyValuePair<bool, string>(true, JsonConvert.SerializeObject(dt2));
                    }
                    // A table with zero rows maps to (false, "NORECORDSFOUND").
                    return new KeyValuePair<bool, string>(false, "NORECORDSFOUND");
                }
                // Only a null table reaches this return, which is reported as (false,
                // "SOMETHINGWENTWRONG").
                return new KeyValuePair<bool, string>(false, "SOMETHINGWENTWRONG");
            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
        }
        #endregion
    }
}
