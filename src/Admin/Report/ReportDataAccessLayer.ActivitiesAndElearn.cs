/*
 * Produces the data for the user activities, communication log, OJT forms and e-learning reports.
 * Each report method takes one of two paths. When the filter's executeProcess is exactly "exe", it
 * stamps the stored-procedure name onto the filters, serializes them into ReportFilters and hands
 * them to SendReportRequest. Otherwise it builds a DBParameterCollection, runs the procedure
 * through MSSqlDBHelper and turns the returned tables into a JSON string or a status word. Every
 * helper and domain-setting lookup is built from the class's shared _configuration.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json;
using Galravia.API.Entity.Admin.AssignmentManagement;
using System.Linq;
using Newtonsoft.Json.Linq;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public partial class ReportDataAccessLayer: IDisposable
    {
        #region UserActivities Report
        /// <summary>
        /// Returns either the result of SendReportRequest, the status words "EXCEEDED" or
        /// "NORECORDSFOUND", or the JSON built by AllReport. Callers must check for the status
        /// words before parsing the result as JSON.
        /// </summary>
        public async Task<string> GetUserActivitiesReport(string UserCode, ClsUserActivitiesReportFilters ObjReportFilters)
        {
            try
            {
                // The empty string is only a starting value, since each branch below assigns
                // Response.
                string Response = "";
                // The comparison is exact and case-sensitive, so "EXE", null or any other value
                // runs the procedure directly in this request.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before serializing so that the JSON copy in ReportFilters
                    // carries the procedure name.
                    ObjReportFilters.procName = "[API].[GetUserActivitiesReport]";
                    // The whole filter object, including procName and executeProcess, becomes the
                    // ReportFilters string handed on with the request.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "UserActivitiesReport" is the report key passed to SendReportRequest, and
                    // its result is returned unchanged.
                    Response = await SendReportRequest(UserCode, "UserActivitiesReport", ObjReportFilters);
                }
                else
                {
                    //Create a SqlParameter for each member of the param array
                    DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                    DataHelper.DBParameter param;
                    // The domain ID is the only parameter typed as Int64; all the others go as
                    // strings, and their names must match the procedure's parameter names.
                    param = new DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@FormIDs", ObjReportFilters.FormIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@PageIDs", ObjReportFilters.PageIDs, DbType.String);
                    paramCol.Add(param);
                    // The date-time filters are sent as DbType.String, so the procedure receives
                    // whatever text format the caller supplied.
                    param = new DataHelper.DBParameter("@ActivityDateTime", ObjReportFilters.ActivityDateTime, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@PageSessionsStartDateTime", ObjReportFilters.PageSessionsStartDateTime, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SessionStartDateTime", ObjReportFilters.SessionStartDateTime, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SessionEndDateTime", ObjReportFilters.SessionEndDateTime, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Activity", ObjReportFilters.Activity, DbType.String);
                    paramCol.Add(param);
                    //Set the DB helper
                    DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                    // Task.Run puts the synchronous ExecuteDataSet call on the thread pool so that
                    // this method can await it.
                    DataSet result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserActivitiesReport]", paramCol, CommandType.StoredProcedure));
                    DomainSettingDataAccessLayer domainSetting = new DomainSettingDataAccessLayer(_configuration);
                    // 5000 is the row limit used when the domain has no txtReportRowCount setting.
                    long rowsCount = 5000;
                    // The setting is looked up once to test that it exists and again to read its
                    // first entry's SwitchOptions. A non-numeric value makes Convert.ToInt64
                    // throw, and the catch below rethrows that error.
                    if (domainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(domainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }
                    // Only the third table of the result set is used to decide the row-count
                    // outcome.
                    if (result.Tables[2] != null)
                    {
                        // The test is strictly greater than. With a limit of 2000, a table of 2000
                        // rows goes on to AllReport, while one of 2001 rows yields "EXCEEDED" and
                        // no JSON is built.
                        if (result.Tables[2].Rows.Count > rowsCount)
                        {
                            Response = "EXCEEDED";
                        }
                        else if (result.Tables[2].Rows.Count == 0)
                        {
                            // A table with no rows returns the status word without calling
                            // AllReport.
                            Response = "NORECORDSFOUND";
                        }
                        else
                        {
                            // The whole DataSet goes to AllReport together with the column name
                            // "ActivityCode".
                            Response = await AllReport(result, "ActivityCode");
                        }
                        // This also catches AllReport producing an empty JSON array, which is
                        // turned into the same "NORECORDSFOUND" word. The other two status words
                        // pass through, since neither equals "[]".
                        if (Response == "[]")
                        {
                            Response = "NORECORDSFOUND";
                        }
                    }
                    else
                    {
                        // This gives the same status word as an empty table, so callers see no
                        // difference between the two cases.
                        Response = "NORECORDSFOUND";
                    }
                }
                // In both paths the string is returned as is, with no further wrapping.
                return Response;
            }
            catch (Exception ex)
            {
                //Throw the exception
                throw ex;
            }
        }
        #endregion
        #region CommunicationLog
        /// <summary>
        /// Unlike the other report methods here, the filters come first and the user code second,
        /// so call sites must keep that order.
        /// </summary>
        public async Task<string> CommunicationLogRpt(ClsCommunicationLogReport ObjReportFilters, string UserCode)
        {
            try
            {
                string Response = "";
                // The same exact "exe" test as the activities report applies here.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is assigned before serializing so that the queued filters name the
                    // procedure.
                    ObjReportFilters.procName = "[API].[CommunicationLogReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // "CommunicationLogReport" is the report key passed on with the filters.
                    Response = await SendReportRequest(UserCode, "CommunicationLogReport", ObjReportFilters);
                }
                else
                {
                    //Create a SqlParameter for each member of the param array
                    DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                    // The parameter names here use underscores (@User_Code, @Search_By and so on),
                    // unlike the activities report, and must match this procedure's own parameter
                    // names.
                    DataHelper.DBParameter param;
                    param = new DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@User_Code", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Search_By", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Search_Value", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Master_Data_IDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@User_Field_Code", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@User_Field_Value", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Audience_IDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);
                    //Set the DB helper
                    DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                    // The same synchronous helper call is offloaded with Task.Run and awaited.
                    DataSet result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[CommunicationLogReport]", paramCol, CommandType.StoredProcedure));
                    DomainSettingDataAccessLayer domainSetting = new DomainSettingDataAccessLayer(_configuration);
                    if (domainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        long rowsCount = Convert.ToInt64(domainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }
                    // The third table is serialized directly, with no row-limit check and no
                    // "NORECORDSFOUND" word. An empty table therefore comes back as an empty JSON
                    // array.
                    if (result.Tables[2] != null)
                    {
                        Response = JsonConvert.SerializeObject(result.Tables[2]);
                    }
                    else
                    {
                        // When the third table is null, the caller gets an empty string rather
                        // than a status word.
                        Response = "";
                    }
                }
                return Response;
            }
            catch (Exception ex)
            {
                //Throw the exception
                throw ex;
            }
        }
        #endregion
        #region OJT
        /// <summary>
        /// This is a plain lookup with no "exe" path. It always runs GetOJTFormsList directly for
        /// the given domain and user.
        /// </summary>
        public async Task<List<ClsFormsList>> GetOJTFormsList(string UserCode, long DomainID)
        {
            try
            {
                //Create a SqlParameter for each member of the param array
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter param;
                // This procedure takes @DomainID, not the @Ref_Domain_ID name used by the report
                // procedures.
                param = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                //Set the DB helper
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataTable returns a single table; only its FormCode and Form_Name columns
                // are read below.
                DataTable dtFormsList = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetOJTFormsList]", paramCol, CommandType.StoredProcedure));
                // The list is created before the check, so a null or empty table returns an empty
                // list and never null.
                List<ClsFormsList> ObjFormsList = new List<ClsFormsList>();
                // Both a null table and a zero-row table skip the mapping.
                if (dtFormsList != null && dtFormsList.Rows.Count > 0)
                {
                    // Each row becomes one ClsFormsList. Field<string> yields null for a DBNull
                    // cell, so FormCode or FormName can be null on an entry.
                    IList<ClsFormsList> formsLst = dtFormsList.AsEnumerable()
                                   .Select(row => new ClsFormsList
                                   {
                                       FormCode = row.Field<string>("FormCode"),
                                       FormName = row.Field<string>("Form_Name")
                                   }).ToList();
                    // The rows are copied into the list created above, so the single return below
                    // covers both the empty and the filled case.
                    ObjFormsList.AddRange(formsLst);
                }
                return ObjFormsList;
            }
            catch (Exception ex)
            {
                //Throw the exception
                throw ex;
            }
        }
        #endregion
        #region Elearn
        /// <summary>
        /// The report name picks which stored procedure runs. After that, the filters are either
        /// passed to SendReportRequest or run here through the "replication" helper, with the
        /// resulting tables turned into JSON.
        /// </summary>
        public async Task<string> GetElearnReports(string UserCode, ClsElearnFilters ObjReportFilters)
        {
            try
            {
                // This remains the empty string when the direct run returns no tables, or a single
                // table with no rows.
                string ObjResponse = "";
                // ReportName must be non-null, since ToUpper is called on it before any other
                // check.
                if (ObjReportFilters.ReportName.ToUpper() == "MANAGERCOURSEINDIVIDUALREPORT")
                {
                    // The manager variant is rewritten in place, so it uses the individual
                    // report's procedure and gets the @AuthorIDs parameter. It is also sent on as
                    // "COURSEINDIVIDUALREPORT" in both the serialized filters and @ReportName.
                    ObjReportFilters.ReportName = "COURSEINDIVIDUALREPORT";
                }
                // The comparisons use the upper-cased name, so "courseIndividualReport" and
                // "COURSEINDIVIDUALREPORT" both select the same procedure.
                if (ObjReportFilters.ReportName.ToUpper() == "COURSEINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[API].[UserCourseIndividualReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "COURSEORGANIZATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[CourseOrganizationReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "ELEARNASSESSMENTREPORT")
                {
                    // ELEARNASSESSMENTREPORT maps to the UserGameIndividualReport procedure.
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
                    // COURSEFEEDBACKREPORT maps to the CourseListForDownloadFeedbackReport
                    // procedure.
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
                    // Any name not listed stops here, before any request is sent or any procedure
                    // is run.
                    throw new ArgumentException("Unsupported report name.", nameof(ObjReportFilters));
                }
                // procName was already set by the name mapping above, so the serialized filters
                // carry the chosen procedure.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Every e-learning report is sent with the single key "ELEARN", and procName
                    // inside the filters tells them apart.
                    ObjResponse = await SendReportRequest(UserCode, "ELEARN", ObjReportFilters);
                }
                else
                {
                    //Create a SqlParameter for each member of the param array
                    DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                    DataHelper.DBParameter param;
                    // This parameter set is shared by all the mapped procedures, so each of them
                    // must accept every name added here.
                    param = new DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ProviderIDs", ObjReportFilters.ProviderIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CourseType", ObjReportFilters.CourseType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@RefCourseIDs", ObjReportFilters.RefCourseIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Competency", ObjReportFilters.Competency, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Proficiency", ObjReportFilters.Proficiency, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@LearningInterventionGroupIDs", ObjReportFilters.LearningInterventionGroupIDs, DbType.String);
                    paramCol.Add(param);
                    // The filter's CourseLevel property is sent under the parameter name @Level.
                    param = new DataHelper.DBParameter("@Level", ObjReportFilters.CourseLevel, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Catalogue", ObjReportFilters.Catalogue, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Mandatory", ObjReportFilters.Mandatory, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CourseStatus", ObjReportFilters.CourseStatus, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserCourseStatus", ObjReportFilters.UserCourseStatus, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Keywords", ObjReportFilters.Keywords, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Orientation", ObjReportFilters.Orientation, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Compatibility", ObjReportFilters.Compatibility, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@Rating", ObjReportFilters.Rating, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ManagerFeedback", ObjReportFilters.ManagerFeedback, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@StartDate", ObjReportFilters.StartDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String);
                    paramCol.Add(param);
                    // The numeric range bounds (overdue count, time spent, duration, score,
                    // attempts, assigned users) are sent as strings, in pairs of From and To.
                    param = new DataHelper.DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@TimeSpentFrom", ObjReportFilters.TimeSpentFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@TimeSpentTo", ObjReportFilters.TimeSpentTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@DurationFrom", ObjReportFilters.DurationFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@DurationTo", ObjReportFilters.DurationTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ScoreFrom", ObjReportFilters.ScoreFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ScoreTo", ObjReportFilters.ScoreTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AttemptsFrom", ObjReportFilters.AttemptsFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AttemptsTo", ObjReportFilters.AttemptsTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AssignedUsersFrom", ObjReportFilters.AssignedUsersFrom, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AssignedUsersTo", ObjReportFilters.AssignedUsersTo, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(param);
                    // On this path executeProcess is never "exe", so the procedure always receives
                    // the value that selected direct execution.
                    param = new DataHelper.DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(param);
                    param = new DataHelper.DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(param);
                    // Only two reports get an extra parameter: @AuthorIDs for the individual
                    // report (including the rewritten manager variant) and @OverdueBucket for the
                    // mandatory report. No other procedure receives either one.
                    if (ObjReportFilters.ReportName.ToUpper() == "COURSEINDIVIDUALREPORT")
                    {
                        param = new DataHelper.DBParameter("@AuthorIDs", ObjReportFilters.AuthorIDs, DbType.String);
                        paramCol.Add(param);
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "COURSEMANDATORYREPORT")
                    {
                        param = new DataHelper.DBParameter("@OverdueBucket", ObjReportFilters.OverdueBucket, DbType.String);
                        paramCol.Add(param);
                    }
                    //Set the DB helper
                    DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // The procedure chosen from the report name earlier is the one executed here.
                    DataSet resultWeb = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // A result with more than one table goes to JoinReportDataTable. A single
                    // table is serialized only if it has rows.
                    if (resultWeb.Tables.Count > 1)
                    {
                        if (resultWeb != null)
                        {
                            // JoinReportDataTable receives the whole DataSet and its string
                            // becomes the response.
                            ObjResponse = JoinReportDataTable(resultWeb);
                        }
                    }
                    else
                    {
                        // Both a result with no tables and a single empty table leave the response
                        // as the empty string.
                        if (resultWeb.Tables.Count > 0 && resultWeb.Tables[0].Rows.Count > 0)
                        {
                            // Only the first table is serialized in this branch.
                            ObjResponse = JsonConvert.SerializeObject(resultWeb.Tables[0]);
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                //Throw the exception
                throw ex;
            }
        }
        #endregion
    }
}
