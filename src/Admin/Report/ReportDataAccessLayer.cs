/*
 * Reads and writes admin report data by calling SQL Server stored procedures in the API schema and
 * turning the returned rows into report entity lists. Each public method builds a
 * DBParameterCollection from its arguments, creates its own MSSqlDBHelper from the stored
 * configuration, runs the procedure through Task.Run, and maps result columns by name onto entity
 * properties. The methods share no state except the configuration, so they need no particular call
 * order. GetTrainerList differs from the rest: it chooses the procedure from the report name and
 * then passes either the filter object to SendReportRequest or the raw DataSet to AllReport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and handed to every MSSqlDBHelper created below, so all
        /// queries from one instance use the same configuration.
        /// </summary>
        private IConfiguration _configuration;
        public ReportDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        /// <summary>
        /// Loads the filter definitions for one report, using the first result table for the
        /// filters and the second for the linked reports.
        /// </summary>
        public async Task<List<ClsReportFilter>> GetReportFilter(string UserCode, Int64 DomainID, string ModuleCode, string ReportName)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramToAdd = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ModuleCode", ModuleCode, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ReportName", ReportName, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramToAdd);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The procedure is expected to return at least two tables, because the mapping
                // below reads both Tables[0] and Tables[1].
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetReportFilter]", paramCol, CommandType.StoredProcedure));
                List<ClsReportFilter> ObjResponse = new List<ClsReportFilter>();
                // If the call returns null or the first table has no rows, the method returns an
                // empty list rather than null.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    IList<ClsReportFilter> res =
                        (
                            from row in Result.Tables[0].AsEnumerable()
                            select new ClsReportFilter
                            {
                                // Field<Int64> and Field<int> throw on a database NULL, so
                                // FilterID and Sequence must always be filled; the string columns
                                // simply come back as null.
                                FilterID = row.Field<Int64>("FilterID"),
                                FilterType = row.Field<string>("FilterType"),
                                FilterName = row.Field<string>("FilterName"),
                                FilterKey = row.Field<string>("FilterKey"),
                                FilterValue = row.Field<string>("FilterValue"),
                                FilterApiUrl = row.Field<string>("FilterApiUrl"),
                                FilterParameter = row.Field<string>("FilterParameter"),
                                FilterUseBy = row.Field<string>("FilterUseBy"),
                                Instructions = row.Field<string>("Instructions"),
                                Placeholder = row.Field<string>("Placeholder"),
                                Dependency = row.Field<string>("Dependency"),
                                Sequence = row.Field<int>("Sequence"),
                                ServerName = row.Field<string>("ServerName"),
                                ReportApiUrl = row.Field<string>("ReportApiUrl"),
                                StoredProcedure = row.Field<string>("StoredProcedure"),
                                LinkReports = (
                                from Link in Result.Tables[1].AsEnumerable()
                                select new ClsReportLinkReports
                                {
                                    ReportName = Link.Field<string>("ReportName"),
                                    ReportApiUrl = Link.Field<string>("ReportApiUrl"),
                                    OnClickColumn = Link.Field<string>("OnClickColumn"),
                                    RequestColumn = Link.Field<string>("RequestColumn"),
                                    Sequence = Link.Field<int>("Sequence")
                                }).ToList()
                            }
                        ).ToList();
                    ObjResponse.AddRange(res);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure from building parameters, running the procedure or mapping a row is
                // thrown again to the caller; nothing is logged or turned into an empty result
                // here.
                throw ex;
            }
        }

        /// <summary>
        /// Loads the user masters and their data items for report filters, nesting each master's
        /// items under it.
        /// </summary>
        public async Task<List<ClsMasterForReports>> GetUserMasterDataForReports(string UserCode, Int64 DomainID, string UserMasterName)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramToAdd = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserMasterName", UserMasterName, DbType.String);
                paramCol.Add(paramToAdd);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserMasterDataForReports]", paramCol, CommandType.StoredProcedure));

                List<ClsMasterForReports> ObjResponse = new List<ClsMasterForReports>();

                // This test looks only at whether any table exists. Both result tables are read
                // below, so the procedure must return two.
                if (Result != null && Result.Tables.Count > 0)
                {
                    var MasterList =
                         (
                             from Master in Result.Tables[0].AsEnumerable()
                             select new ClsMasterForReports
                             {
                                 // Ref_UserMaster_ID is the join key between the two tables, and
                                 // HasParent is read as a non-nullable bool, so a NULL in either
                                 // column throws.
                                 KeyID = Master.Field<Int64>("Ref_UserMaster_ID"),
                                 KeyName = Master.Field<string>("Name"),
                                 TypeOfView = Master.Field<string>("TypeOfView"),
                                 HasParent = Master.Field<bool>("HasParent"),
                                 FilterCol = (
                                 from MasterData in Result.Tables[1].AsEnumerable()
                                 where MasterData.Field<Int64>("Ref_UserMaster_ID") == Master.Field<Int64>("Ref_UserMaster_ID")
                                 select new ClsMasterDataForReports
                                 {
                                     MasterID = MasterData.Field<Int64>("Ref_UserMaster_ID"),
                                     MasterName = MasterData.Field<string>("Name"),
                                     MasterDataID = MasterData.Field<Int64>("Ref_UserMasterData_ID"),
                                     MasterDataName = MasterData.Field<string>("MasterDataName"),
                                     ParentMasters = MasterData.Field<string>("ParentMasters"),
                                     ParentID = MasterData.Field<string>("ParentID")
                                 }).ToList()
                             }
                         ).ToList();
                    ObjResponse.AddRange(MasterList);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves a user's named filter set for a report and returns the rows the procedure sends
        /// back. What the procedure does with them is decided by RequestType, which is passed
        /// through unchanged.
        /// </summary>
        public async Task<List<ClsUserReportFilters>> AddModifyReportFilters(string UserCode, ClsUserReportFilters ObjReportFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                // The domain ID is read from the filter object, not from a separate argument, so
                // callers must set ObjReportFilters.DomainID.
                DBParameter paramToAdd = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ReportFilterID", ObjReportFilters.ReportFilterID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ModuleName", ObjReportFilters.ModuleName, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@FilterName", ObjReportFilters.FilterName, DbType.String);
                paramCol.Add(paramToAdd);

                // ReportFilters is sent as one string; its format is not checked here.
                paramToAdd = new DBParameter("@ReportFilters", ObjReportFilters.ReportFilters, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@IsDefault", ObjReportFilters.IsDefault, DbType.Boolean);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@RequestType", ObjReportFilters.RequestType, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramToAdd);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataTable is used here instead of ExecuteDataSet, so only one result
                // table is read.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyReportFilters]", paramCol, CommandType.StoredProcedure));

                List<ClsUserReportFilters> ObjResponse = new List<ClsUserReportFilters>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsUserReportFilters> Resp =
                        (
                            from Row in Result.AsEnumerable()
                            select new ClsUserReportFilters
                            {
                                // The returned column names differ from the parameter names:
                                // Ref_ReportFilter_ID becomes ReportFilterID and ModuleCode
                                // becomes ModuleName. DomainID is not mapped, so it stays at its
                                // default in the returned objects.
                                ReportFilterID = Row.Field<Int64>("Ref_ReportFilter_ID"),
                                ModuleName = Row.Field<string>("ModuleCode"),
                                ReportName = Row.Field<string>("ReportName"),
                                FilterName = Row.Field<string>("FilterName"),
                                ReportFilters = Row.Field<string>("ReportFilters"),
                                IsDefault = Row.Field<bool>("IsDefault"),
                                RequestType = Row.Field<string>("RequestType")
                            }).ToList();
                    ObjResponse.AddRange(Resp);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns either detailed or summary user-import rows, depending on ReportType, after
        /// normalising the date range.
        /// </summary>
        public async Task<List<ClsUserImportDetailedReport>> GetUserImportDetailedReport(string UserCode, ClsUserImportDetailedReport ObjReportFilters)
        {
            try
            {
                string fromDate = string.Empty;
                string toDate = string.Empty;
                // A null or empty range is stored back as an empty string, so the @DATE parameter
                // is sent as an empty string and never as null.
                if (string.IsNullOrEmpty(ObjReportFilters.DateRange))
                {
                    ObjReportFilters.DateRange = "";
                }
                else
                {
                    // Every hyphen is turned into a comma before splitting, and only the first two
                    // pieces are read. The start and end dates must therefore not contain hyphens
                    // themselves, and a range without a separator fails on FromToDates[1].
                    string[] FromToDates = ObjReportFilters.DateRange.ToString().Replace("-", ",").Split(',');
                    // Convert.ToDateTime parses with the current culture, so the day and month
                    // order of the input must match the server's culture.
                    DateTime Start = Convert.ToDateTime(FromToDates[0]);
                    DateTime End = Convert.ToDateTime(FromToDates[1]);
                    fromDate = Start.ToString("yyyy/MM/dd");
                    toDate = End.ToString("yyyy/MM/dd");

                    // The range is written back onto the caller's object as start and end in
                    // yyyy/MM/dd form joined by a hyphen, and this rewritten value is what the
                    // procedure receives.
                    ObjReportFilters.DateRange = fromDate + '-' + toDate;
                }

                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter paramToAdd = new DBParameter("@REF_DOMAIN_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@STATUS", ObjReportFilters.Status, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@DATE", ObjReportFilters.DateRange, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramToAdd);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // This starts as an empty table, so the method still returns an empty list when
                // ReportType matches neither branch and no procedure is run.
                var Result = new DataTable();
                List<ClsUserImportDetailedReport> ObjResponse = new List<ClsUserImportDetailedReport>();
                // The comparison is case-sensitive and exact: only "Detailed" and "Summary" run a
                // query.
                if (ObjReportFilters.ReportType == "Detailed")
                {
                    Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserImportDetailedReport]", paramCol, CommandType.StoredProcedure));
                    if (Result != null && Result.Rows.Count > 0)
                    {
                        IList<ClsUserImportDetailedReport> res =
                            (
                                from row in Result.AsEnumerable()
                                select new ClsUserImportDetailedReport
                                {
                                    // CreateDate is read as a string, so the procedure must return
                                    // createdate as text; a date-typed column would make
                                    // Field<string> throw.
                                    DomainName = row.Field<string>("DomainName"),
                                    CurrentCheckpoint = row.Field<string>("CurrentCheckpoint"),
                                    AnalysisTable = row.Field<string>("AnalysisTable"),
                                    StackTrace = row.Field<string>("StackTrace"),
                                    Status = row.Field<string>("STATUS"),
                                    CreateDate = row.Field<string>("createdate")
                                }).ToList();
                        ObjResponse.AddRange(res);
                    }
                }
                else if (ObjReportFilters.ReportType == "Summary")
                {
                    // The summary branch sends the same four parameters to a different procedure
                    // and fills only DomainName, Status and CreateDate, so the other properties
                    // stay null.
                    Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserImportSummaryReport]", paramCol, CommandType.StoredProcedure));
                    if (Result != null && Result.Rows.Count > 0)
                    {
                        IList<ClsUserImportDetailedReport> res =
                            (
                                from row in Result.AsEnumerable()
                                select new ClsUserImportDetailedReport
                                {
                                    DomainName = row.Field<string>("DomainName"),
                                    Status = row.Field<string>("STATUS"),
                                    CreateDate = row.Field<string>("createdate")
                                }).ToList();
                        ObjResponse.AddRange(res);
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
        /// Runs one of two trainer reports and returns its result as a string, or an empty string
        /// if the report name is not recognised.
        /// </summary>
        public async Task<string> GetTrainerList(string UserCode, ClsTrainerFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // ReportName is upper-cased before comparing, so matching ignores case, but a null
                // ReportName throws here and the exception is passed to the caller.
                if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLIST")
                {
                    // The chosen procedure name is stored on the caller's object. It has to be set
                    // before the serialisation below so that it is included in the JSON.
                    ObjReportFilters.procName = "[API].[GetTrainerList]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERCOMPARATIVEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerComparativeReport]";
                }
                else
                {
                    // An unknown report name clears procName and returns early, without any
                    // database call.
                    ObjReportFilters.procName = string.Empty;
                    return ObjResponse;
                }

                // Only the exact value "exe" takes this path. Any other value, including null,
                // runs the procedure directly.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The whole filter object is serialised into its own ReportFilters property.
                    // The old ReportFilters value is part of what gets serialised, because it is
                    // still set when SerializeObject runs.
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // The report key passed on is always "TRAINERLIST", even when procName points
                    // to the comparative report; the actual procedure only travels inside the
                    // serialised filters.
                    ObjResponse = await SendReportRequest(UserCode, "TRAINERLIST", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    DBParameter paramToAdd = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(paramToAdd);

                    paramToAdd = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(paramToAdd);

                    paramToAdd = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(paramToAdd);

                    paramToAdd = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(paramToAdd);

                    paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(paramToAdd);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // procName comes from the two fixed names set above, because the unknown-name
                    // case has already returned.
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // A null DataSet leaves the response as an empty string; otherwise the whole
                    // DataSet and the key column Ref_User_ID are passed to AllReport, which
                    // produces the string result.
                    if (Result != null)
                    {
                        ObjResponse = await AllReport(Result, "Ref_User_ID");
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
        /// Lists the reports available for a module and report type, together with the display
        /// settings for each.
        /// </summary>
        public async Task<List<ClsReportList>> GetReportList(string UserCode, Int64 DomainID, string ModuleCode, string ReportType)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter paramToAdd = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ModuleCode", ModuleCode, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@ReportType", ReportType, DbType.String);
                paramCol.Add(paramToAdd);

                paramToAdd = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramToAdd);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                List<ClsReportList> ObjResponse = new List<ClsReportList>();
                // The helper is created before the result list, but nothing is sent until
                // ExecuteDataTable runs inside the task.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetReportList]", paramCol, CommandType.StoredProcedure));
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsReportList> res =
                        (
                            from row in Result.AsEnumerable()
                            select new ClsReportList
                            {
                                // All eight columns are read as strings, so any of them can be
                                // null without an error, and the caller must handle nulls in the
                                // view settings.
                                ModuleCode = row.Field<string>("ModuleCode"),
                                ReportName = row.Field<string>("ReportName"),
                                ReportType = row.Field<string>("ReportType"),
                                ReportView = row.Field<string>("ReportView"),
                                GraphBasedOn = row.Field<string>("GraphBasedOn"),
                                GroupingBasedOn = row.Field<string>("GroupingBasedOn"),
                                AggregateColumns = row.Field<string>("AggregateColumns"),
                                HideColumns = row.Field<string>("HideColumns")
                            }).ToList();
                    ObjResponse.AddRange(res);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nothing is released here: each method creates and drops its own MSSqlDBHelper, and the
        /// only field holds the injected configuration.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
