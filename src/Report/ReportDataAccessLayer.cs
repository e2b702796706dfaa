/*
 * Runs report queries against SQL Server stored procedures and returns the results either as typed
 * lists or as JSON text. Each public method builds a DBParameterCollection from its arguments,
 * creates a fresh MSSqlDBHelper from the shared configuration, runs one procedure on a thread-pool
 * task and then maps or serializes the DataTable it gets back. The e-learning and
 * learning-assignment-batch methods first turn a report name into a procedure name. They then
 * either queue the request through SendReportRequest, when executeProcess is "exe", or run the
 * procedure at once. E-learning results with several tables are merged into one flat table by
 * JoinReportDataTable before serialization, and some reports read through a helper built with the
 * "replication" name while the rest use the helper's default connection.
 */
using DocumentFormat.OpenXml.InkML;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Competency;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Report;
using static Galravia.API.DataHelper.DataHelper.MSSqlDBHelper;

namespace Galravia.API.DataAccessLayer.Report
{
    /// <summary>
    /// The only state kept is the configuration, so one instance can serve several calls in turn,
    /// and Dispose has nothing to release.
    /// </summary>
    public class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Every method reads this field, and each call builds its own MSSqlDBHelper from it, so no
        /// helper, parameter collection or result is shared between calls.
        /// </summary>
        private Microsoft.Extensions.Configuration.IConfiguration _configuration;
        public ReportDataAccessLayer(Microsoft.Extensions.Configuration.IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        /// <summary>
        /// Returns the report tabs for UserCode within DomainID as a list, one entry per row the
        /// procedure returns.
        /// </summary>
        public async Task<List<ClsUserReportTab>> GetUserReportsTab(String UserCode, Int64 DomainID)
        {
            try  
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                // Built without a connection name, so this query uses the helper's default
                // connection, unlike the individual reports below that pass "replication".
                var objDBHelper = new MSSqlDBHelper(_configuration);
                List<ClsUserReportTab> ObjResponse = new List<ClsUserReportTab>();

                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserReportsTab]", paramCol, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    // A null table or a table with no rows leaves the list empty, so callers get
                    // an empty list and never null.
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        IList<ClsUserReportTab> res = (from row in dataTable.AsEnumerable()
                                                       select new ClsUserReportTab()
                                                       {
                                                           // row.Field<string> needs each of these three
                                                           // columns to exist and to hold text or NULL. A
                                                           // missing column throws ArgumentException and a
                                                           // non-text column throws InvalidCastException, so
                                                           // the procedure's column names and types must stay
                                                           // in step with this mapping.
                                                           TabID = row.Field<string>("TabID"),
                                                           TabName = row.Field<string>("TabName"),
                                                           ReportType = row.Field<string>("ReportType"),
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
        /// Get Assessment Reports based on logged inuser ID
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetAssessmentReports(string UserCode, ClsUserAssessmentReportFilters ObjReportFilters)
        {
            try
            {
                // Stays empty only when the helper returns null. An empty DataTable instead
                // serializes to "[]", so a caller can tell no result apart from no rows.
                string ObjResponse = "";
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                // Filter values go to the procedure exactly as supplied, with no empty-to-null
                // step, so an empty string arrives as an empty string. Dates are passed as strings
                // and are not parsed here, which leaves their format to the procedure.
                param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ScoreDisplayType", ObjReportFilters.ScoreDisplayType, DbType.String); paramCol.Add(param);
                param = new DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, DbType.String); paramCol.Add(param);
                param = new DBParameter("@AssessmentMandatory", ObjReportFilters.AssessmentMandatory, DbType.String); paramCol.Add(param);
                param = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@StartDate", ObjReportFilters.StartDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserAssessmentStatus", ObjReportFilters.UserAssessmentStatus, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                // The second argument selects the "replication" connection setting, so this report
                // reads through a different connection than the tab and decision-tree queries.
                var objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                // Read from replicated database
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetUserAssessmentIndividualReport]", paramCol, CommandType.StoredProcedure));

                if (dataTable != null)
                {
                    // Newtonsoft's DataTable converter writes a JSON array with one object per
                    // row, keyed by column name, so the caller receives the procedure's columns
                    // without renaming.
                    ObjResponse = JsonConvert.SerializeObject(dataTable);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Learning Path Reports based on logged inuser ID
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetLearningPathReports(string UserCode, ClsUserLearningPathReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                // The ID filters are each bound as a single string, so any list of IDs must
                // already be packed into one string by the caller before it reaches this method.
                param = new DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@Level", ObjReportFilters.Level, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserLPStatus", ObjReportFilters.UserLPStatus, DbType.String); paramCol.Add(param);
                param = new DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@LastAccessedDate", ObjReportFilters.LastAccessedDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@IsMandatory", ObjReportFilters.IsMandatory, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                // Uses the same "replication" connection as the assessment report, while the
                // assignment-batch and decision-tree reports use the default one.
                var objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                // Read data from replicated database
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetUserLearningPathIndividualReport]", paramCol, CommandType.StoredProcedure));

                if (dataTable != null)
                {
                    // A null table leaves the response as "", while an empty table gives "[]", the
                    // same rule as the assessment report.
                    ObjResponse = JsonConvert.SerializeObject(dataTable);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Training Reports based on logged in user ID
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetClassRoomTrainingReport(string UserCode, ClsUserTrainingReportFilters ObjReportFilters)
        {
            try
            {
                var ObjResponse = "";
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                // Empty or null filter values become null here, unlike the assessment and
                // learning-path reports. The procedure therefore sees a missing filter rather than
                // an empty string; for example an empty BatchIds reaches @BatchIDs as null.
                param = new DBParameter("@BatchIDs", string.IsNullOrEmpty(ObjReportFilters.BatchIds) ? null : ObjReportFilters.BatchIds, DbType.String); paramCol.Add(param);
                param = new DBParameter("@BatchName", string.IsNullOrEmpty(ObjReportFilters.BatchName) ? null : ObjReportFilters.BatchName, DbType.String); paramCol.Add(param);
                // Some properties feed parameters with different names: TrainingName goes to
                // @TrainingIDs, TrainingCategory to @CategoryIDs, BatchLevel to @Level, Language
                // to @LanguageIDs and VenueDetails to @VenueIDs. Whatever these properties hold is
                // what the procedure receives under those parameter names.
                param = new DBParameter("@TrainingIDs", string.IsNullOrEmpty(ObjReportFilters.TrainingName) ? null : ObjReportFilters.TrainingName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@CategoryIDs", string.IsNullOrEmpty(ObjReportFilters.TrainingCategory) ? null : ObjReportFilters.TrainingCategory, DbType.String); paramCol.Add(param);
                param = new DBParameter("@Level", string.IsNullOrEmpty(ObjReportFilters.BatchLevel) ? null : ObjReportFilters.BatchLevel, DbType.String); paramCol.Add(param);
                param = new DBParameter("@LanguageIDs", string.IsNullOrEmpty(ObjReportFilters.Language) ? null : ObjReportFilters.Language, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainerName", string.IsNullOrEmpty(ObjReportFilters.TrainerName) ? null : ObjReportFilters.TrainerName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainerCode", string.IsNullOrEmpty(ObjReportFilters.TrainerCode) ? null : ObjReportFilters.TrainerCode, DbType.String); paramCol.Add(param);
                param = new DBParameter("@VenueIDs", string.IsNullOrEmpty(ObjReportFilters.VenueDetails) ? null : ObjReportFilters.VenueDetails, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingStatus", string.IsNullOrEmpty(ObjReportFilters.TrainingStatus) ? null : ObjReportFilters.TrainingStatus, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingStartDate", string.IsNullOrEmpty(ObjReportFilters.TrainingStartDate) ? null : ObjReportFilters.TrainingStartDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingEndDate", string.IsNullOrEmpty(ObjReportFilters.TrainingEndDate) ? null : ObjReportFilters.TrainingEndDate, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserAcceptanceRange", string.IsNullOrEmpty(ObjReportFilters.UserAcceptanceRange) ? null : ObjReportFilters.UserAcceptanceRange, DbType.String); paramCol.Add(param);
                param = new DBParameter("@EnrolRange", string.IsNullOrEmpty(ObjReportFilters.EnrolRange) ? null : ObjReportFilters.EnrolRange, DbType.String); paramCol.Add(param);
                param = new DBParameter("@NominationRange", string.IsNullOrEmpty(ObjReportFilters.NominationRange) ? null : ObjReportFilters.NominationRange, DbType.String); paramCol.Add(param);
                // Parameters bind to the procedure by name, so this name must keep its exact
                // spelling; TrainingMandatory feeds it.
                param = new DBParameter("@IsMandetory", string.IsNullOrEmpty(ObjReportFilters.TrainingMandatory) ? null : ObjReportFilters.TrainingMandatory, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingBatchType", string.IsNullOrEmpty(ObjReportFilters.TrainingBatchType) ? null : ObjReportFilters.TrainingBatchType, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingAcceptanceStatus", string.IsNullOrEmpty(ObjReportFilters.TrainingAcceptanceStatus) ? null : ObjReportFilters.TrainingAcceptanceStatus, DbType.String); paramCol.Add(param);
                param = new DBParameter("@TrainingRequestedDateTime", string.IsNullOrEmpty(ObjReportFilters.TrainingRequestedDateTime) ? null : ObjReportFilters.TrainingRequestedDateTime, DbType.String); paramCol.Add(param);
                // UserCode is the only value in this method passed without the empty-to-null
                // conversion.
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                var objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                // Read data from replicated database
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetUserClassRoomTrainingIndividualReport]", paramCol, CommandType.StoredProcedure));

                if (dataTable != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(dataTable);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Learning Assignment Batches Report
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetLearningAssignmentBatchReport(string UserCode, ClsLearningAssignmentBatchReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // Names are compared after ToUpper, so "TrainerAssignmentStatistics" matches the
                // same branch as the upper-case form. A null ReportName throws
                // NullReferenceException here, before any query or queued request.
                if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGPATHATTENDANCEREPORT")
                {
                    // The procedure name is stored on the filter object so that it is part of the
                    // JSON when the request is queued. The direct branch further down picks its
                    // procedure again by name and does not read procName.
                    ObjReportFilters.procName = "[API].[GetLearningPathAttendanceReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERASSIGNMENTSTATISTICS")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerLPAssignmentStatisticsReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERASSIGNMENTLASTSTATUS")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerAssignmentLastStatusReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLEARNINGASSIGNMENTAVERAGE")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerLearningAssignmentAverageReports]";
                }
                else
                {
                    // Any name outside the four known ones stops the call before a request is
                    // queued or a query runs.
                    throw new ArgumentException("Unknown report name.");
                }

                // This is an exact, case-sensitive comparison. Only the lower-case string "exe"
                // queues the report, and any other value, including null or "EXE", runs the
                // procedure immediately.
                if (ObjReportFilters.executeProcess=="exe")
                {
                    // The JSON is taken before ReportFilters is assigned, so it carries the filter
                    // values and the procName set above, but ReportFilters only as it was on
                    // entry. The resulting string is then sent on as the @ReportFilters parameter.
                    string datajson = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjReportFilters.ReportFilters = datajson;
                    // In the queued path the method returns the request procedure's scalar result
                    // as text, not report rows, and no report procedure is run here.
                    ObjResponse = await SendReportRequest(UserCode, "LEARNINGPATH", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param;
                    // Only these seven values reach the procedure on the direct path. Properties
                    // such as procName, executeProcess and ReportFilters are not sent.
                    param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@LearningAssignmentIDs", ObjReportFilters.LearningAssignmentIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssignmentStartDate", ObjReportFilters.AssignmentStartDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                    // The direct assignment-batch reports use the helper's default connection, not
                    // the "replication" one.
                    var objDBHelper = new MSSqlDBHelper(_configuration);

                    // The first chain already rejected unknown names, so exactly one of the four
                    // nested branches below runs. Each branch serializes its table when it is not
                    // null and otherwise leaves the response as "".
                    if (ObjReportFilters.ReportName.ToUpper() == "TRAINERASSIGNMENTSTATISTICS")
                    {
                        DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTrainerLPAssignmentStatisticsReport]", paramCol, CommandType.StoredProcedure));
                        if (dataTable != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(dataTable);
                        }
                    }
                    else
                    {
                        if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGPATHATTENDANCEREPORT")
                        {
                            DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLearningPathAttendanceReport]", paramCol, CommandType.StoredProcedure));
                            if (dataTable != null)
                            {
                                ObjResponse = JsonConvert.SerializeObject(dataTable);
                            }
                        }
                        else
                        {
                             if (ObjReportFilters.ReportName.ToUpper() == "TRAINERASSIGNMENTLASTSTATUS")
                             {
                                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTrainerAssignmentLastStatusReport]", paramCol, CommandType.StoredProcedure));
                                if (dataTable != null)
                                {
                                    ObjResponse = JsonConvert.SerializeObject(dataTable);
                                }
                             }
                              else
                              {
                                if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLEARNINGASSIGNMENTAVERAGE")
                                {
                                    DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTrainerLearningAssignmentAverageReports]", paramCol, CommandType.StoredProcedure));
                                    if (dataTable != null)
                                    {
                                        ObjResponse = JsonConvert.SerializeObject(dataTable);
                                    }
                                }
                               }
                         }
                     }
                }
                

                // Returns "" for a null table, "[]" for an empty one, a JSON array of rows
                // otherwise, or the scalar text of a queued request.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Average time spent on each decision tree query
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetAvgTimeSpentOnEachDecisionTreeReport(string UserCode, ClsWidgetDecisionTreeReportFilters ObjReportFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                // FilterKey and FilterKeyValues are passed through without parsing, so any pairing
                // between key and values is left to the procedure.
                param = new DBParameter("@FilterKey", ObjReportFilters.FilterKey, DbType.String); paramCol.Add(param);
                param = new DBParameter("@FilterKeyValues", ObjReportFilters.FilterKeyValues, DbType.String); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                // The default connection is used, with the same null-to-"" and empty-to-"[]"
                // result rule as the other JSON reports.
                var objDBHelper = new MSSqlDBHelper(_configuration);
                string ObjResponse = "";
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAvgTimeSpentOnEachDecisionTreeReport]", paramCol, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(dataTable);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Current User Archieved Notifications
        /// </summary>
        /// <param name="Ref_Domain_Id"></param>
        /// <param name="Flag"></param>
        /// <param name="UserCode"></param>
        /// <returns></returns>
        public async Task<List<ClsUserArcheivedNotifications>> GetUserArchievedNotifications(Int64 Ref_Domain_Id, string Flag, string UserCode)
        {
            // This method has no try/catch, so errors from the helper or from the row mapping
            // reach the caller directly.
            DBParameterCollection paramCol = new DBParameterCollection();
            DBParameter param;
            param = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64, ParameterDirection.Input); paramCol.Add(param);
            param = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input); paramCol.Add(param);
            param = new DBParameter("@Flag", Flag, DbType.String, ParameterDirection.Input); paramCol.Add(param);
            var objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetUserArchievedNotifications]", paramCol, CommandType.StoredProcedure));
            List<ClsUserArcheivedNotifications> ObjEntity = new List<ClsUserArcheivedNotifications>();
            if (dataTable != null)
            {
                // A null or empty result gives an empty list, never null.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    IList<ClsUserArcheivedNotifications> res = (from row in dataTable.AsEnumerable()
                                                   select new ClsUserArcheivedNotifications()
                                                   {
                                                       // Every column except Initiated_DateTime is read as
                                                       // string, so each must be a text column or NULL.
                                                       // Initiated_DateTime is read as DateTime?, so a NULL
                                                       // there becomes null instead of throwing. It sits
                                                       // beside the separate text column Initiated_Date,
                                                       // and the two are not cross-checked.
                                                       Log_Code = row.Field<string>("Log_Code"),
                                                       Heading = row.Field<string>("Heading"),
                                                       Text = row.Field<string>("Text"),
                                                       Mode = row.Field<string>("Mode"),
                                                       Initiated_Date = row.Field<string>("Initiated_Date"),
                                                       Status = row.Field<string>("Status"),
                                                       Body = row.Field<string>("Body"),
                                                       Initiated_DateTime = row.Field<DateTime?>("Initiated_DateTime"),
                                                       Type = row.Field<string>("Type"),
                                                       LinkURL = row.Field<string>("LinkURL"),
                                                       ButtonLabel = row.Field<string>("ButtonLabel"),
                                                       InlineImages = row.Field<string>("InlineImages")
                                                   }).ToList();

