/*
 * Builds user-level admin reports by running stored procedures through MSSqlDBHelper and turning
 * the results into JSON strings or typed lists. The reports cover attribute mapping, recommended
 * learning paths, login history, OJT tasks and a user data dump. Most methods branch on
 * executeProcess. The value "exe" stamps the procedure name onto the filter object, serializes the
 * filter into its own ReportFilters field and passes it to SendReportRequest with a report code;
 * any other value runs the procedure inline with parameters copied from the filter. Login history
 * and the dump compare the inline row count with GetReportRowCount for the domain and switch to
 * SendReportRequest when that limit is passed. Empty results come back as sentinel strings such as
 * NORECORDSFOUND instead of exceptions, while caught exceptions are rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using Microsoft.Extensions.Configuration;
using System.Collections;
using ClosedXML.Excel;
using System.Linq;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {

        #region Masters

        #region User Attribute Report

        /// <summary>
        /// Returns either the string from SendReportRequest or the first result table of the
        /// attribute-mapping procedure serialized as JSON. The caller has to tell these apart,
        /// together with the NORECORDSFOUND sentinel, by content.
        /// </summary>
        public async Task<string> GetUserAttributeReport(string userCode, ClsUserAttributeFilter objReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // The comparison is exact and case-sensitive, so "EXE", null or an empty string
                // all take the inline query path.
                if (objReportFilters.executeProcess == "exe")
                {
                    objReportFilters.procName = "[API].[USP_Report_UserAttributeMapping]";
                    // procName is assigned before serialization so that it appears inside the JSON
                    // stored in ReportFilters; swapping these two lines would send the filters
                    // without the procedure name.
                    objReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(objReportFilters);
                    // The "ATTRIBUTEREPORT" code tells SendReportRequest which report this is;
                    // each method here passes its own code with the same pattern.
                    ObjResponse = await SendReportRequest(userCode, "ATTRIBUTEREPORT", objReportFilters);
                }
                else
                {
                    // Parameter names must match the stored procedure's declared parameters.
                    // DomainID is bound as Int64, and every other filter value is passed as a
                    // string, including the comma-style ID lists.
                    DBParameterCollection paramCol = new DBParameterCollection();

                    DBParameter Dbparam = new DBParameter("@Ref_Domain_ID", objReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Dbparam);


                    Dbparam = new DBParameter("@UserCode", userCode, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchBy", objReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchValue", objReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@MasterDataIDs", objReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@AudienceIDs", objReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@ReportType", objReportFilters.ReportType, DbType.String);
                    paramCol.Add(Dbparam);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                    // ExecuteDataSet is synchronous, so it is wrapped in Task.Run to keep the
                    // async signature without blocking the caller's thread on the database call.
                    DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_Report_UserAttributeMapping]", paramCol, CommandType.StoredProcedure));
                    // Only the presence of a table is checked here, not its rows. A procedure that
                    // returns an empty first table is serialized as an empty JSON array rather
                    // than NORECORDSFOUND.
                    if (objDs.Tables.Count > 0)
                    {
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(objDs.Tables[0]);
                    }
                    else
                    {
                        ObjResponse = "NORECORDSFOUND";
                    }
                }

                return ObjResponse;

            }
            catch (Exception excep)
            {
                throw excep;
            }
        }
        #endregion

        #region  User Recommended LPs Report

        /// <summary>
        /// Same two-path shape as the attribute report, but reads a single DataTable and maps both
        /// a null table and an empty one to NORECORDSFOUND.
        /// </summary>
        public async Task<string> GetUserRecommendedLPsReport(string userCode, ClsUserRecommendedFilter objReportFilters)
        {
            string ObjResponse = "";
            try
            {
                // "exe" routes the request through SendReportRequest with the LEARNINGPATH code
                // instead of running the procedure now.
                if (objReportFilters.executeProcess == "exe")
                {
                    objReportFilters.procName = "[API].[USP_Report_UserRecommededLPs]";
                    objReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(objReportFilters);
                    ObjResponse = await SendReportRequest(userCode, "LEARNINGPATH", objReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    DBParameter Dbparam = new DBParameter("@Ref_Domain_ID", objReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Dbparam);


                    Dbparam = new DBParameter("@UserCode", userCode, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchBy", objReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchValue", objReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@MasterDataIDs", objReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@AudienceIDs", objReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@ReportType", objReportFilters.ReportType, DbType.String);
                    paramCol.Add(Dbparam);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                    // ExecuteDataTable yields only one table, so any further result sets the
                    // procedure returns are not read here.
                    var objDt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[USP_Report_UserRecommededLPs]", paramCol, CommandType.StoredProcedure));
                    // A null table and a table with zero rows both end as NORECORDSFOUND; only a
                    // table with at least one row produces JSON.
                    if (objDt != null)
                    {
                        if (objDt.Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(objDt);
                        }
                        // Serialized output of exactly "[]" is normalized to the same sentinel as
                        // an empty table, so callers only need to test for one value.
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
            catch (Exception excep)
            {
                throw excep;
            }
        }
        #endregion

        #region  User login history

        /// <summary>
        /// Login history first runs a count procedure to size the result, then either serializes
        /// the full report via AllReport or passes it to SendReportRequest when the domain's row
        /// limit is exceeded.
        /// </summary>
        public async Task<string> GetUserLoginHistoryReports(string UserCode, ClsLoginReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // An explicit "exe" skips the size check entirely and always goes to
                // SendReportRequest.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserLoginHistoryReports]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "LOGINHISTORY", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    DBParameter Dbparam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Dbparam);


                    Dbparam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@LastActionDate", ObjReportFilters.LastActionDate, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@FirstLoginDate", ObjReportFilters.FirstLoginDate, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@LastLoginDate", ObjReportFilters.LastLoginDate, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@LoginHitsFrom", ObjReportFilters.LoginHitsFrom, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@LoginHitsTo", ObjReportFilters.LoginHitsTo, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@DurationFrom", ObjReportFilters.DurationFrom, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@DurationTo", ObjReportFilters.DurationTo, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@DaysFrom", ObjReportFilters.DaysFrom, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@DaysTo", ObjReportFilters.DaysTo, DbType.Int32);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@LoginStatus", ObjReportFilters.LoginStatus, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@Browser", ObjReportFilters.Browser, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(Dbparam);

                    // Unlike the other methods, this helper is built with the extra "replication"
                    // argument. The same instance and the same parameter collection serve both the
                    // count call and the report call below.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration, "replication");
                    // This call runs synchronously on the current thread; the report procedure
                    // further down is the one wrapped in Task.Run.
                    DataTable dtResult = objDBHelper.ExecuteDataTable("[API].[GetUserLoginHistoryReportCounts]", paramCol, CommandType.StoredProcedure);
                    // The size used is the number of rows the count procedure returns, not a value
                    // read from a column.
                    long RecordCounts = dtResult.Rows.Count;
                    // GetReportRowCount supplies the per-domain ceiling that decides between
                    // inline output and SendReportRequest.
                    var Limit = await GetReportRowCount(ObjReportFilters.DomainID);

                    // Strictly greater than: with a limit of 2000, a count of 2000 is still
                    // returned inline and 2001 switches to SendReportRequest.
                    if (RecordCounts > Limit)
                    {
                        ObjResponse = "EXCEEDED";

                        ObjReportFilters.procName = "[API].[GetUserLoginHistoryReports]";
                        ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                        // This overwrites the "EXCEEDED" value set just above, so the caller
                        // receives whatever SendReportRequest returns.
                        ObjResponse = await SendReportRequest(UserCode, "LOGINHISTORY", ObjReportFilters);
                    }
                    else
                    {
                        // The report procedure is expected to return at least three tables,
                        // because the next line reads Tables[2] and AllReport is keyed on the
                        // Ref_User_ID column.
                        DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserLoginHistoryReports]", paramCol, CommandType.StoredProcedure));
                        if (objDs.Tables[2] != null)
                        {
                            // If the condition fails, ObjResponse stays as the empty string set at
                            // the start of the method.
                            ObjResponse = await AllReport(objDs, "Ref_User_ID");
                        }
                    }
                }

                return ObjResponse;
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        #endregion

        #region Marketing

        #region OJT Individual Report

        /// <summary>
        /// Unlike the other reports, this one always runs inline and returns a typed object with
        /// three lists instead of a JSON string.
        /// </summary>
        public async Task<ClsOJTRequestReports> GetOJTIndivisualReport(string UserCode, ClsOJTFilters ObjReportFilters)
        {
            try
            {

                // @OBPF_Codes, @Task_Status and @CreatedFrom are specific to this procedure.
                // CreatedFrom is passed as a string, so any date format is left to the procedure.
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter Dbparam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(Dbparam);
            

                Dbparam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@OBPF_Codes", ObjReportFilters.OBPFCodes, DbType.String);
                paramCol.Add(Dbparam);

                Dbparam = new DBParameter("@Task_Status", ObjReportFilters.TaskStatus, DbType.String);
                paramCol.Add(Dbparam);
                Dbparam = new DBParameter("@CreatedFrom", ObjReportFilters.CreatedFrom, DbType.String);
                paramCol.Add(Dbparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // The procedure is expected to return users in table 0, user-master mappings in
                // table 1 and task rows in table 2; the mapping below reads them by these
                // positions.
                DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetOJTIndividualReport]", paramCol, CommandType.StoredProcedure));
                ClsOJTRequestReports OjtData = new ClsOJTRequestReports();
                var Users = new List<ClsUsersForReports>();
                var UserMaster = new List<ClsUserMastersDataMap>();
                var ReportList = new List<ClsOJTReportList>();
                // With no user rows, the returned ClsOJTRequestReports is the freshly constructed
                // instance. Its three list properties are left as the class initializes them, so
                // the locally built empty lists are never attached.
                if (objDs != null && objDs.Tables[0].Rows.Count > 0)
                {
                    // Field<T> throws if a column is missing or its type differs. For example,
                    // Field<long> on an int column fails, and Field<bool> fails on a DBNull in
                    // User_Active. The column names and types here must match the procedure's
                    // output exactly.
                    IList<ClsUsersForReports> UsersList = objDs.Tables[0].AsEnumerable().Select(row => new ClsUsersForReports
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("UserEmail"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active"),

                    }).ToList();
                    Users.AddRange(UsersList);

                    // Table 1 is read without a row check, which is harmless: an empty table
                    // projects to an empty list. The table must still exist, or indexing Tables[1]
                    // throws.
                    IList<ClsUserMastersDataMap> MastersList = objDs.Tables[1].AsEnumerable().Select(row => new ClsUserMastersDataMap
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        MasterName = row.Field<string>("MasterName"),
                        UserMasterID = row.Field<long>("UserMasterID"),
                        UserMaster = row.Field<string>("UserMaster"),
                    }).ToList();
                    UserMaster.AddRange(MastersList);

                    // Task rows are optional: users with no OJT task data still return their user
                    // and master lists, with an empty report list.
                    if (objDs.Tables[2].Rows.Count > 0)
                    {
                        // Rating is read as a non-nullable int, so a NULL Rating in any row throws
                        // an InvalidCastException and aborts the whole report.
                        IList<ClsOJTReportList> ReportLists = objDs.Tables[2].AsEnumerable().Select(Report => new ClsOJTReportList
                        {
                            Form_Name = Report.Field<string>("Form_Name"),
                            TaskGroup_Name = Report.Field<string>("TaskGroup_Name"),
                            Objectives = Report.Field<string>("Objectives"),
                            Task_Name = Report.Field<string>("Task_Name"),
                            Status = Report.Field<string>("Status"),
                            CompletedDate = Report.Field<string>("CompletedDate"),
                            Rating = Report.Field<int>("Rating"),
                            Comment = Report.Field<string>("Comment"),
                        }).ToList();
                        ReportList.AddRange(ReportLists);
                    }
                 

                    // The three lists are attached only inside this branch, which is why the
                    // empty-result case above returns an object without them.
                    OjtData.users = Users;
                    OjtData.userMasters = UserMaster;
                    OjtData.OJTIndivisualReport = ReportList;

                }

                return OjtData;
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }
        #endregion

        #endregion


        #region  Dump Report

        /// <summary>
        /// The bool marks success. It is true for JSON data or a SendReportRequest response, and
        /// false for the EXCEEDED, NORECORDSFOUND and SOMETHINGWENTWRONG sentinels carried in the
        /// string.
        /// </summary>
        public async Task<KeyValuePair<bool, string>> GetUserDataReports(string UserCode, UserDumpDataFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = string.Empty;
                // The "exe" path returns immediately with true and whatever SendReportRequest
                // yields, without touching the database here.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserDataDumpReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "USERDATADUMP", ObjReportFilters);
                    // Both success paths share true, so the caller cannot use the flag to tell a
                    // SendReportRequest reply from inline JSON data.
                    return new KeyValuePair<bool, string>(true, ObjResponse);

                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    DBParameter Dbparam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(Dbparam);

                    Dbparam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(Dbparam);
                    Dbparam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(Dbparam);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                    // Here the row limit is checked against the full result set that was already
                    // fetched, not a separate count query as in the login history report.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDataDumpReport]", paramCol, CommandType.StoredProcedure));

                    // A null table is treated as a failure, which is distinct from an empty table
                    // reported as NORECORDSFOUND.
                    if (Result != null)
                    {
                        if (Result.Rows.Count > 0)
                        {
                            long RecordCounts = Result.Rows.Count;
                            var Limit = await GetReportRowCount(ObjReportFilters.DomainID);
                            // Strictly greater than, as in the login history report: with a limit
                            // of 500, a table of 500 rows is returned as JSON and one of 501 is
                            // handed to SendReportRequest.
                            if (RecordCounts > Limit)
                            {
                                ObjReportFilters.procName = "[API].[GetUserDataDumpReport]";
                                ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                                ObjResponse = await SendReportRequest(UserCode, "USERDATADUMP", ObjReportFilters);
                                // The SendReportRequest response is not returned. The caller only
                                // sees false with "EXCEEDED" and must treat that as a signal that
                                // the report went through the SendReportRequest path.
                                return new KeyValuePair<bool, string>(false, "EXCEEDED");

                            }
                            else
                            {
                                // The whole DataTable is serialized, so the column names from the
                                // procedure become the JSON property names.
                                return new KeyValuePair<bool, string>(true, Newtonsoft.Json.JsonConvert.SerializeObject(Result));
                            }
                          
                        }
                        else
                        {
                            // Zero rows is reported as a failure (false), not as a successful
                            // empty report.
                            return new KeyValuePair<bool, string>(false, "NORECORDSFOUND");
                        }

                    }
                    else
                    {
                        // Reached only when ExecuteDataTable returns null instead of throwing.
                        return new KeyValuePair<bool, string>(false, "SOMETHINGWENTWRONG");
                    }

                }

            }
            catch (Exception excep)
            {
                throw excep;
            }
        }
        #endregion


        #endregion

    }
}
