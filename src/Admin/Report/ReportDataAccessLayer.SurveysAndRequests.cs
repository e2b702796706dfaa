/*
 * Builds survey, survey-detail and learning-path reference reports from SQL Server stored
 * procedures, either returning them inline as JSON strings or queuing them as report requests.
 * Each report method checks executeProcess: "exe" serializes the filter object into its own
 * ReportFilters property and passes it to SendReportRequest, which stores it through
 * [API].[AddModifyReportRequest]. Any other value runs the report procedure directly. The
 * question-wise survey path also compares its result size with a per-domain limit from
 * GetReportRowCount and queues the request when the limit is passed. AllLIReport flattens a
 * three-table result into one JSON table, and the on-boarding variant pivots answer rows into
 * columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using System.Text.RegularExpressions;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Domain_Setting;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns the question-wise or employee on-boarding survey report as a JSON string. It can
        /// also return the result of SendReportRequest when the report is queued, or
        /// "NORECORDSFOUND" when the on-boarding data table is null.
        /// </summary>
        public async Task<string> GetSurveyQuestionWiseReport(string UserCode, SurveyQuestionWiseReportFilters ObjReportFilters)
        {
            
            MSSqlDBHelper objDBHelper;
            DBParameterCollection paramCol;
            try
            {
                string ObjResponse = "";
                // The report name is compared case-insensitively, and ReportName must not be null.
                // procName is set before either branch so that the serialized filters in a queued
                // request carry the procedure to run.
                if (ObjReportFilters.ReportName.ToUpper() == "EMPLOYEEONBOARDINGREPORT")
                {
                    ObjReportFilters.procName = "[API].[SurveyEmployeeOnboardingReport]";
                }
                else
                {
                    ObjReportFilters.procName = "[API].[SurveyQuestionWiseReport]";
                }
                
                // Only the exact, case-sensitive value "exe" queues the report without running it.
                // Any other value, including null, runs the query inline first.
                if(ObjReportFilters.executeProcess == "exe")
                {
                    // Serialization happens after procName is assigned, so the JSON stored with
                    // the request includes it along with every other filter property.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "AROGYASURVEY", ObjReportFilters);
                }
                else
                {
                    // Parameter names do not always match property names. @LanguageCode takes
                    // Ref_Language_ID, @SurveyName takes FormCode, @SurveyStatus takes StatusCode
                    // and @UserSurveyStatus takes status_Code, so keep this mapping when the
                    // procedure changes.
                    paramCol = new DBParameterCollection();
                    DBParameter col = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                    paramCol.Add(col);
                    col = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ReportType", ObjReportFilters.ReportType, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@LanguageCode", ObjReportFilters.Ref_Language_ID, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SurveyName", ObjReportFilters.FormCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SurveyStatus", ObjReportFilters.StatusCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@DueDateRange", ObjReportFilters.DueDateRange, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ExpiryDateRange", ObjReportFilters.ExpiryDateRange, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@LastAttemptDateRange", ObjReportFilters.LastAttemptDateRange, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@AssignedDateRange", ObjReportFilters.AssignedDateRange, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@UserSurveyStatus", ObjReportFilters.status_Code, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, System.Data.DbType.String);
                    paramCol.Add(col);

                    // This uses the default connection, while the detail-summary and learning-path
                    // reports read from the "replication" connection.
                    objDBHelper = new MSSqlDBHelper(_configuration);
                    // Task.Run moves the synchronous ExecuteDataSet call off the calling thread so
                    // the method can be awaited.
                    var Result = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure);
                    });
                    // The question-wise procedure must return at least three tables, because table
                    // 2 holds the detail rows that are counted and AllLIReport also reads tables 0
                    // and 1.
                    if (ObjReportFilters.ReportName.ToUpper() != "EMPLOYEEONBOARDINGREPORT")
                    {
                        if (Result.Tables[2] != null)
                        {
                            long reportrowcount;
                            var SurveyquestionReportRows = Result.Tables[2].Rows.Count;
                            // For example, a domain limit of 5000 with 6000 detail rows sends the
                            // request to the queue. With 5000 rows the report is built inline,
                            // because the test is strictly greater than.
                            reportrowcount = await GetReportRowCount(ObjReportFilters.DomainID);
                            if (SurveyquestionReportRows > reportrowcount)
                            {
                                ObjResponse = "EXCEEDED";
                                // The filters are serialized again here, so the queued request can
                                // rerun the same query that produced the oversized result.
                                ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                                ObjResponse = await SendReportRequest(UserCode, "AROGYASURVEY", ObjReportFilters);
                            }
                            else
                            {
                                // "Ref_User_ID" is passed as primaryColumnName, which AllLIReport
                                // leaves out of the output columns.
                                ObjResponse = await AllLIReport(Result, "Ref_User_ID");
                            }
                        }
                        else
                        {
                            ObjResponse = await AllLIReport(Result, "Ref_User_ID");
                        }
                    }
                    else
                    {
                        // For the on-boarding report, table 0 holds one row per user and enquiry.
                        // Table 1 holds answer rows with ColumnName, Ref_User_ID, EnquiryNo and
                        // "Answer 1" columns.
                        if (Result.Tables[0] != null)
                        {
                            var EmployeeOnBoardingRows = Result.Tables[0].Rows.Count;
                            long reportrowcount = await GetReportRowCount(ObjReportFilters.DomainID);
                            // The limit here is measured on table 0, the rows that become the
                            // output, and not on the answer rows.
                            if (EmployeeOnBoardingRows > reportrowcount)
                            {
                                ObjResponse = "EXCEEDED";
                                ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                                ObjResponse = await SendReportRequest(UserCode, "AROGYASURVEY", ObjReportFilters);
                            }
                            else
                            {

                                // One string column is added per distinct ColumnName. The Contains
                                // check skips names that already exist, so a repeated name, or one
                                // equal to a base column, is not added twice and
                                // DataColumnCollection.Add does not throw.
                                foreach (DataRow dr in Result.Tables[1].Rows)
                                {
                                    if (!Result.Tables[0].Columns.Contains(Convert.ToString(dr["ColumnName"])))
                                    {
                                        Result.Tables[0].Columns.Add(Convert.ToString(dr["ColumnName"]));
                                    }
                                }
                                // Each base row is compared with every answer row, so the cost
                                // grows as rows times answers. A match needs equal Ref_User_ID and
                                // EnquiryNo compared as strings, and a later answer with the same
                                // ColumnName overwrites an earlier one.
                                foreach (DataRow dr in Result.Tables[0].Rows)
                                {


                                    foreach (DataRow dascv in Result.Tables[1].Rows)
                                    {
                                        if (Convert.ToString(dr["Ref_User_ID"]) == Convert.ToString(dascv["Ref_User_ID"]) && Convert.ToString(dr["EnquiryNo"]) == Convert.ToString(dascv["EnquiryNo"]))
                                        {
                                            // For example, an answer row (Ref_User_ID 7, EnquiryNo
                                            // E1, ColumnName "Q1", Answer 1 "Yes") writes "Yes"
                                            // into the Q1 cell of the base row for user 7 and
                                            // enquiry E1.
                                            dr[Convert.ToString(dascv["ColumnName"])] = Convert.ToString(dascv["Answer 1"]);

                                        }
                                    }
                                }

                            // Ref_User_ID is needed for the match above but is dropped from the
                            // JSON. This runs on the inline path only, so the queued response
                            // stands, and the column must be removed only after matching.
                            string columnName = "Ref_User_ID";
                            if (Result.Tables[0].Columns.Contains(columnName))
                            {
                                Result.Tables[0].Columns.Remove(columnName);
                            }
                            // An empty table 0 serializes to "[]" here and not to
                            // "NORECORDSFOUND".
                            ObjResponse = JsonConvert.SerializeObject(Result.Tables[0]);
                            }
                        }
                        else
                        {
                            ObjResponse = "NORECORDSFOUND";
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
        /// Reads the domain's txtReportRowCount switch and returns it as the maximum number of rows
        /// a report may return inline.
        /// </summary>
        public async Task<long> GetReportRowCount(long domainID)
        {
            try
            {
                // A separate ReportDataAccessLayer is created for the lookup and disposed when the
                // using block ends.
                using (ReportDataAccessLayer ObjprojectDa = new ReportDataAccessLayer(_configuration))
                {
                    // Task.Run unwraps the Task<string> returned by GetDomainSwitchValue, and
                    // Convert.ToInt64 parses that string.
                    return Convert.ToInt64(await Task.Run(() =>
                    {
                        return ObjprojectDa.GetDomainSwitchValue(domainID, "txtReportRowCount");
                    }));
                }
            }
            catch(Exception ex)
            {
                // Any failure yields a default of 10000. This includes an empty or non-numeric
                // switch value, which Convert.ToInt64 cannot parse, and a failed lookup.
                return 10000;
            }
            

        }

        /// <summary>
        /// Flattens the three tables of ds into JSON rows. Table 0 supplies the base user columns,
        /// with the user ID in its first column. Table 1 supplies user-field rows keyed by
        /// MasterName. Table 2 supplies detail rows. The output has one row per detail row.
        /// </summary>
        public async Task<string> AllLIReport(DataSet ds, string primaryColumnName)
        {
            JArray Result = new JArray();
            DataTable dtReport = new DataTable();
            dtReport.Clear();

            // The position of the user ID in EmployeeBaseColumn[0] matters, because the filters
            // below read the ID from that column.
            string[] EmployeeBaseColumn = ds.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            string[] ExtendedColumn = ds.Tables[2].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

            // Base columns come first in the output, in table order, without Ref_User_ID.
            for (int i = 0; i < EmployeeBaseColumn.Length; i++)
            {
                if (EmployeeBaseColumn[i].ToString() != "Ref_User_ID")
                {
                    dtReport.Columns.Add(EmployeeBaseColumn[i].ToString());
                }
            }
            DataView dvdf = new DataView(ds.Tables[1]);

            // ToTable(true, "MasterName") keeps only distinct master names, so each user field
            // becomes one column even when many users have it.
            for (int i = 0; i < dvdf.ToTable(true, "MasterName").Rows.Count; i++)
            {
                dtReport.Columns.Add(dvdf.ToTable(true, "MasterName").Rows[i]["MasterName"].ToString());
            }

            // Detail columns are added last, leaving out the ID columns listed here and the column
            // named by primaryColumnName.
            for (int i = 0; i < ExtendedColumn.Length; i++)
            {
                if (ExtendedColumn[i].ToString() != "Ref_User_ID" && ExtendedColumn[i].ToString() != primaryColumnName && ExtendedColumn[i].ToString() != "User_Code" && ExtendedColumn[i].ToString() != "Ref_LP_IR_ID" && ExtendedColumn[i].ToString() != "Step_LP_ID" && ExtendedColumn[i].ToString() != "Ref_LP_SR_ID"
                    && ExtendedColumn[i].ToString() != "Ref_LP_OR_ID")
                {
                    dtReport.Columns.Add(ExtendedColumn[i].ToString());
                }
            }

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The base row's ID is parsed as Int64 before being put into the Select
                // expression, so the filter is a numeric comparison. A non-numeric or empty first
                // column throws FormatException.
                DataRow[] filteredRows = ds.Tables[2].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][EmployeeBaseColumn[0]].ToString()).ToString());
                DataRow[] filteredUserFeildRows = ds.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][EmployeeBaseColumn[0]].ToString()).ToString());

                // A user with three detail rows produces three output rows that repeat the same
                // base and user-field values. A user with no detail rows produces none.
                foreach (DataRow dr in filteredRows)
                {
                    JObject analtyicModule = new JObject();
                    var row = dtReport.NewRow();


                    for (int j = 0; j < EmployeeBaseColumn.Length; j++)
                    {
                        if (EmployeeBaseColumn[j].ToString() != "Ref_User_ID")
                        {
                            // Empty base values are shown as "-".
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][EmployeeBaseColumn[j].ToString()].ToString()))
                            {
                                row[EmployeeBaseColumn[j].ToString()] = ds.Tables[0].Rows[i][EmployeeBaseColumn[j].ToString()].ToString();
                            }
                            else
                            {
                                row[EmployeeBaseColumn[j].ToString()] = "-";
                            }
                        }
                    }

                    // Each user-field row gives its item at position 1 as the value and its item
                    // at position 2 as the target column name. An empty value becomes "NA", so the
                    // procedure's column order for table 1 must stay fixed.
                    foreach (DataRow drUserFeild in filteredUserFeildRows)
                    {
                        for (int j = 0; j < drUserFeild.ItemArray.Length; j++)
                        {
                            if (drUserFeild.ItemArray[1].ToString() != "" && drUserFeild.ItemArray[1].ToString() != null)
                            {

                                row[drUserFeild.ItemArray[2].ToString()] = drUserFeild.ItemArray[1].ToString();
                            }
                            else
                            {
                                row[drUserFeild.ItemArray[2].ToString()] = "NA";
                            }

                        }

                    }

                    // ExtendedColumn and dr both come from table 2, so index j selects the same
                    // column in each.
                    for (int j = 0; j < dr.ItemArray.Length; j++)
                    {
                        if (ExtendedColumn[j].ToString() != "Ref_User_ID" && ExtendedColumn[j].ToString() != primaryColumnName && ExtendedColumn[j].ToString() != "Ref_LP_IR_ID" && ExtendedColumn[j].ToString() != "Step_LP_ID" && ExtendedColumn[j].ToString() != "Ref_LP_SR_ID"
                            && ExtendedColumn[j].ToString() != "Ref_LP_OR_ID")
                        {
                            if (!string.IsNullOrEmpty(dr[j].ToString()))
                            {
                                // Line breaks are flattened. For example, "line1\r\nline2" becomes
                                // "line1 | line2", and a lone "\n" is replaced in the same way.
                                row[ExtendedColumn[j]] = Regex.Replace(dr[j].ToString(), @"\r\n?|\n", " | ");
                            }
                            else
                            {
                                row[ExtendedColumn[j]] = "-";
                            }
                        }
                    }


                    // Any cell still empty becomes "-", because unset cells hold DBNull and print
                    // as "". This covers a master-name column with no matching user-field row for
                    // the user.
                    for (int h = 0; h < dtReport.Columns.Count; h++)
                    {
                        if (row[dtReport.Columns[h].ToString()].ToString() == "") {
                            row[dtReport.Columns[h].ToString()] = "-";

                            }
                    }

                    dtReport.Rows.Add(row);
                }
            }

            DataTable Final = new DataTable();
            // Json.NET writes the DataTable as an array of objects keyed by column name, and an
            // empty table gives "[]".
            string strReport = JsonConvert.SerializeObject(await Task.Run(() => { return dtReport; }));

            return strReport;

        }

        /// <summary>
        /// Returns the scalar from [dbo].[GetDomainSwitchValue] for the domain and switch name as a
        /// string. Convert.ToString turns a null or DBNull result into an empty string.
        /// </summary>
        public async Task<string> GetDomainSwitchValue(Int64 DomainID, string SwitchName)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter col = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(col);
                col = new DBParameter("@Label_Control_Name", SwitchName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(col);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteScalar("[dbo].[GetDomainSwitchValue]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                return Convert.ToString(Result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the survey detail summary as JSON, a queued-request result, or "NORECORDSFOUND".
        /// </summary>
        public async Task<string> GetSurveyDetailSummeryReport(string UserCode, ClsSurveyDetailSummeryFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set only on the queued path, because the inline path below names
                    // the procedure directly.
                    ObjReportFilters.procName = "[API].[USP_SurveyDetailSummeryReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "SURVEY", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter col = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                    paramCol.Add(col);
                    col = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ReportName", ObjReportFilters.ReportName, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ReportType", ObjReportFilters.ReportType, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@FormTypeName", ObjReportFilters.FormTypeName, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@FormCode", ObjReportFilters.FormCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@FormVersionCode", ObjReportFilters.FormVersionCode, System.Data.DbType.String);
                    paramCol.Add(col);

                    // The "replication" argument selects a different connection from the one used
                    // by SendReportRequest.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    DomainSettingDataAccessLayer ObjdomainsettingDLL = new DomainSettingDataAccessLayer(_configuration);
                    long S = 0;


                    // S holds the first txtReportRowCount setting's SwitchOptions for the domain,
                    // or 0 when the domain has no such setting. A non-numeric SwitchOptions makes
                    // Convert.ToInt64 throw, and the exception is rethrown below.
                    if (ObjdomainsettingDLL.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        S = Convert.ToInt64(ObjdomainsettingDLL.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[USP_SurveyDetailSummeryReport]", paramCol, CommandType.StoredProcedure); });

                    // A null table and a table with zero rows both return "NORECORDSFOUND".
                    if (Result != null)
                    {
                        if (Result.Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            ObjResponse = JsonConvert.SerializeObject(Result);
                        }
                        // A serialized empty array is also mapped to "NORECORDSFOUND".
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
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores a report request through [API].[AddModifyReportRequest] and returns the
        /// procedure's scalar result as a string, which is empty when the result is null.
        /// </summary>
        public async Task<string> SendReportRequest(string UserCode, string ModuleName, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter col = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(col);
                col = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(col);
                // ModuleName tags the request, with callers passing "AROGYASURVEY", "SURVEY" or
                // "LEARNINGPATH".
                col = new DBParameter("@ModuleName", ModuleName, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@SchedulerName", ObjReportFilters.SchedulerName, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@SchedulerInfo", ObjReportFilters.SchedulerInfo, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@ReportName", ObjReportFilters.ReportName, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@Frequency", ObjReportFilters.Frequency, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@Occurs_At", ObjReportFilters.OccursAt, System.Data.DbType.String);
                paramCol.Add(col);
                // ReportFilters must already hold the serialized filters, which each caller sets
                // just before this call.
                col = new DBParameter("@ReportFilters", ObjReportFilters.ReportFilters, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@SearchCriteria", ObjReportFilters.SearchCriteria, System.Data.DbType.String);
                paramCol.Add(col);
                // SearchBy and SearchValue are stored as @RequestFilter and @RequestFilterValue.
                col = new DBParameter("@RequestFilter", ObjReportFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@RequestFilterValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(col);
                col = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(col);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Data = await Task.Run(() =>
                { return objDBHelper.ExecuteScalar("[API].[AddModifyReportRequest]", paramCol, CommandType.StoredProcedure); });

                return Convert.ToString(Data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the learning-path reference report as JSON, or the queued-request result when
        /// executeProcess is "exe".
        /// </summary>
        public async Task<string> GetLearningPathReferenceReport(string UserCode, ClsLPReferenceReportFilter ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if(ObjReportFilters.executeProcess == "exe")
                {
                    // The procedure name is stored on the filters before they are serialized, so
                    // the queued request names the procedure to run.
                    ObjReportFilters.procName = "[API].[GetLearningPathReferenceReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest (UserCode, "LEARNINGPATH", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter col = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                    paramCol.Add(col);
                    col = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@DocumentIDs", ObjReportFilters.DocumentIDs, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, System.Data.DbType.String);
                    paramCol.Add(col);


                    col = new DBParameter("@ReferenceAttached", ObjReportFilters.ReferenceAttached, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ReferenceOrDocument", ObjReportFilters.ReferenceOrDocument, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ViewAndDownload", ObjReportFilters.ViewAndDownload, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ViewAndDownloadCount", ObjReportFilters.ViewAndDownloadCount, System.Data.DbType.String);
                    paramCol.Add(col);
                    col = new DBParameter("@ActiveFlag", ObjReportFilters.ActiveFlag, System.Data.DbType.String);
                    paramCol.Add(col);

                    // The report reads through the "replication" connection, as the detail-summary
                    // report does.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    var Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetLearningPathReferenceReport]", paramCol, System.Data.CommandType.StoredProcedure); });
                    // A null result leaves the response as an empty string, and a table with no
                    // rows serializes to "[]", since this method has no "NORECORDSFOUND" case.
                    if (Result != null)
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

    }


}