                    ObjEntity.AddRange(res);

                }

            }
            return ObjEntity;
        }

        /// <summary>
        /// Get ELearn Reports based on logged inuser ID
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> GetElearnReports(string UserCode, ClsElearnFilters ObjReportFilters)
        {
            MSSqlDBHelper objDBHelper;
            DBParameterCollection paramCol;
            DBParameter param;
            try
            {
                string ObjResponse = "";
               
                // Re-assign technical names from display names
                if (ObjReportFilters.ReportName.ToUpper() == "MANAGERCOURSEINDIVIDUALREPORT")
                {
                    // The rewritten value also flows into the @ReportName parameter and into the
                    // queued JSON. The procedure and the scheduler therefore see
                    // COURSEINDIVIDUALREPORT, not the manager name, and the manager variant runs
                    // the same individual-report procedure.
                    ObjReportFilters.ReportName = "COURSEINDIVIDUALREPORT";
                }
                // Generate ProcName
                if (ObjReportFilters.ReportName.ToUpper() == "COURSEINDIVIDUALREPORT")
                {
                    // Get data from Individual Report procedures
                    ObjReportFilters.procName = "[API].[UserCourseIndividualReport]";
                }
                else
                {
				    // Each remaining name maps to one procedure, and the two names do not always
				    // match. For example ELEARNASSESSMENTREPORT runs UserGameIndividualReport and
				    // COURSEFEEDBACKREPORT runs CourseListForDownloadFeedbackReport.
				    if (ObjReportFilters.ReportName.ToUpper() == "COURSEORGANIZATIONREPORT")
                    {
                        ObjReportFilters.procName = "[API].[CourseOrganizationReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "ELEARNASSESSMENTREPORT")
                    {
                        ObjReportFilters.procName = "[API].[UserGameIndividualReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSEMANDATORYREPORT")
                    {
                        ObjReportFilters.procName = "[API].[UserCourseMandatoryReport]";
                    }

                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSELINKEDASSESSMENTREPORT")
				    {
                        ObjReportFilters.procName = "[API].[UserCourseLinkedAssessmentReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSEFEEDBACKREPORT")
				    {
                        ObjReportFilters.procName = "[API].[CourseListForDownloadFeedbackReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSETIMESPENTHISTORYREPORT")
                    {
                        ObjReportFilters.procName = "[API].[CourseTimeSpentHistoryReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "USERCOURSEINTERACTIONREPORT")
                    {
                        ObjReportFilters.procName = "[API].[UserCourseInteractionReport]";
                    }
                    else
                    {
                        // Unknown names throw here, before any database call or queued request is
                        // made.
                        throw new ArgumentException("Unknown report name.");
                    }
                }

                // Send report generation process to scheduler whenever executeProcess variable is 'exe'
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The serialization runs after the manager-name rewrite and after procName is
                    // set, so the queued JSON carries the final ReportName and procedure name.
                    // ReportFilters inside it keeps its value from entry.
                    string datajson = JsonConvert.SerializeObject(ObjReportFilters); // To send report filters to procedure
                    ObjReportFilters.ReportFilters = datajson;
                    // The module name "ELEARN" sets these queued requests apart from the
                    // "LEARNINGPATH" ones sent by the assignment-batch report.
                    ObjResponse = await SendReportRequest(UserCode, "ELEARN", ObjReportFilters);

                }
                else
                {
                    paramCol = new DBParameterCollection();
                    // On this path @ExecuteProcess receives whatever non-"exe" value came in,
                    // including null.
                    param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                    param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ProviderIDs", ObjReportFilters.ProviderIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CourseType", ObjReportFilters.CourseType, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@RefCourseIDs", ObjReportFilters.RefCourseIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Competency", ObjReportFilters.Competency, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Proficiency", ObjReportFilters.Proficiency, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@LearningInterventionGroupIDs", ObjReportFilters.LearningInterventionGroupIDs, DbType.String); paramCol.Add(param);
                    // CourseLevel is bound as @Level, so the property and parameter names differ
                    // here.
                    param = new DBParameter("@Level", ObjReportFilters.CourseLevel, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Catalogue", ObjReportFilters.Catalogue, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Mandatory", ObjReportFilters.Mandatory, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CourseStatus", ObjReportFilters.CourseStatus, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@UserCourseStatus", ObjReportFilters.UserCourseStatus, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Keywords", ObjReportFilters.Keywords, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Orientation", ObjReportFilters.Orientation, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Compatibility", ObjReportFilters.Compatibility, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@Rating", ObjReportFilters.Rating, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ManagerFeedback", ObjReportFilters.ManagerFeedback, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@StartDate", ObjReportFilters.StartDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String); paramCol.Add(param);
                    // The range filters for overdue count, time spent, duration, score, attempts
                    // and assigned users are sent as From/To string pairs. No numeric parsing or
                    // ordering check is done, so a From greater than To reaches the procedure as
                    // given.
                    param = new DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TimeSpentFrom", ObjReportFilters.TimeSpentFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@TimeSpentTo", ObjReportFilters.TimeSpentTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@DurationFrom", ObjReportFilters.DurationFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@DurationTo", ObjReportFilters.DurationTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ScoreFrom", ObjReportFilters.ScoreFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ScoreTo", ObjReportFilters.ScoreTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AttemptsFrom", ObjReportFilters.AttemptsFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AttemptsTo", ObjReportFilters.AttemptsTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssignedUsersFrom", ObjReportFilters.AssignedUsersFrom, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssignedUsersTo", ObjReportFilters.AssignedUsersTo, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String); paramCol.Add(param);
                    param = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String); paramCol.Add(param);
                    // AuthorIDs is added only for the individual report, including the manager
                    // variant renamed above, and OverdueBucket only for the mandatory report. The
                    // other procedures never receive either parameter.
                    if (ObjReportFilters.ReportName.ToUpper() == "COURSEINDIVIDUALREPORT")
                    {
                        param = new DBParameter("@AuthorIDs", ObjReportFilters.AuthorIDs, DbType.String); paramCol.Add(param);
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSEMANDATORYREPORT")
                    {
                        param = new DBParameter("@OverdueBucket", ObjReportFilters.OverdueBucket, DbType.String); paramCol.Add(param);
                    }

                    objDBHelper = new MSSqlDBHelper(_configuration);
                    // ExecuteDataSet is used instead of ExecuteDataTable because the result may
                    // hold more than one table, and the branch below depends on the table count.
                    DataSet dataset = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // More than one table means the rows are merged. For example, a first table
                    // with one row per user and a second table of user details keyed by
                    // Ref_User_ID become one flat table through JoinReportDataTable.
                    if (dataset.Tables.Count > 1)
                    {
                        if (dataset != null)
                        {
                            ObjResponse = await JoinReportDataTable(dataset);
                        }
                    }
                    else
                    {
                        // A single table is serialized only when it has rows. An empty single
                        // result therefore returns "" here, whereas the assessment report would
                        // return "[]".
                        if (dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0)
                        {
                            ObjResponse = JsonConvert.SerializeObject(dataset.Tables[0]);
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
        /// Add Scheduler Information to Upcoming Report tab
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="ModuleName"></param>
        /// <param name="ObjReportFilters"></param>
        /// <returns></returns>
        public async Task<string> SendReportRequest(string UserCode, string ModuleName, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                // Sends the scheduling fields, the serialized filters and the search values to the
                // request procedure, and returns its scalar result as text. The caller passes the
                // module name separately.
                param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64); paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ModuleName", ModuleName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@SchedulerName", ObjReportFilters.SchedulerName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@SchedulerInfo", ObjReportFilters.SchedulerInfo, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String); paramCol.Add(param);
                param = new DBParameter("@Frequency", ObjReportFilters.Frequency, DbType.String); paramCol.Add(param);
                param = new DBParameter("@Occurs_At", ObjReportFilters.OccursAt, DbType.String); paramCol.Add(param);
                param = new DBParameter("@ReportFilters", ObjReportFilters.ReportFilters, DbType.String); paramCol.Add(param);
                param = new DBParameter("@SearchCriteria", ObjReportFilters.SearchCriteria, DbType.String); paramCol.Add(param);
                // SearchBy and SearchValue are bound as @RequestFilter and @RequestFilterValue,
                // and OccursAt is bound as @Occurs_At, so property and parameter names differ
                // here.
                param = new DBParameter("@RequestFilter", ObjReportFilters.SearchBy, DbType.String); paramCol.Add(param);
                param = new DBParameter("@RequestFilterValue", ObjReportFilters.SearchValue, DbType.String); paramCol.Add(param);
                param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String); paramCol.Add(param);
                var objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString turns a null or DBNull scalar into an empty string, so callers
                // get "" rather than null when the procedure returns no value.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyReportRequest]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Merges the first two tables of a result set into one JSON table, with one output row per
        /// row of table 0 and the matching table 1 values placed in the leading columns. It needs
        /// at least two tables, a Ref_User_ID column in table 1, and a first column in table 0
        /// whose text converts to Int64.
        /// </summary>
        public async Task<string> JoinReportDataTable(DataSet ReportData)
        {
            try
            {
                DataTable dt_Report = new DataTable();
                string[] TableColumnNamesFirstTable = (from dc in ReportData.Tables[0].Columns.Cast<DataColumn>()
                                                       select dc.ColumnName).ToArray();
                string[] TableColumnNamesSecondTable = (from dc in ReportData.Tables[1].Columns.Cast<DataColumn>()
                                                        select dc.ColumnName).ToArray();

                // The column filter uses Contains, so any name with "Ref_" or "_ID" anywhere in it
                // is dropped. For example Ref_User_ID and Course_IDs both go while UserName stays,
                // and table 1 columns are added first so they lead in the output.
                for (int i = 0; i < TableColumnNamesSecondTable.Length; i++)
                {
                    // Skip reference and ID columns
                    if (!TableColumnNamesSecondTable[i].ToString().Contains("Ref_") && !TableColumnNamesSecondTable[i].ToString().Contains("_ID"))
                    {
                        dt_Report.Columns.Add(TableColumnNamesSecondTable[i].ToString());
                    }
                }

                for (int i = 0; i < TableColumnNamesFirstTable.Length; i++)
                {
                    // Skip reference and ID columns
                    if (!TableColumnNamesFirstTable[i].ToString().Contains("Ref_") && !TableColumnNamesFirstTable[i].ToString().Contains("_ID"))
                    {
                        // If a kept column name appears in both tables, Columns.Add throws
                        // DuplicateNameException, so the two result sets must not share a visible
                        // column name. Columns added by name alone are string columns, so every
                        // output value is text.
                        dt_Report.Columns.Add(TableColumnNamesFirstTable[i].ToString());
                    }

                }

                for (int i = 0; i < ReportData.Tables[0].Rows.Count; i++)
                {
                    // Each row of table 0 is matched by its first column, whatever that column is
                    // called; a value of 42 gives the filter Ref_User_ID=42. A value whose text is
                    // empty or not numeric makes Convert.ToInt64 throw a FormatException.
                    var row = ReportData.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ReportData.Tables[0].Rows[i][TableColumnNamesFirstTable[0]].ToString()));

                    DataRow dr = dt_Report.NewRow();

                    // When several table 1 rows match, each one overwrites the same cells, so the
                    // last match wins. When none match, those cells stay DBNull and serialize as
                    // null rather than "-".
                    foreach (var item in row)
                    {
                        // j indexes both ItemArray and the name list, which line up because both
                        // come from table 1 in column order.
                        for (int j = 0; j < item.ItemArray.Length; j++)
                        {
                            if (!TableColumnNamesSecondTable[j].ToString().Contains("_ID") && !TableColumnNamesSecondTable[j].ToString().Contains("Ref_"))
                                if (!string.IsNullOrEmpty(item[j].ToString()))
                                {
                                    // Line breaks are flattened: CRLF, a lone CR and a lone LF
                                    // each become " | ", so "a\r\nb" becomes "a | b". Only table 1
                                    // values get this treatment, and table 0 values are copied
                                    // without it.
                                    dr[TableColumnNamesSecondTable[j]] = Regex.Replace(item[j].ToString(), @"\r\n?|\n", " | ");


                                }
                                else
                                {
                                    // DBNull and empty strings both give empty ToString text, so a
                                    // missing value from either source shows as "-".
                                    dr[TableColumnNamesSecondTable[j]] = "-";
                                }
                        }
                    }
                    for (int j = 0; j < TableColumnNamesFirstTable.Length; j++)
                    {
                        if (!TableColumnNamesFirstTable[j].ToString().Contains("_ID") && !TableColumnNamesFirstTable[j].ToString().Contains("Ref_"))
                            if (!string.IsNullOrEmpty(ReportData.Tables[0].Rows[i][TableColumnNamesFirstTable[j].ToString()].ToString()))
                            {
                                // Table 0 values are written after the table 1 values. Duplicate
                                // names cannot exist in the output, so this order never changes
                                // which value ends up in a cell.
                                dr[TableColumnNamesFirstTable[j].ToString()] = ReportData.Tables[0].Rows[i][TableColumnNamesFirstTable[j].ToString()].ToString();

                            }
                            else
                            {
                                dr[TableColumnNamesFirstTable[j].ToString()] = "-";
                            }
                    }

                    dt_Report.Rows.Add(dr);
                }
                // The method contains no await, so all the merging runs synchronously before the
                // returned task completes.
                return JsonConvert.SerializeObject(dt_Report);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Nothing to release, because each method creates its own helper and lets it go when the
        /// call ends.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
