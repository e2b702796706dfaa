/*
 * Builds admin reports on device logins, learning-intervention sales, training requests, training
 * role mapping, compliance counts and event trigger history by calling SQL Server stored
 * procedures through MSSqlDBHelper, using the "replication" configuration entry. The device and
 * sales methods can queue work instead of running it. When the filters' executeProcess is "exe",
 * or when the device row count exceeds the domain limit from GetReportRowCount, they write the
 * procedure name into the filters, serialize the filters into ReportFilters and pass them to
 * SendReportRequest. Otherwise each method runs its procedure on a thread-pool task, then returns
 * JSON, text formatted by AllLIReport, or a list of entities mapped from the rows. The
 * list-returning methods give an empty list rather than null when no rows come back, and every
 * method rethrows any exception to its caller.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Gets The Device information.
        /// </summary>
        /// <param name="UserCode">The user code.</param>
        /// <param name="ObjReportFilters">The filters.</param>
        /// <returns></returns>
        public async Task<string> GetDeviceInfo(string UserCode, ClsElearnFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // Only the literal "exe" selects the queued path, and that path runs no database
                // query here. Any other value, including null, falls through to the direct path
                // below.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The procedure name is set before serialization, so the JSON stored in
                    // ReportFilters includes it along with the other filter values.
                    ObjReportFilters.procName = "[API].[OS_REPORT]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // SendReportRequest receives the report type "DeviceInfo" and the filter
                    // object, and its string result is returned unchanged.
                    ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                }
                else
                {
                    // The same parameter collection goes to both the count procedure and OS_REPORT
                    // below, so both see the same domain, user, search, master data and audience
                    // values.
                    DBParameterCollection paramCol = new();
                    DBParameter param;

                    param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                    param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String); paramCol.Add(param);

                    // One helper, built from _configuration with the "replication" key, serves
                    // both database calls in this branch.
                    MSSqlDBHelper objDBHelper = new(_configuration, "replication");
                    // Only the number of rows in this table is used; the cell values are never
                    // read.
                    var DeviceInfoCount = objDBHelper.ExecuteDataTable("[API].[GetUserLoginDeviceReportCounts]", paramCol, CommandType.StoredProcedure);
                    long ReportCount = DeviceInfoCount.Rows.Count;
                    long reportrow = await GetReportRowCount(ObjReportFilters.DomainID);
                    // GetReportRowCount supplies the per-domain limit, and the test is strictly
                    // greater than. For example, with a limit of 5000, a count result of 5001 rows
                    // queues the report, while exactly 5000 rows still runs it inline.
                    if (ReportCount > reportrow)
                    {
                        ObjResponse = "EXCEEDED";
                        // As in the "exe" branch, the procedure name is written and the filters
                        // are serialized before the request is sent, and the result of
                        // SendReportRequest is what the method returns.
                        ObjReportFilters.procName = "[API].[OS_REPORT]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                    }
                    else
                    {
                        // ExecuteDataSet is a synchronous call, so it runs inside Task.Run and the
                        // method awaits it.
                        var Result = await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteDataSet("[API].[OS_REPORT]", paramCol, CommandType.StoredProcedure);
                        });
                        // If the procedure returns no result sets, ObjResponse stays the empty
                        // string. Only the first table is serialized; any later tables are
                        // dropped.
                        if (Result.Tables.Count > 0)
                        {
                            // Newtonsoft.Json writes a DataTable as a JSON array with one object
                            // per row, keyed by column name.
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                        }
                    }
                }
                return ObjResponse;

            }
            catch (Exception ex)
            {
                // Errors from the queuing, count or report calls reach the caller; no fallback
                // value is returned.
                throw ex;
            }

        }
        /// <summary>
        /// Gets the learning intervention sales reports.
        /// </summary>
        /// <param name="UserCode">The user code.</param>
        /// <param name="ObjReportFilters">The filters.</param>
        /// <returns></returns>
        public async Task<string> GetLearningInterventionSalesReports(string UserCode, ClsLISalesReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // This is the same switch as in the device report: "exe" queues the request under
                // the report type "SALES", with this procedure's name in the serialized filters.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetLearningInterventionSalesReports]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "SALES", ObjReportFilters);
                }
                else
                {
                    // Every filter except the domain ID is sent as a string, including OrderDate
                    // and PriceRange. These values reach the procedure in whatever text form the
                    // filter object holds them.
                    DBParameterCollection paramCol = new();
                    DBParameter param = new("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TrainingBatchIDs", ObjReportFilters.TrainingBatchIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@PackageIDs", ObjReportFilters.PackageIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@LIGroupIDs", ObjReportFilters.LIGroupIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@OrderNumber", ObjReportFilters.OrderNumber, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@OrderDate", ObjReportFilters.OrderDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@OrderStatus", ObjReportFilters.OrderStatus, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@PriceRange", ObjReportFilters.PriceRange, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CouponCode", ObjReportFilters.CouponCode, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String); paramCol.Add(param);



                    MSSqlDBHelper objDBHelper = new(_configuration, "replication");

                    // Unlike the device report, this method always runs the full report first and
                    // checks its size afterwards.
                    var Result = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataSet("[API].[GetLearningInterventionSalesReports]", paramCol, CommandType.StoredProcedure);
                    });
                    // The third result set is the one compared against the domain limit. When that
                    // table is null, the size check is skipped and the whole data set is formatted
                    // as it is.
                    if (Result.Tables[2] != null)
                    {
                        long SalesReportRowCount = Result.Tables[2].Rows.Count;
                        long reportrow = await GetReportRowCount(ObjReportFilters.DomainID);
                        // Over the limit, the method returns the literal "EXCEEDED" and queues
                        // nothing, so the caller must recognize that marker. For example, 1200
                        // rows against a limit of 1000 gives "EXCEEDED", while 1000 rows is
                        // formatted normally.
                        if (SalesReportRowCount > reportrow)
                        {
                            ObjResponse = "EXCEEDED";
                        }
                        else
                        {
                            // AllLIReport receives the entire data set, not just the measured
                            // table, with an empty string as its second argument, and its text
                            // becomes the response.
                            ObjResponse = await AllLIReport(Result, "");
                        }
                    }
                    else
                    {
                        ObjResponse = await AllLIReport(Result, "");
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
        /// Gets the training request report.
        /// </summary>
        /// <param name="UserCode">The user code.</param>
        /// <param name="DomainID">The domain ID.</param>
        /// <returns></returns>
        public async Task<List<ClsRequests>> GetTrainingRequestReport(string UserCode, long DomainID)
        {
            try
            {
                // This procedure takes its domain as @DomainID, whereas the device and sales
                // procedures take @Ref_Domain_ID.
                DBParameterCollection paramCol = new();
                DBParameter param;

                param = new DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new(_configuration, "replication");
                // Task.Run moves the synchronous ExecuteDataTable call onto the thread pool so the
                // method can await it.
                var ReportList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetTrainingRequestReport]", paramCol, CommandType.StoredProcedure);
                });
                List<ClsRequests> trainingRequests = new();
                // A null table, or a table with no rows, leaves the list empty, so callers receive
                // an empty list and never null.
                if (ReportList != null && ReportList.Rows.Count > 0)
                {
                    IList<ClsRequests> trainingRequestList = (from row in ReportList.AsEnumerable()
                                                              select new ClsRequests
                                                              {
                                                                  // Field<string> maps a DBNull cell to null, but it
                                                                  // throws if a column is missing or holds a
                                                                  // non-string type. DateTime must therefore come back
                                                                  // as text, not as a SQL datetime value.
                                                                  TrainingName = row.Field<string>("TrainingName"),
                                                                  FinancialYear = row.Field<string>("FinancialYear"),
                                                                  Role = row.Field<string>("Role"),
                                                                  User_Code = row.Field<string>("User_Code"),
                                                                  UserName = row.Field<string>("UserName"),
                                                                  Reason = row.Field<string>("Reason"),
                                                                  DateTime = row.Field<string>("DateTime")
                                                              }).ToList();
                    // The query is materialized with ToList and then copied into the list that is
                    // returned.
                    trainingRequests.AddRange(trainingRequestList);
                }
                return trainingRequests;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gets the training role mapping report.
        /// </summary>
        /// <param name="UserCode">The user code.</param>
        /// <param name="DomainID">The domain ID.</param>
        /// <returns></returns>
        public async Task<List<ClsTrainingRoleMapping>> GetTrainingRoleMappingReport(string UserCode, long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new();
                DBParameter param;

                // The parameters match those of the training request report: the domain as Int64
                // and the user code as a string.
                param = new DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new(_configuration, "replication");
                var ReportList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetTrainingRoleMappingReport]", paramCol, CommandType.StoredProcedure);
                });
                List<ClsTrainingRoleMapping> trainingRequests = new();
                // As with training requests, no rows or a null table produce an empty list rather
                // than null.
                if (ReportList != null && ReportList.Rows.Count > 0)
                {
                    IList<ClsTrainingRoleMapping> trainingRequestList = (from row in ReportList.AsEnumerable()
                                                                         select new ClsTrainingRoleMapping
                                                                         {
                                                                             // Each property reads a column of the same name,
                                                                             // except CompetencyType, which reads
                                                                             // Competency_Type. All columns must be strings or
                                                                             // null, or the cast throws.
                                                                             FinancialYear = row.Field<string>("FinancialYear"),
                                                                             CompetencyType = row.Field<string>("Competency_Type"),
                                                                             TrainingName = row.Field<string>("TrainingName"),
                                                                             Role = row.Field<string>("Role"),
                                                                             User_Code = row.Field<string>("User_Code"),
                                                                             UserName = row.Field<string>("UserName"),
                                                                             ZonalHead = row.Field<string>("ZonalHead"),
                                                                             ReportType = row.Field<string>("ReportType"),
                                                                             RequestStatus = row.Field<string>("RequestStatus"),
                                                                             RequestRemark = row.Field<string>("RequestRemark"),
                                                                             Reason = row.Field<string>("Reason"),
                                                                             DateTime = row.Field<string>("DateTime"),
                                                                             ZonalHeadName = row.Field<string>("ZonalHeadName"),
                                                                         }).ToList();


                    // The mapped rows are appended to a fresh list, so the returned list holds
                    // only this call's rows.
                    trainingRequests.AddRange(trainingRequestList);
                }
                return trainingRequests;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gets the non compliance object count.
        /// </summary>
        /// <param name="UserCode">The user code.</param>
        /// <param name="DomainID">The domain ID.</param>
        /// <param name="ModuleCode">The module code.</param>
        /// <param name="OnlyMandatory">The only mandatory.</param>
        /// <param name="SearchBy">The search by.</param>
        /// <param name="SearchParam">The search parameter.</param>
        /// <returns></returns>
        public async Task<List<ClsNonComplianceObject>> GetNonComplianceObjectCount(string UserCode, long DomainID, string ModuleCode, string OnlyMandatory, string? SearchBy = null, string? SearchParam = null)
        {
            try
            {
                DBParameterCollection paramCol = new();
                DBParameter param;

                // SearchBy and SearchParam default to null and are passed through unchanged when
                // the caller omits them. OnlyMandatory is sent as the caller's string with no
                // checking here.
                param = new DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@ModuleCode", ModuleCode, DbType.String); paramCol.Add(param);
                param = new DBParameter("@OnlyMandatory", OnlyMandatory, DbType.String); paramCol.Add(param);
                param = new DBParameter("@SearchBy", SearchBy, DbType.String); paramCol.Add(param);
                param = new DBParameter("@SearchParam", SearchParam, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new(_configuration, "replication");
                // As elsewhere, the synchronous helper call runs on a thread-pool task.
                var ReportList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetNonComplianceObjectCount]", paramCol, CommandType.StoredProcedure);
                });
                List<ClsNonComplianceObject> ncList = new();
                if (ReportList != null && ReportList.Rows.Count > 0)
                {
                    IList<ClsNonComplianceObject> nonCompliances = (from row in ReportList.AsEnumerable()
                                                                    select new ClsNonComplianceObject
                                                                    {
                                                                        // Compliance and NonCompliance are read as
                                                                        // non-nullable int. A NULL or bigint value in either
                                                                        // column throws InvalidCastException instead of
                                                                        // becoming zero.
                                                                        UserCode = row.Field<string>("UserCode"),
                                                                        UserName = row.Field<string>("UserName"),
                                                                        Compliance = row.Field<int>("Compliance"),
                                                                        NonCompliance = row.Field<int>("NonCompliance"),

                                                                    }).ToList();
                    // When the procedure returns no rows, ncList stays empty and is still
                    // returned.
                    ncList.AddRange(nonCompliances);
                }
                return ncList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Gets the event triggers history report.
        /// </summary>
        /// <param name="objModel">The object model.</param>
        /// <param name="userCode">The user code.</param>
        /// <returns></returns>
        public async Task<List<EventTriggersReportData>> EventTriggersHistoryReport(EventTriggerReportParams objModel, string userCode)
        {
            try
            {
                // All parameters are marked input-only. Priority, StartIndex and Count are sent as
                // Int64, and every other value except the domain ID is sent as a string, including
                // ProcessedOn.
                var paramCol = new DBParameterCollection
                {
                    new DBParameter("@Ref_Domain_ID", objModel.ref_Domain_ID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Audience_IDs", objModel.audienceIDs, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Master_Data_IDs", objModel.masterDataIDs, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Search_By", objModel.searchBy, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Search_Value", objModel.searchValue, DbType.String, ParameterDirection.Input),
                    new DBParameter("@User_Field_Code", objModel.userFieldCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@User_Field_Value", objModel.userFieldValue, DbType.String, ParameterDirection.Input),
                    new DBParameter("@EventTrigger_On_Object", objModel.eventTrigger_On_Object, DbType.String, ParameterDirection.Input),
                    new DBParameter("@EventTrigger_For_User", objModel.eventTrigger_For_User, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Event_Status", objModel.event_Status , DbType.String, ParameterDirection.Input),
                    new DBParameter("@Priority", objModel.priority, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@ProcessedOn", objModel.processedOn, DbType.String, ParameterDirection.Input),
                    new DBParameter("@StartIndex", objModel.startIndex, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Count", objModel.count, DbType.Int64, ParameterDirection.Input),
                };

                MSSqlDBHelper objDBHelper = new(_configuration, "replication");
                // The procedure returns several result sets, and only the third is mapped below;
                // the first two are not read here.
                var ResData = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[Communication].[EventTriggersHistoryReport]", paramCol, CommandType.StoredProcedure); });

                List<EventTriggersReportData> evttriggerList = new();
                // A null third table and an empty third table both produce an empty list.
                if (ResData.Tables[2] != null && ResData.Tables[2].Rows.Count > 0)
                {
                    IList<EventTriggersReportData> evnt = (from row in ResData.Tables[2].AsEnumerable()
                                                           select new EventTriggersReportData
                                                           {
                                                               // Batch_Code and Group_Code are read as Guid?, so
                                                               // NULL cells become null. Priority is read as
                                                               // non-nullable int, so a NULL there throws. Both
                                                               // date fields are read as strings.
                                                               event_Identifier = row.Field<string>("Event_Identifier"),
                                                               batch_Code = row.Field<Guid?>("Batch_Code"),
                                                               template_Identifier = row.Field<string>("Template_Identifier"),
                                                               eventTrigger_On_Object = row.Field<string>("EventTrigger_On_Object"),
                                                               eventTrigger_For_User = row.Field<string>("EventTrigger_For_User"),
                                                               event_Status = row.Field<string>("Event_Status"),
                                                               priority = row.Field<int>("Priority"),
                                                               group_Code = row.Field<Guid?>("Group_Code"),
                                                               event_Trigger_Date_Time = row.Field<string>("Event_Trigger_Date_Time"),
                                                               event_Trigger_Processed_On = row.Field<string>("Event_Trigger_Processed_On"),

                                                           }).ToList();
                    // The returned list contains only rows from the third result set, in the order
                    // the procedure returned them.
                    evttriggerList.AddRange(evnt);
                }
                return evttriggerList;
            }
            catch (Exception ex)
            {
                // The exception is passed on to the caller; no partial list is returned.
                throw ex;
            }
        }
    }
}
