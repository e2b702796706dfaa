/*
 * Builds admin reports on learning simulations, training availability and assignment, game key
 * values, badges, stage statistics, compliance and audit, and learning-object counts, each through
 * one async method that returns a string. Each method has two paths. When the filter's
 * executeProcess is "exe", it records the stored procedure name in procName, serializes the whole
 * filter object into ReportFilters and hands it to SendReportRequest with a category tag.
 * Otherwise it binds filter fields as stored-procedure parameters, runs the procedure through
 * MSSqlDBHelper on a thread-pool thread and turns the rows into JSON. Some methods compare the row
 * count against a per-domain ceiling and then either pass the request to SendReportRequest or
 * return "EXCEEDED".
 */
using System;
using Galravia.API.Entity;
using Galravia.API.DataHelper;
using Newtonsoft.Json;
using System.Data;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;
using System.Net.Http;
using Galravia.API.Security;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Serves four report kinds chosen by ReportName. All four share a common parameter set
        /// (domain, search, master data, report type, user code) plus a set of ID and date filters
        /// for each kind. The parameters and procName are fixed before the exe check, so on the exe
        /// path the serialized ReportFilters already carries the chosen procedure name.
        /// </summary>
        public async Task<String> GetUserLearningSimulationReport(string UserCode, ClsLearningSimulationReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // DomainID is bound as Int64 and every other filter here as a string, so each ID
                // list and date reaches the procedure as a single string value.
                DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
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
                // ReportName must not be null, or ToUpper throws. An unrecognised name is
                // rejected with an ArgumentException.
                if (ObjReportFilters.ReportName.ToUpper() == "USERLEARNINGSIMULATIONREPORT")
                {
                    // Each branch adds only the filters its own procedure takes, because all of
                    // them share one collection; SQL Server rejects a stored-procedure call that
                    // passes a parameter the procedure does not declare.
                    param = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(param);
                    ObjReportFilters.procName = "[API].[UserLearningSimulationReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "FUTUREDATEDAVAILABLETRAINING")
                {
                    // The future-dated available training and training batch configuration reports
                    // bind the same four ID filters (topic, category, training, venue) and differ
                    // only in the procedure they name.
                    param = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@VenueIDs", ObjReportFilters.VenueIDs, DbType.String);
                    paramCol.Add(param);
                    ObjReportFilters.procName = "[API].[FutureDatedAvailableTrainingReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAININGBATCHCONFIGURATIONREPORT")
                {
                    param = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@VenueIDs", ObjReportFilters.VenueIDs, DbType.String);
                    paramCol.Add(param);
                    ObjReportFilters.procName = "[API].[GetTrainingBatchConfigurationReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERASSIGNEDTRAININGREPORT")
                {
                    // The assigned-training report takes venue, training and category IDs plus the
                    // assigned date, but no topic IDs.
                    param = new DataHelper.DataHelper.DBParameter("@VenueIDs", ObjReportFilters.VenueIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(param);
                    ObjReportFilters.procName = "[API].[UserAssignedTrainingReport]";
                }
                else
                {
                    // Raised inside the try, so it passes through the catch and still reaches the
                    // caller as an ArgumentException.
                    throw new ArgumentException("Unknown report name.");
                }
                // Only the exact, case-sensitive value "exe" selects the request path; any other
                // value, including null, runs the procedure inline.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName was set in the branch above, so the serialized filters include the
                    // procedure name; the parameter collection built earlier is not used on this
                    // path.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // All four report kinds of this method go out under the same "LearningPath"
                    // category tag.
                    ObjResponse = await SendReportRequest(UserCode, "LearningPath", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataSet returns its DataSet directly, so Task.Run moves the call onto
                    // a thread-pool thread and the await leaves the calling thread free meanwhile.
                    DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // More than one result set goes through the row-ceiling check and AllReport;
                    // otherwise only the first table is serialized.
                    if (Result.Tables.Count > 1)
                    {
                        // The count checked against the ceiling is the row count of the third
                        // result set (index 2).
                        long rowCount = Result.Tables[2].Rows.Count;
                        // The value from GetReportRowCount is the ceiling, and the comparison is
                        // strict. With a ceiling of 5000, a result of 5001 rows is passed to
                        // SendReportRequest, while exactly 5000 rows are built inline by
                        // AllReport.
                        long reportCount = await GetReportRowCount(ObjReportFilters.DomainID);
                        if (rowCount > reportCount)
                        {
                            ObjResponse = "EXCEEDED";
                            // Oversized results are not returned inline. The filters, procName
                            // included, are serialized and handed to SendReportRequest just as on
                            // the exe path, and its response is what the caller receives.
                            ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                            ObjResponse = await SendReportRequest(UserCode, "LearningPath", ObjReportFilters);
                        }
                        else if (Result != null)
                        {
                            // Within the ceiling, the full DataSet and the column name
                            // "Ref_User_ID" go to AllReport, and its string becomes the response.
                            ObjResponse = await AllReport(Result, "Ref_User_ID");
                        }
                    }
                    else
                    {
                        // If there are no tables or the first table is empty, the response stays
                        // an empty string.
                        if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                        {
                           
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

        /// <summary>
        /// Game key values come from one fixed procedure. Unlike the learning-simulation report,
        /// parameters are built only on the inline path, and nothing sets procName beforehand, so
        /// it is assigned separately in both places that call SendReportRequest.
        /// </summary>
        public async Task<String> GetUserGameKeyValuesReport(string UserCode, ClsGameKeyValuesReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserGameKeyValuesReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // This report is sent under the "GAMEKEYVALUES" category tag.
                    ObjResponse = await SendReportRequest(UserCode, "GAMEKEYVALUES", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    // The procedure's @CourseIDs parameter is filled from RefCourseIDs.
                    param = new DataHelper.DataHelper.DBParameter("@CourseIDs", ObjReportFilters.RefCourseIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // The procedure name is written out here rather than read from procName, which
                    // has no value on this path until the over-ceiling branch assigns it.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserGameKeyValuesReport]", paramCol, CommandType.StoredProcedure));
                    long rowCount = Result.Rows.Count;
                    long reportCount = await GetReportRowCount(ObjReportFilters.DomainID);
                    // The comparison is strict: with a ceiling of 5000, 5001 rows are passed to
                    // SendReportRequest and 5000 rows are serialized inline.
                    if (rowCount > reportCount)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName must be set before serializing, or the request payload would
                        // not name the procedure.
                        ObjReportFilters.procName = "[API].[GetUserGameKeyValuesReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "GAMEKEYVALUES", ObjReportFilters);
                    }
                    else if (Result.Rows.Count > 0)
                    {
                        // If no rows come back, the response stays an empty string.
                        ObjResponse = JsonConvert.SerializeObject(Result);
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
        /// The badge report has the widest filter set, including numeric badge bounds. On its
        /// inline path the row ceiling comes from the domain setting "txtReportRowCount", with a
        /// default of 5000. Results are reported through the marker strings "EXCEEDED",
        /// "NORECORDSFOUND" and "SOMETHINGWENTWRONG" instead of being passed to SendReportRequest.
        /// </summary>
        public async Task<String> GetUserBadgeReport(string UserCode, ClsUserBadgeReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserBadgeReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // This report is sent under the "USERBADGE" category tag.
                    ObjResponse = await SendReportRequest(UserCode, "USERBADGE", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@BadgeIDs", ObjReportFilters.BadgeIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@BadgeTypeIDs", ObjReportFilters.BadgeTypeIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ObjectIDs", ObjReportFilters.ObjectIDs, DbType.String);
                    paramCol.Add(param);
                    // BadgeFrom and BadgeTo are the only Int32 parameters in this file; apart from
                    // the Int64 domain ID, every other filter is bound as a string.
                    param = new DataHelper.DataHelper.DBParameter("@BadgeFrom", ObjReportFilters.BadgeFrom, DbType.Int32);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@BadgeTo", ObjReportFilters.BadgeTo, DbType.Int32);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@BadgeDateRange", ObjReportFilters.BadgeDateRange, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);


                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserBadgeReport]", paramCol, CommandType.StoredProcedure));
                    // The settings layer is built with the same configuration and reads the
                    // domain's row ceiling.
                    DataAccessLayer.Admin.Domain_Setting.DomainSettingDataAccessLayer settingsDA = new Domain_Setting.DomainSettingDataAccessLayer(_configuration);
                    // This default ceiling applies when the domain has no txtReportRowCount
                    // setting.
                    long reportRowCnt = 5000;
                    // The setting is looked up twice: once to test that it exists and once to read
                    // SwitchOptions from the first entry. Convert.ToInt64 throws FormatException
                    // on a non-numeric value, and the exception reaches the caller. A null value
                    // converts to 0, which turns any non-empty result into "EXCEEDED".
                    if (settingsDA.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        reportRowCnt = Convert.ToInt64(settingsDA.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }
                    // If the table is null, the response is "SOMETHINGWENTWRONG" rather than an
                    // empty string.
                    if (Result != null)
                    {
                        if(Result.Rows.Count > 0)
                        {
                            // The comparison is strict: with a setting of 2000, 2001 rows return
                            // only "EXCEEDED" and no data, while 2000 rows are serialized.
                            if (Result.Rows.Count > reportRowCnt)
                            {
                                ObjResponse = "EXCEEDED";
                            }
                            else
                            {
                                ObjResponse = JsonConvert.SerializeObject(Result);
                            }
                        }
                        else
                        {
                            // An empty result is marked with "NORECORDSFOUND", where the other
                            // reports in this file return an empty string.
                            ObjResponse = "NORECORDSFOUND";
                        }
                    }
                    else
                    {
                        ObjResponse = "SOMETHINGWENTWRONG";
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
        /// Stage statistics come from one fixed procedure, and its inline path has no row ceiling,
        /// so every row returned is serialized. The column and row master names go to the procedure
        /// as plain string parameters.
        /// </summary>
        public async Task<String> GetDomainStageStatisticsReport(string UserCode, ClsStageStatisticsReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetDomainStageStatisticsReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // The "STATISTICS" category tag is also used by the compliance and
                    // learning-object count reports.
                    ObjResponse = await SendReportRequest(UserCode, "STATISTICS", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ColumnMasterName", ObjReportFilters.ColumnMasterName, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@RowMasterName", ObjReportFilters.RowMasterName, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainStageStatisticsReport]", paramCol, CommandType.StoredProcedure));
                    // If no rows come back, the response stays an empty string; this path applies
                    // no row-count ceiling.
                    if (Result.Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result);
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
        /// Serves the non-compliance and domain user audit reports, which share one parameter list
        /// and differ only in the procedure name. procName is resolved first, so an unknown name
        /// fails before either path runs, and the inline call reads the procedure from procName
        /// rather than a written-out name.
        /// </summary>
        public async Task<String> GetDomainNonComplianceReport(string UserCode, ClsComplianceReportFilters ObjReportFilters)
        {
            try
            {
                // ReportName must not be null. Any other name is rejected with an
                // ArgumentException.
                if (ObjReportFilters.ReportName.ToUpper() == "NONCOMPLIANCEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDomainNonComplianceReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "DOMAINUSERAUDITREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDomainUserAuditReport]";
                }
                else
                {
                    throw new ArgumentException("Unknown report name.");
                }
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Both report kinds of this method are sent under the "STATISTICS" tag.
                    ObjResponse = await SendReportRequest(UserCode, "STATISTICS", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    // AuditType is bound for both procedures, the non-compliance one included.
                    param = new DataHelper.DataHelper.DBParameter("@AuditType", ObjReportFilters.AuditType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // There is no row-count ceiling here; if no rows come back, the response stays
                    // an empty string.
                    if (Result.Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(Result);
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
        /// The learning-object count report sets procName only for "LEARNINGOBJECTCOUNTREPORT". Any
        /// other name is rejected with an ArgumentException.
        /// </summary>
        public async Task<String> GetLearningObjectCountReport(string UserCode, ClsLearningObjectReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGOBJECTCOUNTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetLearningObjectCountReport]";
                }
                else
                {
                    throw new ArgumentException("Unknown report name.");
                }
                // As in the compliance report, procName is fixed before this check, so the
                // serialized filters carry it.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "STATISTICS", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    // CompletionDate is passed as a string, so the procedure alone interprets its
                    // format.
                    param = new DataHelper.DataHelper.DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // This uses the same result-set count check as the learning-simulation report,
                    // but applies no row-count ceiling.
                    DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    if (Result.Tables.Count > 1)
                    {
                        if (Result != null)
                        {
                            // With more than one result set, the whole DataSet goes to
                            // JoinReportDataTable, and its string becomes the response.
                            ObjResponse = JoinReportDataTable(Result);
                          
                        }
                    }
                    else
                    {
                        // A single result set is serialized directly; if there are no tables or
                        // the first table is empty, the response stays an empty string.
                        if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                        {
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
    }
}
