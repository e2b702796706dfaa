/*
 * Builds four admin reports (user audit log, training request and name, inquiry detail, and
 * classroom training) from a user code and a filter object, returning the result as a string. Each
 * method first chooses between two paths. When executeProcess is "exe", it stores a JSON copy of
 * the filters in ReportFilters and passes them to SendReportRequest under a report category.
 * Otherwise it runs a stored procedure itself and serializes the returned rows to JSON. Row limits
 * set per domain decide whether the rows are returned, swapped for "EXCEEDED", or sent on through
 * SendReportRequest.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Training;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Runs the procedure named by the caller in procName, which is never set here. The result
        /// is a JSON array of rows, the SendReportRequest result, or an empty string when the query
        /// finds no rows and stays within the limit.
        /// </summary>
        public async Task<string> GetUserAuditLogReport(string UserCode, ClsAuditLogReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // The comparison is exact and case-sensitive, so only lowercase "exe" takes the
                // request path. Any other value, including null, runs the query directly.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The JSON snapshot is written onto the same object before the call, so
                    // SendReportRequest receives the filters both as fields and as one serialized
                    // string.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "SYSTEMLOG", ObjReportFilters);
                }
                else
                {
                    // Every filter except the domain id is passed as a string, so list and range
                    // fields must already be in the text form the procedure expects.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String));
                    paramCol.Add(new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String));
                    paramCol.Add(new DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String));
                    paramCol.Add(new DBParameter("@ObjectIDs", ObjReportFilters.ObjectIDs, DbType.String));
                    paramCol.Add(new DBParameter("@Action", ObjReportFilters.Action, DbType.String));
                    paramCol.Add(new DBParameter("@ActionType", ObjReportFilters.ActionType, DbType.String));
                    paramCol.Add(new DBParameter("@LogType", ObjReportFilters.LogType, DbType.String));
                    paramCol.Add(new DBParameter("@LogDateRange", ObjReportFilters.LogDateRange, DbType.String));
                    paramCol.Add(new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                    // Reads go to the "replication" connection unless ServerName is "V9_LIVE_PROD"
                    // in any letter case, which switches to the default connection. ServerName
                    // must be non-null, because ToUpper on null throws and the catch block
                    // rethrows.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    if (ObjReportFilters.ServerName.ToUpper() == "V9_LIVE_PROD")
                    {
                        objDBHelper = new MSSqlDBHelper(_configuration);
                    }
                    // Task.Run moves the synchronous ExecuteDataTable call onto the thread pool,
                    // so the awaiting caller is not blocked while the procedure runs.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    long _rowCount = Result.Rows.Count;
                    // GetReportRowCount supplies the domain's row limit. The query has already run
                    // in full by this point, so the limit is applied to rows that were actually
                    // fetched.
                    long _Count = await GetReportRowCount(ObjReportFilters.DomainID);
            
                    // The comparison is strictly greater than. With a limit of 5000, a result of
                    // exactly 5000 rows is returned inline, while 5001 rows are discarded and the
                    // same filters are sent to SendReportRequest under "SystemLogReport", a
                    // different category from the "SYSTEMLOG" used on the "exe" path.
                    if (_rowCount > _Count)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "SystemLogReport", ObjReportFilters);
                    }
                    else if (Result.Rows.Count > 0)
                    {
                        // Newtonsoft writes a DataTable as an array of objects keyed by column
                        // name, so the procedure's column names become the JSON property names.
                        ObjResponse = JsonConvert.SerializeObject(Result);
                    }
                }
                return ObjResponse;
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
        }

        /// <summary>
        /// Handles two report names only. The name decides which stored procedure runs, and a
        /// procName sent by the caller is overwritten.
        /// </summary>
        public async Task<string> GetTrainingNameReport(string UserCode, ClsTrainingRequestFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // ReportName is upper-cased before each comparison, so the match ignores case. A
                // null ReportName throws here.
                if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGNEWREQUESTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetAdvanceTrainingRequestReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERTRAININGNAMEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserTrainingNameReport]";
                }
                else
                {
                    // Any other report name returns an empty string before any request is sent or
                    // any query runs.
                    return ObjResponse;
                }

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Requests on the "exe" path for both report names share the "TRAININGREQUEST"
                    // category; the chosen procName travels inside the serialized filters.
                    ObjResponse = await SendReportRequest(UserCode, "TRAININGREQUEST", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String));
                    paramCol.Add(new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                    // Only the classroom new-request procedure receives @CreatedFrom, taken from
                    // TrainingRequestedDateRange. The user training name procedure is called
                    // without it.
                    if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGNEWREQUESTREPORT")
                    {
                        paramCol.Add(new DBParameter("@CreatedFrom", ObjReportFilters.TrainingRequestedDateRange, DbType.String));
                      
                    }
                    // This report always reads from the replication connection and has no
                    // ServerName switch. Unlike the audit log, it applies no row limit.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // When the procedure returns more than one table, JoinReportDataTable merges
                    // the set into one response. A single table is serialized only if it has rows,
                    // so a single empty table yields an empty string.
                    if (Result.Tables.Count > 1)
                    {
                        if (Result != null)
                        {
                          ObjResponse =  JoinReportDataTable(Result);
                            
                        }

                    }
                    else if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                    }

                }
                return ObjResponse;
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
        }

        /// <summary>
        /// Always uses the inquiry detail procedure. On the direct path it calls a count procedure
        /// first, then runs the full procedure only if the row limit still holds.
        /// </summary>
        public async Task<string> GetInquiryDetailedReport(string UserCode, InquiryDetailedReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                #region Inquiry Detailed Report
                
                // procName is fixed here, so the filters sent on the "exe" path always name this
                // procedure, whatever the caller supplied.
                ObjReportFilters.procName = "[API].[InquiryDetailedReport]";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "INQUIRYDETAILED", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String));
                    paramCol.Add(new DBParameter("@LanguageCode", ObjReportFilters.LanguageCode, DbType.String));
                    paramCol.Add(new DBParameter("@FormName", ObjReportFilters.FormName, DbType.String));
                    paramCol.Add(new DBParameter("@InquiryStatus", ObjReportFilters.InquiryStatus, DbType.String));
                    paramCol.Add(new DBParameter("@RequestedDateRange", ObjReportFilters.RequestedDateRange, DbType.String));
                    paramCol.Add(new DBParameter("@InquiryNumber", ObjReportFilters.InquiryNumber, DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String));
                    paramCol.Add(new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String));
                   
                    // Both procedure calls in this method use the default connection, not the
                    // replication connection.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                    DataSet _ObjTables = new DataSet();
                    // The count procedure and the detail procedure at the later call receive the
                    // same parameter collection, so both see identical filters.
                    _ObjTables = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[InquiryDetailedReportCount]", paramCol, CommandType.StoredProcedure));
                    DomainSettingDataAccessLayer _obj = new DomainSettingDataAccessLayer(_configuration);
                    DataTable _ObjInqReportData = new DataTable();
                    // The limit defaults to 5000 rows when the domain has no "txtReportRowCount"
                    // setting. Otherwise the first setting's SwitchOptions is used, and
                    // Convert.ToInt64 throws if that text is not a whole number.
                    long _rowCount = 5000;
                    if (_obj.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                        _rowCount = Convert.ToInt64(_obj.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    if (_ObjTables.Tables[0] != null)
                    {
                        // AllInqReportData processes the count procedure's first table, and its
                        // row count is checked against the limit. With a limit of 5000 and 6000
                        // rows, the method returns "EXCEEDED" without running the detail procedure
                        // and without sending a request.
                        _ObjInqReportData = AllInqReportData(_ObjTables.Tables[0]);
                        if (_ObjInqReportData.Rows.Count > _rowCount)
                        {
                            ObjResponse = "EXCEEDED";
                        }
                       
                        if (ObjResponse != "EXCEEDED")
                        {
                        _ObjTables = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[InquiryDetailedReport]", paramCol, CommandType.StoredProcedure));
                        // The detail procedure must return at least three tables; the third holds
                        // the per-row data that is checked and reported.
                        if (_ObjTables.Tables[2] != null)
                        {
                            _ObjInqReportData = AllInqReportData(_ObjTables.Tables[2]);
                            if (_ObjInqReportData != null)
                            {
                                // Later lines read index 2 as the processed table. That holds when
                                // the set has exactly three tables, because Remove shifts any
                                // later tables down and Add appends at the end.
                                _ObjTables.Tables.Remove(_ObjTables.Tables[2]);
                                _ObjTables.Tables.Add(_ObjInqReportData);
                            }
                            // The limit is checked again on the processed detail rows, since the
                            // count table and the detail table can differ in size.
                            if (_ObjTables.Tables[2].Rows.Count > _rowCount)
                            {
                                ObjResponse = "EXCEEDED";
                            }
                            else if (_ObjTables.Tables[2].Rows.Count == 0)
                            {
                                ObjResponse = "NORECORDSFOUND";
                            }
                            else
                            {
                                // Within the limit and with at least one row, AllLIReport builds
                                // the final string from the whole table set, keyed on the
                                // "Ref_User_ID" column.
                                ObjResponse = await AllLIReport(_ObjTables, "Ref_User_ID");
                            }
                        }
                        else
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        }
                    }
                    else
                    {
                            ObjResponse = "NORECORDSFOUND";
                        }
                    
                }
                return ObjResponse;
                #endregion
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
        }

        /// <summary>
        /// Maps six report names to stored procedures and queues or runs them like the training
        /// name report. The accepted filter fields are much broader here.
        /// </summary>
        public async Task<string> GetClassroomTrainingReport(string UserCode, ClassroomTrainingBO ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // The manager individual report is renamed to the classroom individual report, so
                // it uses the same procedure. The rewritten name is also what the @ReportName
                // parameter and the serialized filters carry.
                if (ObjReportFilters.ReportName.ToUpper() == "MANAGERTRAININGINDIVIDUALREPORT")
                {
                    ObjReportFilters.ReportName = "CLASSROOMTRAININGINDIVIDUALREPORT";
                }
                if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[API].[ClassRoomTrainingIndividualReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGACCEPTANCEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserTrainingAcceptanceReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAININGHEALTHCHECKREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainingHealthCheckReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGQRCODEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserTrainingQRCodeReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERSESSIONWISEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerSessionWiseReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "CLASSROOMTRAININGFEEDBACKREPORT")
                {
                    ObjReportFilters.procName = "[API].[ClassRoomTrainingListForDownloadFeedbackReport]";
                }
                else
                {
                    // Report names outside the six listed here return an empty string without any
                    // further action.
                    return ObjResponse;
                }

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Every report name handled here goes out under the single "TRAINING"
                    // category; procName inside the filters tells them apart.
                    ObjResponse = await SendReportRequest(UserCode, "TRAINING", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String));
                    paramCol.Add(new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String));
                    paramCol.Add(new DBParameter("@BatchIDs", ObjReportFilters.BatchIds, DbType.String));
                    paramCol.Add(new DBParameter("@BatchName", ObjReportFilters.BatchName, DbType.String));
                    paramCol.Add(new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String));
                    paramCol.Add(new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String));
                    paramCol.Add(new DBParameter("@Level", ObjReportFilters.Level, DbType.String));
                    paramCol.Add(new DBParameter("@TrainerName", ObjReportFilters.TrainerName, DbType.String));
                    paramCol.Add(new DBParameter("@TrainerCode", ObjReportFilters.TrainerCode, DbType.String));
                    paramCol.Add(new DBParameter("@VenueIDs", ObjReportFilters.VenueIDs, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingStatus", ObjReportFilters.TrainingStatus, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingType", ObjReportFilters.TrainingType, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingStartDate", ObjReportFilters.TrainingStartDate, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingEndDate", ObjReportFilters.TrainingEndDate, DbType.String));
                    paramCol.Add(new DBParameter("@UserAcceptanceRange", ObjReportFilters.UserAcceptanceRange, DbType.String));
                    paramCol.Add(new DBParameter("@EnrolRange", ObjReportFilters.EnrolRange, DbType.String));
                    paramCol.Add(new DBParameter("@NominationRange", ObjReportFilters.NominationRange, DbType.String));
                    paramCol.Add(new DBParameter("@IsMandetory", ObjReportFilters.IsMandetory, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingBatchType", ObjReportFilters.TrainingBatchType, DbType.String));
                    paramCol.Add(new DBParameter("@TrainingAcceptanceStatus", ObjReportFilters.TrainingAcceptanceStatus, DbType.String));
                    paramCol.Add(new DBParameter("@ModeOfAttendance", ObjReportFilters.ModeOfAttendance, DbType.String));
                    paramCol.Add(new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String));
                    paramCol.Add(new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String));
                    // The executeProcess value is passed to the procedure too. On this path it is
                    // never exactly "exe".
                    paramCol.Add(new DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String));
                    paramCol.Add(new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String));
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // Several tables are merged by JoinReportDataTable as in the training name
                    // report. A single table is serialized even when empty, which gives the JSON
                    // text "[]" rather than an empty string.
                    if (Result.Tables.Count > 1)
                    {
                        if (Result != null)
                        {
                            ObjResponse = JoinReportDataTable(Result);
                        }
                    }
                    else if (Result.Tables.Count > 0 && Result != null)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                    }

                }
                return ObjResponse;
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
        }

    }
}
