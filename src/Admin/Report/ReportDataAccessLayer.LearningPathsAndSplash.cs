/*
 * Builds admin reports for learning paths, splash items, coupon codes and
 * attribute-to-learning-object mappings, either by running a stored procedure now and returning
 * its rows as JSON, or by queuing the request through SendReportRequest when executeProcess is
 * "exe". Each public method chooses a stored procedure, stores its name in the filter object's
 * procName, and for queued requests serializes the whole filter object into ReportFilters before
 * handing it over, so procName must be set first. Inline runs build a DBParameterCollection from
 * the filter fields and execute through MSSqlDBHelper. The splash and coupon reports compare a
 * result set's row count with GetReportRowCount for the domain and queue the report instead when
 * the count is larger. JoinReportDataTable flattens a two-table learning path result into one JSON
 * table.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Microsoft.VisualBasic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Admin.AssignmentManagement;
using System.Text.Json;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    /// <summary>
    /// Data access layer for report
    /// </summary> 
    public partial class ReportDataAccessLayer : IDisposable
    {

        /// <summary>
        /// Picks the learning path procedure from ReportName, then either queues the request or
        /// runs the procedure on the "replication" connection. Inline results come back as JSON:
        /// joined through JoinReportDataTable when two or more tables return, the first table alone
        /// when it is the only one and has rows, and "" otherwise. A null ReportName throws
        /// NullReferenceException at the first comparison.
        /// </summary>
        public async Task<string> GetLearningPathReports(string UserCode, ClsLearningPathFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // The manager variant is renamed before procedure selection, so it runs the
                // summary procedure. The new name is also what is sent as @ReportName and what is
                // checked for @CouponCode below.
                if (ObjReportFilters.ReportName.ToString().ToUpper() == "MANAGERLEARNINGPATHINDIVIDUALREPORT")
                {
                    ObjReportFilters.ReportName = "LEARNINGPATHSUMMARYREPORT";
                }

                // A non-empty PathIDs overrides LearningPathIDs. Null or "" leaves LearningPathIDs
                // as the caller set it, and that value reaches @LearningPathIDs and the queued
                // JSON.
                if (ObjReportFilters.PathIDs != null && ObjReportFilters.PathIDs != "")
                {
                    ObjReportFilters.LearningPathIDs = ObjReportFilters.PathIDs;
                }

                // Names are compared after ToUpper, so "LearningPathSummaryReport" and
                // "learningpathsummaryreport" both select the summary procedure.
                if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathIndividualReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHSUMMARYREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathSummaryReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHPROBATIONARYREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathProbationaryReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHCOMPREHENSIVEREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathComprehensiveReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHORGREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathOrgReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "LEARNINGPATHFEEDBACKREPORT")
                {
                    ObjReportFilters.procName = "[API].[LearningPathListForDownloadFeedbackReport]";
                }
                else if (ObjReportFilters.ReportName.ToString().ToUpper() == "USERLEARNINGPATHDETAILREPORT")
                {
                    ObjReportFilters.procName = "[dbo].[UserLearningPathDetailReport]";
                }
                else
                {
                    // Fallback: ReportName may itself be one of these procedure names, compared
                    // ignoring case, and the stored spelling is then used. For example
                    // "[DBO].[USERLEARNINGPATHORGREPORT]" becomes
                    // "[dbo].[UserLearningPathOrgReport]". Any other name throws
                    // ArgumentException, so nothing is queued or run.
                    string[] learningPathProcNames =
                    {
                        "[dbo].[UserLearningPathIndividualReport]",
                        "[dbo].[UserLearningPathSummaryReport]",
                        "[dbo].[UserLearningPathProbationaryReport]",
                        "[dbo].[UserLearningPathComprehensiveReport]",
                        "[dbo].[UserLearningPathOrgReport]",
                        "[API].[LearningPathListForDownloadFeedbackReport]",
                        "[dbo].[UserLearningPathDetailReport]"
                    };
                    ObjReportFilters.procName = learningPathProcNames.FirstOrDefault(p => string.Equals(p, ObjReportFilters.ReportName, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("Unknown learning path report: " + ObjReportFilters.ReportName);
                }

                // The snapshot is taken after procName and LearningPathIDs are set, so it carries
                // both. The ReportFilters property inside that snapshot still holds its earlier
                // value, because the assignment happens only after serialization finishes.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "LEARNINGPATH", ObjReportFilters);
                }
                else
                {
                    // Every learning path procedure receives this same parameter set. Only the
                    // summary report adds @CouponCode.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@Level", ObjReportFilters.Level, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserLPStatus", ObjReportFilters.UserLPStatus, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@LastAccessedDate", ObjReportFilters.LastAccessedDate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@DueDate", ObjReportFilters.DueDate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@StepsFrom", ObjReportFilters.StepsFrom, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@StepsTo", ObjReportFilters.StepsTo, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ManagerFeedback", ObjReportFilters.MangerFeedback, DbType.String);
                    paramCol.Add(param);

                    // The overdue and version bounds are typed Int32, while the date filters above
                    // are passed as plain strings.
                    param = new DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, DbType.Int32);
                    paramCol.Add(param);

                    param = new DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, DbType.Int32);
                    paramCol.Add(param);

                    param = new DBParameter("@VersionNoFrom", ObjReportFilters.VersionNoFrom, DbType.Int32);
                    paramCol.Add(param);

                    param = new DBParameter("@VersionNoTo ", ObjReportFilters.VersionNoTo, DbType.Int32);
                    paramCol.Add(param);

                    param = new DBParameter("@Rating", ObjReportFilters.Rating, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@Catalouge", ObjReportFilters.Catalouge, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@Certificate", ObjReportFilters.Certificate, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@IsMandatory", ObjReportFilters.IsMandatory, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, DbType.String);
                    paramCol.Add(param);

                    // @UserCode comes from the method argument, not from the filter object.
                    param = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    // Because of the rename at the top, both LEARNINGPATHSUMMARYREPORT and
                    // MANAGERLEARNINGPATHINDIVIDUALREPORT requests send @CouponCode.
                    if (ObjReportFilters.ReportName.ToUpper() == "LEARNINGPATHSUMMARYREPORT")
                    {
                        param = new DBParameter("@CouponCode", ObjReportFilters.CouponCode, DbType.String);
                        paramCol.Add(param);
                    }

                    var objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // Task.Run moves the synchronous ExecuteDataSet call onto the thread pool, so
                    // the awaiting caller is not blocked while the procedure runs.
                    var excelDataSet = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure));
                    // Two or more tables are treated as a summary table plus a detail table, which
                    // JoinReportDataTable merges. It reads only the first two tables.
                    if (excelDataSet.Tables.Count > 1)
                    {
                        if (excelDataSet != null)
                        {
                            ObjResponse = JoinReportDataTable(excelDataSet);
                        }
                    }
                    else if (excelDataSet.Tables.Count > 0 && excelDataSet.Tables[0].Rows.Count > 0)
                    {
                        ObjResponse = JsonConvert.SerializeObject(excelDataSet.Tables[0]);
                    }
                }
                return ObjResponse;
            }
            catch (Exception e)
            {
                // Errors, including the ArgumentException for an unknown name, reach the caller;
                // nothing is handled here.
                throw e;
            }
        }

        /// <summary>
        /// Merges Tables[0] (summary) with Tables[1] (detail) into one table and returns it as
        /// JSON. Each summary row is matched to detail rows through Ref_User_ID. Columns whose
        /// names contain "Ref_" or "_ID" are left out of the output, and empty or DBNull values
        /// become "-".
        /// </summary>
        public string JoinReportDataTable(DataSet ReportData)
        {
            try
            {
                // Output columns are untyped strings. Detail columns are added first and summary
                // columns after them, which fixes the property order in the JSON.
                DataTable summarytbl = new DataTable();

                var sumarydt = ReportData.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
                var detaildt = ReportData.Tables[1].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

                for (int i = 0; i < detaildt.Length; i++)
                {
                    // The test is a case-sensitive substring match. "Ref_User_ID" and "Course_IDs"
                    // are skipped, while "UserId" is kept. A kept column name that appears in both
                    // tables makes Columns.Add throw DuplicateNameException.
                    if (!detaildt[i].ToString().Contains("Ref_") && !detaildt[i].ToString().Contains("_ID"))
                    {
                        summarytbl.Columns.Add(detaildt[i].ToString());
                    }
                }

                for (int i = 0; i < sumarydt.Length; i++)
                {
                    if (!sumarydt[i].ToString().Contains("Ref_") && !sumarydt[i].ToString().Contains("_ID"))
                    {
                        summarytbl.Columns.Add(sumarydt[i].ToString());
                    }
                }

                for (int j = 0; j < ReportData.Tables[0].Rows.Count; j++)
                {
                    DataRow Dr = summarytbl.NewRow();
                    // Builds a DataTable.Select filter from the first summary column, so a value
                    // "42" gives "Ref_User_ID=42". Convert.ToInt64 throws FormatException when
                    // that value is empty or not numeric, which ends the whole report.
                    var Rows = ReportData.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ReportData.Tables[0].Rows[j][sumarydt[0]].ToString()));
                    // When several detail rows match, each writes into the same output cells, so
                    // only the last matching row's values remain. With no match, the detail cells
                    // stay DBNull and serialize as null.
                    foreach (var rw in Rows)
                    {
                        // k indexes both rw and detaildt; they line up because rw came from
                        // Tables[1].
                        for (int k = 0; k < rw.ItemArray.Length; k++)
                        {
                            if (!detaildt[k].ToString().Contains("_ID") && !detaildt[k].ToString().Contains("Ref_"))
                            {
                                if (!string.IsNullOrEmpty(rw[k].ToString()))
                                {
                                    // Line breaks of any style become " | ", so "Line1\r\nLine2"
                                    // is written as "Line1 | Line2" and each cell stays on one
                                    // line.
                                    Dr[detaildt[k]] = Regex.Replace(rw[k].ToString(), @"\r\n?|\n", " | ");
                                }
                                else
                                {
                                    Dr[detaildt[k]] = "-";
                                }
                            }
                        }
                    }

                    // Summary values are copied as text, without the line-break replacement
                    // applied to detail values.
                    for (int l = 0; l < sumarydt.Length; l++)
                    {
                        if (!sumarydt[l].ToString().Contains("_ID") && !sumarydt[l].ToString().Contains("Ref_"))
                        {
                            if (!string.IsNullOrEmpty(ReportData.Tables[0].Rows[j][sumarydt[l].ToString()].ToString()))
                            {
                                Dr[sumarydt[l].ToString()] = ReportData.Tables[0].Rows[j][sumarydt[l].ToString()].ToString();
                            }
                            else
                            {
                                Dr[sumarydt[l].ToString()] = "-";
                            }
                        }
                    }
                    summarytbl.Rows.Add(Dr);
                }
                // Newtonsoft serializes a DataTable as an array of objects, one per row, keyed by
                // column name.
                var res = JsonConvert.SerializeObject(summarytbl);
                return res;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Runs or queues a splash report. ReportName must match one of the three names exactly as
        /// spelled here, ignoring case. An unmatched name returns "" without running or queuing
        /// anything.
        /// </summary>
        public async Task<string> GetSplashReports(string UserCode, ClsSplashFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.ReportName.ToUpper() == "SPLASHINDIVIDUALRREPORT")
                {
                    ObjReportFilters.procName = "[API].[SplashIndividualReport]";
                }
                else if(ObjReportFilters.ReportName.ToUpper() == "SPLASHSUMMARYREPORT")
                {
                    ObjReportFilters.procName = "[API].[SplashSummaryReport]";
                }
                else if(ObjReportFilters.ReportName.ToUpper() == "SPLASHORGREPORT")
                {
                    ObjReportFilters.procName = "[API].[SplashOrgReport]";
                }
                else
                {
                    return ObjResponse;
                }

                // Queued splash requests carry the procName chosen above.
                if(ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "SPLASH", ObjReportFilters);
                }
                else
                {
                    // Splash procedures get a smaller parameter set than learning paths, with user
                    // field and splash attribute filters. @ReportName carries the caller's casing,
                    // not the upper-cased form.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SplashName", ObjReportFilters.SplashName, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SplashType", ObjReportFilters.SplashType, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SplashUploadType", ObjReportFilters.SplashUploadType, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SplashStatus", ObjReportFilters.SplashStatus, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@FrequencyType", ObjReportFilters.FrequencyType, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(param);

                    // Inline runs dispatch on ReportName again and call each procedure by a
                    // literal name that matches the procName chosen above.
                    var objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    if (ObjReportFilters.ReportName.ToUpper() == "SPLASHINDIVIDUALRREPORT")
                    {
                        // This runs synchronously on the calling thread, unlike the learning path
                        // and coupon inline paths.
                        var Result = objDBHelper.ExecuteDataSet("[API].[SplashIndividualReport]", paramCol, CommandType.StoredProcedure);
                        // The procedure must return at least three result sets, because indexing
                        // Tables[2] throws IndexOutOfRangeException otherwise. The third table's
                        // row count decides whether the data is returned now or the report is
                        // queued.
                        if (Result.Tables[2] != null)
                        {
                            var count = Result.Tables[2].Rows.Count;
                            long getcount = await GetReportRowCount(ObjReportFilters.DomainID);
                            // Over the limit, the report is queued, and SendReportRequest's result
                            // replaces the "EXCEEDED" value just assigned. With a limit of 5000,
                            // for example, 5001 rows are queued and 5000 rows go to AllReport with
                            // "Ref_Splash_ID".
                            if (count > getcount)
                            {
                                ObjResponse = "EXCEEDED";
                                ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                                ObjResponse = await SendReportRequest(UserCode, "SPLASH", ObjReportFilters);
                            }
                            else
                            {
                                ObjResponse = await AllReport(Result, "Ref_Splash_ID");
                            }
                        }
                        else
                        {
                            ObjResponse = await AllReport(Result, "Ref_Splash_ID");
                        }
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "SPLASHSUMMARYREPORT")
                    {
                        // Uses the same count check and queue fallback as the individual report,
                        // against the summary procedure.
                        var Result = objDBHelper.ExecuteDataSet("[API].[SplashSummaryReport]", paramCol, CommandType.StoredProcedure);
                        if (Result.Tables[2] != null)
                        {
                            var count = Result.Tables[2].Rows.Count;
                            long getcount = await GetReportRowCount(ObjReportFilters.DomainID);
                            if (count > getcount)
                            {
                                ObjResponse = "EXCEEDED";
                                ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                                ObjResponse = await SendReportRequest(UserCode, "SPLASH", ObjReportFilters);
                            }
                            else
                            {
                                ObjResponse = await AllReport(Result, "Ref_Splash_ID");
                            }
                        }
                        else
                        {
                            ObjResponse = await AllReport(Result, "Ref_Splash_ID");
                        }
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "SPLASHORGREPORT")
                    {
                        // The org report returns one table and skips the row limit check. A
                        // non-null table is serialized even when empty, giving "[]", while null
                        // leaves "".
                        var Result = objDBHelper.ExecuteDataTable("[API].[SplashOrgReport]", paramCol, CommandType.StoredProcedure);
                        if (Result != null)
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Queues the coupon code summary report or runs it inline. Inline, a separate counts
        /// procedure runs first, and its row count is compared with GetReportRowCount for the
        /// domain to choose between queuing and running the summary procedure now. There is no
        /// dispatch on report name here.
        /// </summary>
        public async Task<string> GetCouponCodeSummaryReport(string UserCode, ClsCouponReportFilter ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before serialization so the queued JSON names the summary
                    // procedure.
                    ObjReportFilters.procName = "[API].[GetCouponCodeSummaryReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "COUPONCODE", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@StartDateTime", ObjReportFilters.StartDateTime, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@EndDateTime", ObjReportFilters.EndDateTime, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ExpireInDays", ObjReportFilters.ExpireInDays, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@AudienceCount", ObjReportFilters.AudienceCount, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@OneTime", ObjReportFilters.OneTime, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ActiveFlag", ObjReportFilters.ActiveFlag, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                    paramCol.Add(param);

                    var objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    // The counts procedure receives the same parameter collection as the summary
                    // procedure below. Only its row count is used.
                    var Result = objDBHelper.ExecuteDataTable("[API].[GetUserCouponCodeReportCounts]", paramCol, CommandType.StoredProcedure);
                    var count = Result.Rows.Count;
                    long getcount = await GetReportRowCount(ObjReportFilters.DomainID);
                    // Over the limit, the report is queued with procName set here, because the
                    // inline path does not set it otherwise. The value returned is
                    // SendReportRequest's, not "EXCEEDED".
                    if (count > getcount)
                    {
                        ObjResponse = "EXCEEDED";
                        ObjReportFilters.procName = "[API].[GetCouponCodeSummaryReport]";
                        ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                        ObjResponse = await SendReportRequest(UserCode, "COUPONCODE", ObjReportFilters);
                    }
                    else
                    {
                        // The full summary procedure runs only under the limit, as a DataSet on
                        // the thread pool, and AllReport receives it with "Ref_User_ID".
                        var excelDataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCouponCodeSummaryReport]", paramCol, CommandType.StoredProcedure));
                        if (excelDataSet != null)
                        {
                            // A null DataSet skips AllReport and leaves the response as "".
                            ObjResponse = await AllReport(excelDataSet, "Ref_User_ID");
                        }
                    }
                }
                return ObjResponse;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Queues or runs the attribute to learning object mapping report. Inline, it uses
        /// MSSqlDBHelper's constructor without a connection name, unlike the other reports here. It
        /// returns "NORECORDSFOUND" instead of "" or "[]" when there is nothing to show.
        /// </summary>
        public async Task<string> GetAttributeLearningObjectMappingReport(string userCode, ClsCommonReportFilters objReportFilters)
        {
            string lstResult = "";
            try
            {
                if (objReportFilters.executeProcess == "exe")
                {
                    objReportFilters.procName = "[API].[USP_Report_AttributeLearningObjectMapping]";
                    objReportFilters.ReportFilters = JsonConvert.SerializeObject(objReportFilters);
                    // Queued under the "LEARNINGPATH" category, the same one
                    // GetLearningPathReports uses, with procName carried in the serialized
                    // filters.
                    lstResult = await SendReportRequest(userCode, "LEARNINGPATH", objReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter param = new DBParameter("@Ref_Domain_ID", objReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DBParameter("@UserCode", userCode, DbType.String);
                    paramCol.Add(param);

                    param = new DBParameter("@SearchValue", objReportFilters.SearchValue, DbType.String);
                    paramCol.Add(param);

                    var objDBHelper = new MSSqlDBHelper(_configuration);
                    var dataTablelstResult = objDBHelper.ExecuteDataTable("[API].[USP_Report_AttributeLearningObjectMapping]", paramCol, CommandType.StoredProcedure);

                    // A null table, zero rows and an empty JSON array all map to "NORECORDSFOUND",
                    // so callers test for that one value.
                    if (dataTablelstResult is not null)
                    {
                        if (dataTablelstResult.Rows.Count == 0)
                        {
                            lstResult = "NORECORDSFOUND";
                        }
                        else
                        {
                            lstResult = JsonConvert.SerializeObject(dataTablelstResult);
                        }
                        if (lstResult == "[]")
                        {
                            lstResult = "NORECORDSFOUND";
                        }
                    }
                    else
                    {
                        lstResult = "NORECORDSFOUND";
                    }
                }
            }
            catch
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
            return lstResult;
        }
    }
}
