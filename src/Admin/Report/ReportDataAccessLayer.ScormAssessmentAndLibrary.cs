/*
 * Builds three admin reports (SCORM log, assessment and library). Each report is produced either
 * by running a stored procedure through the helper built with the "replication" key and returning
 * its rows as JSON, or by handing the filter object to SendReportRequest to be deferred. Each
 * method picks the path from executeProcess: the exact value "exe" defers once the report name is
 * recognised, and any other value queries directly. The SCORM and library paths also defer when
 * the direct query returns more rows than GetReportRowCount allows for the domain. The methods
 * mutate the caller's filter object, setting procName and, before deferral, ReportFilters to a
 * JSON copy of the filters themselves.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.DataHelper.DataHelper;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        #region GetUserScormLogDataReport
        /// <summary>
        /// Returns the SCORM log rows as JSON. When executeProcess is "exe" or the rows exceed the
        /// domain's export limit, it returns whatever SendReportRequest returns instead.
        /// </summary>
        public async Task<string> GetUserScormLogDataReport(string UserCode, ClsUserScormLogFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before serializing so that the JSON stored in ReportFilters
                    // names the procedure to run later. The category string passed with it is
                    // "DeviceInfo", the same as in the over-limit branch below.
                    ObjReportFilters.procName = "[API].[GetUserScormLogDataReport]";
                    // The whole filter object is serialized into its own ReportFilters property,
                    // including procName and whatever ReportFilters held before.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                }
                else
                {
                    // Each parameter name must match the stored procedure's signature. DomainID is
                    // sent as Int64, and every other filter, including the log date range, is sent
                    // as a string.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@LogDateRange", ObjReportFilters.LogDateRange, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(objParam);

                    // The helper is built with the "replication" key, as it is for every direct
                    // query in this file.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // The full report is fetched before the limit is known, and Task.Run moves the
                    // synchronous ExecuteDataTable off the calling thread.
                    DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserScormLogDataReport]", paramCol, CommandType.StoredProcedure));
                    long ReportsWorksheetRowCount = Result.Rows.Count;
                    long ExportDataMaxRowLimit = await GetReportRowCount(ObjReportFilters.DomainID);
                    // The comparison is strict: with a limit of 5000, 5000 rows are returned
                    // inline and 5001 rows are deferred. When deferred, the rows already fetched
                    // are discarded.
                    if (ReportsWorksheetRowCount > ExportDataMaxRowLimit)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.procName = "[API].[GetUserScormLogDataReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "DeviceInfo", ObjReportFilters);
                    }
                    else
                    {
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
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
        #endregion

        #region GetAssessmentReports
        /// <summary>
        /// Maps the report name to one of four procedures. It then either defers the request to
        /// SendReportRequest under "ASSESSMENT" or runs the procedure directly and formats its
        /// result sets as JSON.
        /// </summary>
        public async Task<string> GetAssessmentReports(string UserCode, ClsAssessmentFilters ObjReportFilters)
        {
            try
            {
                // Stays empty when the result sets give nothing to format.
                string ObjResponse = "";
                // The manager variant is folded into the individual report, so it runs the same
                // procedure, receives @AuthorIDs and sends the rewritten name as @ReportName. A
                // null ReportName throws NullReferenceException here.
                if (ObjReportFilters.ReportName.ToUpper() == "MANAGERASSESSMENTINDIVIDUALREPORT")
                {
                    ObjReportFilters.ReportName = "ASSESSMENTINDIVIDUALREPORT";
                }
                // Every comparison upper-cases the name, so any casing matches. The chosen
                // procName is used both by the direct query and inside the serialized filters.
                if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[API].[UserAssessmentIndividualReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTQUESTIONATTEMPTREPORT")
                {
                    ObjReportFilters.procName = "[API].[UserAssessmentQuestionAttemptReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTORGANIZATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[AssessmentOrganizationReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTFEEDBACKREPORT")
                {
                    ObjReportFilters.procName = "[API].[AssessmentListForDownloadFeedbackReport]";
                }
                else
                {
                   // An unrecognised name stops the method before anything is queried or deferred,
                   // unlike GetLibraryReports, which returns an empty string in that case.
                   throw new ArgumentException("Unsupported assessment report name.", nameof(ObjReportFilters));
                }

                // Assessment reports have no row-limit check and are deferred only when
                // executeProcess is "exe".
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "ASSESSMENT", ObjReportFilters);
                }
                else
                {
                    // Score, attempt, duration, time-spent and overdue ranges are all sent as
                    // string From/To pairs, alongside the ID lists and date filters.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreDisplayType", ObjReportFilters.ScoreDisplayType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MinimumPassingFrom", ObjReportFilters.MinimumPassingFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MinimumPassingTo", ObjReportFilters.MinimumPassingTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssessmentLevel", ObjReportFilters.AssessmentLevel, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Catalogue", ObjReportFilters.Catalogue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssessmentMandatory", ObjReportFilters.AssessmentMandatory, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssessmentStatus", ObjReportFilters.AssessmentStatus, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssessmentSequence", ObjReportFilters.AssessmentSequence, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@StartDate", ObjReportFilters.StartDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TimeSpentFrom", ObjReportFilters.TimeSpentFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TimeSpentTo", ObjReportFilters.TimeSpentTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DurationFrom", ObjReportFilters.DurationFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DurationTo", ObjReportFilters.DurationTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreFrom", ObjReportFilters.ScoreFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ScoreTo", ObjReportFilters.ScoreTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AttemptsFrom", ObjReportFilters.AttemptsFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AttemptsTo", ObjReportFilters.AttemptsTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@NumberOfAttemptsFrom", ObjReportFilters.NumberofAttemptsFrom, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@NumberOfAttemptsTo", ObjReportFilters.NumberofAttemptsTo, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserAssessmentStatus", ObjReportFilters.UserAssessmentStatus, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objParam);
                    // Here @ExecuteProcess always carries a value other than "exe", since "exe"
                    // took the deferral branch above.
                    objParam = new DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(objParam);
                    // @AuthorIDs is added only for the individual report, including the folded
                    // manager variant. The other three procedures receive no such parameter.
                    if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTINDIVIDUALREPORT")
                    {
                        objParam = new DBParameter("@AuthorIDs", ObjReportFilters.AuthorIDs, DbType.String);
                        paramCol.Add(objParam);
                    }
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataSet is used because the number of result sets a procedure returns
                    // decides the formatting below.
                    DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // Question-attempt reports always go through QuestionAttemptReport. Otherwise,
                    // two or more tables go to JoinReportDataTable, and one table with rows is
                    // serialized directly. A single empty table or no tables leave the empty
                    // string; for example, one table with zero rows returns "".
                    if (ObjReportFilters.ReportName.ToUpper() == "ASSESSMENTQUESTIONATTEMPTREPORT")
                    {
                        if (Result != null)
                        {
                            ObjResponse = QuestionAttemptReport(Result);
                        }
                    }
                    else if (Result.Tables.Count > 1)
                    {
                        if (Result != null)
                        {
                            ObjResponse = JoinReportDataTable(Result);
                        }
                    }
                    else if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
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
        #endregion
        #region GetLibraryReports
        /// <summary>
        /// Runs the library individual or organization report, or defers it. An unrecognised report
        /// name returns an empty string without running or deferring anything.
        /// </summary>
        public async Task<string> GetLibraryReports(string UserCode, ClsLibraryReportFilters ObjReportFilters)
        {
            string ObjResponse = "";
            try
            {
                // Names are matched case-insensitively by upper-casing, and a null ReportName
                // throws NullReferenceException.
                if (ObjReportFilters.ReportName.ToUpper() == "LIBRARYINDIVIDUALREPORT")
                {
                    // procName is set before either branch so that the deferred filters JSON
                    // carries it. The direct path below calls the procedures by literal name
                    // instead.
                    ObjReportFilters.procName = "[API].[UserLibraryIndividualReport]";                }
                else if (ObjReportFilters.ReportName.ToUpper() == "LIBRARYORGANIZATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[LibraryOrganizationReport]";                }
                else
                {
                    return ObjResponse;
                }
                // Library deferral uses the "LIBRARY" category both here and in the over-limit
                // branch.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "LIBRARY", ObjReportFilters);
                }
                else
                {
                    // The same parameter collection is passed first to the counts procedure and
                    // then to the report procedure, so both see identical filters.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParam = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DocumentIDs", ObjReportFilters.DocumentIDs, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DocumentName", ObjReportFilters.DocumentName, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Level", ObjReportFilters.Level, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignmentType", ObjReportFilters.AssignmentType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DocumentFormat", ObjReportFilters.DocumentFormat, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DocumentType", ObjReportFilters.DocumentType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@DocumentStatus", ObjReportFilters.DocumentStatus, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@Keywords", ObjReportFilters.Keywords, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@VersionDateRange", ObjReportFilters.VersionDateRange, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@CreatedDateRange", ObjReportFilters.CreatedDateRange, DbType.String);
                    paramCol.Add(objParam);
                    // Version number, view/download and rating ranges are typed Int32, unlike the
                    // string-typed ranges in the assessment report.
                    objParam = new DBParameter("@VersionNoFrom", ObjReportFilters.VersionNoFrom, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@VersionNoTo", ObjReportFilters.VersionNoTo, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ViewOfDownloadFrom", ObjReportFilters.ViewOfDownloadFrom, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ViewOfDownloadTo", ObjReportFilters.ViewOfDownloadTo, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@RatingCountRangeFrom", ObjReportFilters.RatingCountRangeFrom, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@RatingCountRangeTo", ObjReportFilters.RatingCountRangeTo, DbType.Int32);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objParam);
                    objParam = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(objParam);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // The limit check runs a separate counts procedure on the calling thread,
                    // without Task.Run. It uses the number of rows that procedure returns, not any
                    // value inside them.
                    DataTable Count = objDBHelper.ExecuteDataTable("[API].[GetUserLibraryReportCounts]", paramCol, CommandType.StoredProcedure);
                    long ReportsWorksheetRowCount = Count.Rows.Count;
                    long ExportDataMaxRowLimit = await GetReportRowCount(ObjReportFilters.DomainID);
                    // The comparison is strict: with a limit of 200, a counts result of 200 rows
                    // runs the report inline, while 201 rows defers it.
                    if (ReportsWorksheetRowCount > ExportDataMaxRowLimit)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "LIBRARY", ObjReportFilters);
                    }
                    else
                    {
                        if (ObjReportFilters.ReportName.ToUpper() == "LIBRARYINDIVIDUALREPORT")
                        {
                            // The individual report is read as a DataSet and handed to AllReport
                            // with "Ref_User_ID" as the column name argument.
                            DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[UserLibraryIndividualReport]", paramCol, CommandType.StoredProcedure));
                            if (Result != null)
                            {
                                ObjResponse = await AllReport(Result, "Ref_User_ID");
                            }
                        }
                        else if (ObjReportFilters.ReportName.ToUpper() == "LIBRARYORGANIZATIONREPORT")
                        {
                            // The organization report reads a single table and serializes it as
                            // is.
                            DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[LibraryOrganizationReport]", paramCol, CommandType.StoredProcedure));
                            if (Result != null)
                            {
                                ObjResponse = JsonConvert.SerializeObject(Result);
                            }
                        }
                    }
                }
                // Returns the empty string when the selected report query yields null.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
