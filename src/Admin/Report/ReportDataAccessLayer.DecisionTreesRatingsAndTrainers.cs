/*
 * Produces admin reports on decision trees, user ID deactivation, user ratings, object feedback
 * and trainer learning assignments, and returns each one as a JSON string. Most methods first map
 * a report name to a stored procedure and store it in the filter object's procName. When
 * executeProcess is "exe", the filter object is serialized into its own ReportFilters field and
 * handed to SendReportRequest instead of being queried here. Otherwise filters are bound as
 * stored-procedure parameters and the results are serialized directly, or passed to AllReport or
 * JoinReportDataTable. The decision-tree and rating reports also compare the row count with
 * GetReportRowCount and switch to SendReportRequest when the limit is passed. An empty string
 * means an unrecognised report name or no rows.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Threading.Tasks;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.EMMA;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns one of three things: serialized rows, the result of SendReportRequest for queued
        /// or oversized reports, or an empty string. ReportName is upper-cased before each
        /// comparison, so matching ignores case, and a null ReportName throws before anything runs.
        /// </summary>
        public async Task<string> GetUserDecisionTreeReport(string UserCode, ClsDecisionTreeReportFilters ObjReportFilters)
        {
            try
            {
                // Starting from an empty string means an unknown report name or an empty result
                // returns "" rather than null.
                string ObjResponse = "";
                // The chosen procedure is written onto the filter object rather than a local
                // variable, so it is carried in the serialized filters when the request is sent
                // through SendReportRequest.
                if (ObjReportFilters.ReportName.ToUpper() == "USERDECISIONTREETIMESPENTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserDecisionTreeTimeSpentReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERDECISIONTREECOMMENTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserDecisionTreeCommentReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERDECISIONTREERESOLUTIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserDecisionTreeResolutionReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERDECISIONTREEACTIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserDecisionTreeActionReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "DECISIONTREECREATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetDecisionTreeCreationReport]";
                }
                else
                {
                    // Unknown report names stop here without touching the database, and procName
                    // keeps whatever value the caller supplied.
                    return ObjResponse;
                }
                // The comparison with "exe" is exact and case-sensitive, so any other value,
                // including null, runs the query inline below.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The object is serialized into one of its own properties, so the JSON also
                    // contains whatever ReportFilters held before this assignment, along with the
                    // procName set above.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "DecisionTree" is the report category passed to SendReportRequest; the other
                    // methods pass their own category strings.
                    ObjResponse = await SendReportRequest(UserCode,"DecisionTree",ObjReportFilters);
                }
                else
                {
                    // Parameter names must match the stored procedures' parameter names, because
                    // they are bound by name through DBParameterCollection.
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    // The @DecisionTreeCode parameter is filled from the DecisionTreeName
                    // property.
                    param = new DataHelper.DataHelper.DBParameter("@DecisionTreeCode", ObjReportFilters.DecisionTreeName, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    // Only the time-spent procedure receives @AccessDate; the other four
                    // decision-tree procedures get just the ten parameters bound above.
                    if (ObjReportFilters.ReportName.ToUpper() == "USERDECISIONTREETIMESPENTREPORT")
                    {
                        param = new DataHelper.DataHelper.DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String);
                        paramCol.Add(param);
                    }
                    // This helper is built without the "replication" argument that the rating,
                    // feedback and trainer reports pass, so it uses the helper's default
                    // connection.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                    // ExecuteDataSet is synchronous; Task.Run moves it onto the thread pool so the
                    // awaiting caller is not blocked.
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // In the multi-table case, the row count is taken from the third table (index
                    // 2), so this branch depends on the procedure returning at least three tables.
                    // If the count is within the limit, the whole DataSet goes to AllReport, keyed
                    // on the Ref_User_ID column.
                    if (Result.Tables.Count > 1)
                    {
                        long DtCount = Result.Tables[2].Rows.Count;
                        // GetReportRowCount supplies the per-domain row limit. For example, 12000
                        // rows against a limit of 10000 sends the request through
                        // SendReportRequest, while exactly 10000 is still returned inline because
                        // the test is strictly greater.
                        long Count = await GetReportRowCount(ObjReportFilters.DomainID);
                        if (DtCount > Count)
                        {
                            ObjResponse = "EXCEEDED";
                            ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                            // The whole filter object is re-serialized at this point, so the
                            // request carries the same filters that produced the oversized result.
                            ObjResponse = await SendReportRequest(UserCode,"DecisionTree",ObjReportFilters);
                        }
                        else if (Result != null)
                            ObjResponse = await AllReport(Result, "Ref_User_ID");
                    }
                    else
                    {
                        // In the single-table case, the first table is both counted against the
                        // limit and, if it has any rows, serialized directly as the response.
                        long DtCount = Result.Tables[0].Rows.Count;
                        long Count = await GetReportRowCount(ObjReportFilters.DomainID);
                        if (DtCount > Count)
                        {
                            ObjResponse = "EXCEEDED";
                            ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                            // This uses the same fallback as the multi-table branch; the
                            // "EXCEEDED" assignment just before it is replaced by
                            // SendReportRequest's result.
                            ObjResponse = await SendReportRequest(UserCode,"DecisionTree", ObjReportFilters);
                        }
                        else if (Result.Tables[0].Rows.Count > 0)
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                    }
                }
                // The value returned is "", serialized report data, or whatever SendReportRequest
                // produced.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Exceptions from parameter building, the query, GetReportRowCount or
                // SendReportRequest all reach the caller; throw ex records this method as the
                // start of the stack trace.
                throw ex;
            }
        }
        /// <summary>
        /// Always queries inline: there is no "exe" mode and no row-limit check, and the procedure
        /// name is fixed in the dbo schema. The ReportName and ReportBasedOn values are passed to
        /// the procedure, so the procedure itself decides which report variant to produce.
        /// </summary>
        public async Task<string> GetUserIDDeactivationReport(string UserCode, ClsUserIDDeactivationReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                paramCol.Add(param);
                // The @User_Expiry_Date parameter is filled from DateOfAttritionORLWD, and
                // @ReasonAttritionType on the next binding comes from ReasonAttrition.
                param = new DataHelper.DataHelper.DBParameter("@User_Expiry_Date", ObjReportFilters.DateOfAttritionORLWD, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ReasonAttritionType", ObjReportFilters.ReasonAttrition, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                paramCol.Add(param);

                // This uses the default connection, as the decision-tree report does.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[UserIDDeactivationReport]", paramCol, CommandType.StoredProcedure));
                // Any non-null DataSet goes to AllReport keyed on Ref_User_ID, whatever its number
                // of tables or rows, so formatting an empty result is left to AllReport.
                if (Result != null)
                {
                    ObjResponse = await AllReport(Result, "Ref_User_ID");
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Database and AllReport failures pass to the caller unchanged apart from the
                // stack trace starting here.
                throw ex;
            }
        }
        /// <summary>
        /// Runs a single fixed procedure. procName is set only on the two paths that serialize the
        /// filters, which are the "exe" mode and the over-limit fallback, because the inline query
        /// names the procedure directly.
        /// </summary>
        public async Task<string> GetUserRatingReport(string UserCode, ClsUserRatingReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName must be assigned before the serialization on the next line, or the
                    // queued JSON would not carry it.
                    ObjReportFilters.procName = "[API].[GetUserRatingReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Uses the "USERRATING" category; the over-limit fallback below sends the same
                    // category.
                    ObjResponse = await SendReportRequest(UserCode, "USERRATING", ObjReportFilters);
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
                    param = new DataHelper.DataHelper.DBParameter("@RatingIDs", ObjReportFilters.RatingIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CourseIDs", ObjReportFilters.RefCourseIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                    paramCol.Add(param);
                    // The @DocumentIDs parameter is filled from the DocumentName property.
                    param = new DataHelper.DataHelper.DBParameter("@DocumentIDs", ObjReportFilters.DocumentName, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@RatingDateRange", ObjReportFilters.RatingDateRange, DbType.String);
                    paramCol.Add(param);
                    // The rating bounds are bound as Int32, unlike the other filters, which are
                    // passed as strings.
                    param = new DataHelper.DataHelper.DBParameter("@RatingFrom", ObjReportFilters.RatingFrom, DbType.Int32);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@RatingTo", ObjReportFilters.RatingTo, DbType.Int32);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    // The "replication" argument is passed to the helper; the rating, feedback and
                    // trainer reports use it, while the decision-tree and deactivation reports do
                    // not.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataTable returns a single table, so unlike the DataSet-based methods
                    // there is no table-count branching.
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserRatingReport]", paramCol, CommandType.StoredProcedure));
                    long DtCount = Result.Rows.Count;
                    long Count = await GetReportRowCount(ObjReportFilters.DomainID);
                    // The limit rule matches the decision-tree report. For example, 500 rows
                    // against a limit of 400 sends the request through SendReportRequest, and 400
                    // rows is returned inline.
                    if (DtCount > Count)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName is set again here because the inline path never assigned it,
                        // and the serialized filters need it.
                        ObjReportFilters.procName = "[API].[GetUserRatingReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "USERRATING", ObjReportFilters);
                    }
                    else if (Result.Rows.Count > 0)
                        ObjResponse = JsonConvert.SerializeObject(Result);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller, including those from GetReportRowCount and the
                // fallback request.
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other queued paths, the "exe" branch here serializes the filters without
        /// setting procName, so the request carries whatever procName the caller supplied. The
        /// inline path has no row-limit check.
        /// </summary>
        public async Task<string> GetObjectFeedbackReport(string UserCode, ClsObjectFeedbackReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "Feedback" is the category for this report's queued request.
                    ObjResponse = await SendReportRequest(UserCode, "Feedback", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@FeedbackType", ObjReportFilters.FeedbackType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@CourseIDs", ObjReportFilters.RefCourseIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                    paramCol.Add(param);
                    // The @BatchIDs parameter comes from BatchIds, and @VenueIDs on the next
                    // binding is filled from VenueDetails.
                    param = new DataHelper.DataHelper.DBParameter("@BatchIDs", ObjReportFilters.BatchIds, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@VenueIDs", ObjReportFilters.VenueDetails, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@TrainerCode", ObjReportFilters.TrainerCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    // This uses the replication connection, as the rating report does.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetObjectFeedbackReport]", paramCol, CommandType.StoredProcedure));
                    // A table with no rows leaves the response as an empty string.
                    if (Result.Rows.Count > 0)
                        ObjResponse = JsonConvert.SerializeObject(Result);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Maps eleven report names to stored procedures and sends them all under the
        /// "LEARNINGPATH" category. On the inline path there is no row-limit check. Multi-table
        /// results are merged by JoinReportDataTable, and single tables are serialized as they are.
        /// </summary>
        public async Task<string> GetTrainerLearningAssignmentReports(string UserCode, ClsTrainerLearningPathFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLEARNINGASSIGNMENTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerLearningAssignmentReports]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERASSIGNMENTSTATISTICSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerAssignmentStatisticsReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLEARNINGASSIGNMENTSTEPREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerLearningAssignmentStepReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "CENTERASSIGNMENTSTATISTICSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetCenterAssignmentStatisticsReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "LOBASSIGNMENTSTATISTICSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetLOBAssignmentStatisticsReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGMILESTONESTATISTICSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetLearningMilestoneStatisticsReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERLEARNINGASSIGNMENTRAGREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerLearningAssignmentRAGReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "USERVRECRUITJOURNEYREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetUserVRecruitJourneyReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "TRAINERBATCHSEATTIMEREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetTrainerBatchSeatTimeReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGASSIGNMENTTIMESPENTREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetLearningAssignmentTimeSpentReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGTRAINERSTATUSREPORT")
                {
                    ObjReportFilters.procName = "[API].[GetLearningTrainerStatusReport]";
                }
                else
                {
                    // An unmatched name returns "" before any database work, and procName is left
                    // as the caller set it.
                    return ObjResponse;
                }
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // The serialized filters include the procName chosen above, so the queued
                    // request knows which of the eleven procedures to run.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "LEARNINGPATH", ObjReportFilters);
                }
                else
                {
                    // The first six bindings are common to every trainer report procedure.
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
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
                    // The trainer status procedure gets only the six common parameters. The other
                    // ten procedures also receive six assignment filters: IDs, learning paths,
                    // start date, certification date, trainer and assigner.
                    if (ObjReportFilters.ReportName.ToUpper() != "LEARNINGTRAINERSTATUSREPORT")
                    {
                        param = new DataHelper.DataHelper.DBParameter("@AssignmentIDs", ObjReportFilters.AssignmentIDs, DbType.String);
                        paramCol.Add(param);
                        param = new DataHelper.DataHelper.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                        paramCol.Add(param);
                        param = new DataHelper.DataHelper.DBParameter("@AssignmentStartDate", ObjReportFilters.AssignmentStartDate, DbType.String);
                        paramCol.Add(param);
                        // The parameter name @CerficationDate and the CerficationDate property are
                        // spelled as the procedures and the filter class define them, and must
                        // match them.
                        param = new DataHelper.DataHelper.DBParameter("@CerficationDate", ObjReportFilters.CerficationDate, DbType.String);
                        paramCol.Add(param);
                        param = new DataHelper.DataHelper.DBParameter("@TrainerCode", ObjReportFilters.TrainerCode, DbType.String);
                        paramCol.Add(param);
                        param = new DataHelper.DataHelper.DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                        paramCol.Add(param);
                    }
                    // This uses the replication connection, like the rating and feedback reports.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // With more than one table, JoinReportDataTable builds the response
                    // synchronously from the whole DataSet. This differs from the decision-tree
                    // and deactivation reports, which use AllReport.
                    if (Result.Tables.Count > 1)
                    {
                        if (Result != null)
                        {
                            ObjResponse = JoinReportDataTable(Result);
                        }
                    }
                    else
                    {
                        // The table-count check covers an empty DataSet, and a first table with no
                        // rows leaves "" as the response.
                        if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                    }
                }
                // The value returned is "", the joined or serialized report data, or the
                // SendReportRequest result.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller, with the stack trace starting in this method.
                throw ex;
            }
        }
    }
}
