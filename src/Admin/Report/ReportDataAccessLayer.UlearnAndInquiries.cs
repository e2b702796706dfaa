/*
 * Flattens report data returned by SQL Server stored procedures into tables and hands it back as
 * JSON strings or a mapped object. AllReport merges the three tables of one DataSet (candidate
 * details, per-candidate questionnaire rows and per-candidate competency rows) into one wide
 * table, joined on the candidate's first column. AllInqReportData pivots inquiry answers so that
 * each answer variant gets its own pair of columns. The three report methods either hand the
 * request to SendReportRequest when the filters ask for it, or build a parameter collection, run a
 * procedure through MSSqlDBHelper and serialize or map the rows. The database methods read the
 * class's _configuration to build the helper, while the two table builders work only on the data
 * passed in.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.DataHelper.DataHelper;
using Newtonsoft.Json;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        #region Service Methods

        /// <summary>
        /// Builds one output row for each questionnaire row of each candidate in ds.Tables[0],
        /// copies the candidate's details and competency values onto every such row, and returns
        /// the table as JSON. Tables 1 and 2 are told apart by which of them has a MasterName
        /// column: that one holds competency rows and the other holds questionnaire rows. Column
        /// names from all sources must be distinct, because DataColumnCollection.Add throws
        /// DuplicateNameException on a repeat.
        /// </summary>
        public async Task<string> AllReport(DataSet ds, string primaryColumnName)
        {
            DataTable CSVdataTable = new DataTable();

            CSVdataTable.Clear();
            DataRow CSVNewRow;

            string[] questionnaireColumn = null;
            // Column names of the candidate table. cols[0] is later used as the Ref_User_ID value,
            // so the first column of Table 0 must hold the candidate's numeric id.
            string[] cols = ds.Tables[0].Columns.Cast<DataColumn>()
                                .Select(x => x.ColumnName)  // Use Select method to project values
                                .ToArray();
            for (int j = 0; j < cols.Length; j++)/// To get Candidate Information like username usercode and details
            {
                // Id-like columns (any name containing "Ref_" or "_ID") are left out of the
                // output, so "Ref_User_ID" and "User_ID" are dropped and "User Name" stays. The
                // value-filling loop below repeats the same test, so the two must change together.
                if (!cols[j].ToString().Contains("Ref_") && !cols[j].ToString().Contains("_ID"))
                    CSVdataTable.Columns.Add(cols[j].ToString());
            }
            // When Table 1 carries MasterName it is the competency table and Table 2 holds the
            // questionnaire rows. questionnaireColumn keeps the questionnaire table's names in
            // order, because values are matched to them by position later.
            if (ds.Tables[1].Columns.Contains("MasterName"))
            {
                questionnaireColumn = ds.Tables[2].Columns.Cast<DataColumn>()
                                .Select(x => x.ColumnName).ToArray();
                DataView dv = new DataView(ds.Tables[1]);
                // ToTable(true, "MasterName") yields the distinct MasterName values, so each
                // competency gets one header however many candidates have rows for it; e.g.
                // MasterName values A, B, A add headers A and B. In this branch competency headers
                // come before questionnaire headers.
                for (int j = 0; j < dv.ToTable(true, "MasterName").Rows.Count; j++) //Header for Competency Columns
                {
                    CSVdataTable.Columns.Add(dv.ToTable(true, "MasterName").Rows[j]["MasterName"].ToString());
                }
                for (int j = 0; j < questionnaireColumn.Length; j++)/// To get Header for questionnaire and abilities
                {
                    if (!questionnaireColumn[j].ToString().Contains("Ref_") && !questionnaireColumn[j].ToString().Contains("_ID"))
                        CSVdataTable.Columns.Add(questionnaireColumn[j].ToString());
                }
            }
            else
            {
                // Mirror branch: Table 1 is the questionnaire table and Table 2 the competency
                // table. Here questionnaire headers are added before competency headers, so the
                // output's column order depends on which table the procedure returns first.
                questionnaireColumn = ds.Tables[1].Columns.Cast<DataColumn>()
                                .Select(x => x.ColumnName).ToArray();
                for (int j = 0; j < questionnaireColumn.Length; j++)/// To get Header for questionnaire and abilities
                {
                    if (!questionnaireColumn[j].ToString().Contains("Ref_") && !questionnaireColumn[j].ToString().Contains("_ID"))
                    {
                        CSVdataTable.Columns.Add(questionnaireColumn[j].ToString());
                    }
                }

                DataView dv = new DataView(ds.Tables[2]);
                for (int j = 0; j < dv.ToTable(true, "MasterName").Rows.Count; j++) //Header for Competency Columns
                {
                    CSVdataTable.Columns.Add(dv.ToTable(true, "MasterName").Rows[j]["MasterName"].ToString());
                }
            }

            // Each candidate row is joined to its questionnaire and competency rows through
            // Ref_User_ID, using the value in the candidate's first column.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow[] inta = null;
                DataRow[] response = null;
                if (ds.Tables[1].Columns.Contains("MasterName"))
                {
                    // The id goes through Convert.ToInt64 before it is placed in the Select
                    // filter, so a non-numeric first column throws FormatException; e.g. "42"
                    // gives the filter "Ref_User_ID=42". Both filtered tables need a Ref_User_ID
                    // column.
                    inta = ds.Tables[2].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][cols[0]].ToString()));
                    response = ds.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][cols[0]].ToString()));
                }
                else
                {
                    inta = ds.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][cols[0]].ToString()));
                    response = ds.Tables[2].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[i][cols[0]].ToString()));
                }

                // inta holds the questionnaire rows, and each one becomes a separate output row. A
                // candidate with three questionnaire rows appears three times with the same
                // details and competency values, and a candidate with none produces no output row.
                foreach (var item in inta)
                {
                    CSVNewRow = CSVdataTable.NewRow();
                    for (int j = 0; j < cols.Length; j++)//To Show Value in Candidate Information
                    {
                        if (!cols[j].ToString().Contains("_ID") && !cols[j].ToString().Contains("Ref_"))
                        {
                            // Empty or DBNull candidate values are written as "-".
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[i][cols[j].ToString()].ToString()))
                            {
                                CSVNewRow[cols[j].ToString()] = ds.Tables[0].Rows[i][cols[j].ToString()].ToString();
                            }
                            else
                            {
                                CSVNewRow[cols[j].ToString()] = "-";
                            }
                        }
                    }

                    // Competency rows are read by position: the value at index 2 names the target
                    // column (a MasterName header), and the value at index 1 is the score written
                    // there, with "NA" when that value is empty. A competency header with no row
                    // for this candidate stays unset here and becomes "-" in the final pass. "NA"
                    // therefore marks an empty value and "-" marks a missing row.
                    foreach (var dr in response)
                    {
                        for (int k = 0; k < dr.ItemArray.Length; k++)/// To fill value for competency (Header and value)
                        {
                            if (dr.ItemArray[1].ToString() != "" && dr.ItemArray[1].ToString() != null)
                            {
                                CSVNewRow[dr.ItemArray[2].ToString()] = dr.ItemArray[1].ToString();
                            }
                            else
                            {
                                CSVNewRow[dr.ItemArray[2].ToString()] = "NA";
                            }
                        }
                    }


                    // item comes from the same table that questionnaireColumn was read from, so
                    // index j of the row lines up with questionnaireColumn[j]. The same id-column
                    // test skips the same positions as the header loop did.
                    for (int j = 0; j < item.ItemArray.Length; j++)/// To fill questionnaire (Header and value)
                    {
                        if (!questionnaireColumn[j].ToString().Contains("_ID") && !questionnaireColumn[j].ToString().Contains("Ref_"))
                        {
                            if (!string.IsNullOrEmpty(item[j].ToString()))
                            {
                                // Line breaks of any style (\r\n, a lone \r or \n) become " | ",
                                // so a multi-line answer stays in one cell on one line; e.g.
                                // "Yes\r\nNo" becomes "Yes | No".
                                CSVNewRow[questionnaireColumn[j]] = Regex.Replace(item[j].ToString(), @"\r\n?|\n", " | ");
                            }
                            else
                            {
                                CSVNewRow[questionnaireColumn[j]] = "-";
                            }
                        }
                    }
                    // Final pass over every output column: a cell never assigned is DBNull, whose
                    // ToString is empty, so it becomes "-" together with any empty string.
                    for (int j = 0; j < CSVdataTable.Columns.Count; j++)
                    {
                        if (CSVNewRow[CSVdataTable.Columns[j].ToString()].ToString() == "")
                        {
                            CSVNewRow[CSVdataTable.Columns[j].ToString()] = "-";
                        }
                    }
                    CSVdataTable.Rows.Add(CSVNewRow);
                }
            }

            DataTable dtCSV = new DataTable();
            dtCSV = CSVdataTable;
            // Newtonsoft serializes a DataTable as a JSON array with one object per row, keyed by
            // the column names built above.
            return JsonConvert.SerializeObject(await Task.Run(() => dtCSV));
        }

        /// <summary>
        /// Pivots inquiry answer rows into a report table. When no VariantNo is positive, rows are
        /// copied one-to-one with plain Answer 1 and Answer 2 columns. Otherwise rows that share
        /// EnquiryNumber and Form Question are merged, and each variant's answers go into their own
        /// column pair. A null Result returns an empty table with no columns, and an empty one
        /// returns the fixed columns with no rows.
        /// </summary>
        public DataTable AllInqReportData(DataTable Result)
        {
            int variantNo = 0;
            DataTable InquisitiveReportTable = new DataTable();

            if (Result != null)
            {
                InquisitiveReportTable.Columns.Add("Ref_User_ID");
                InquisitiveReportTable.Columns.Add("EnquiryNumber");
                InquisitiveReportTable.Columns.Add("Form Name");
                InquisitiveReportTable.Columns.Add("Form Question Type");
                InquisitiveReportTable.Columns.Add("Status");
                InquisitiveReportTable.Columns.Add("Form Question");

                // Field<int> needs VariantNo to be a non-null int column. Any value above zero
                // switches to the variant layout.
                if (Result.AsEnumerable().Any(c => c.Field<int>("VariantNo") > 0))
                {
                    // The highest VariantNo sets how many column pairs are added; e.g. a maximum
                    // of 3 adds Answer 1 and Answer 2 for Variant - 1, - 2 and - 3, which gives
                    // twelve columns in all.
                    variantNo = Convert.ToInt32(Result.AsEnumerable().Max(row => row["VariantNo"]).ToString());
                    for (int i = 0; i < variantNo; i++)
                    {
                        InquisitiveReportTable.Columns.Add("Answer 1 (Variant - " + (i + 1).ToString() + ")");
                        InquisitiveReportTable.Columns.Add("Answer 2 (Variant - " + (i + 1).ToString() + ")");
                    }
                    foreach (DataRow Row in Result.Rows)
                    {
                        var variant = Convert.ToInt32(Row["VariantNo"]);

                        // A variant-0 row always starts a new output row and writes its answers
                        // into the Variant - 1 columns. It is never merged into an earlier row.
                        if (variant == 0)
                        {
                            InquisitiveReportTable.Rows.Add();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Ref_User_ID"] = Row["Ref_User_ID"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["EnquiryNumber"] = Row["EnquiryNumber"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Name"] = Row["Form Name"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question Type"] = Row["Form Question Type"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Status"] = Row["Status"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question"] = Row["Form Question"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 1 (Variant - 1)"] = Row["Form Answer 1"].ToString().Trim();
                            InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 2 (Variant - 1)"] = Row["Form Answer 2"].ToString().Trim();
                        }
                        else
                        {
                            // Variant rows are merged on the pair of Form Question and
                            // EnquiryNumber. The first row for a pair creates the output row, and
                            // later rows fill their own variant columns on it. E.g. rows (E1, Q1,
                            // variant 1, a, b) and (E1, Q1, variant 2, c, d) give one row with a
                            // and b under Variant - 1 and c and d under Variant - 2. A variant-1
                            // row that matches a row created from a variant-0 row writes into the
                            // same Variant - 1 cells.
                            var result = Row["Form Question"].ToString();
                            var EnquiryNumber = Row["EnquiryNumber"].ToString();

                            if (InquisitiveReportTable.Select().ToList().Exists(r => r["Form Question"].ToString() == result && r["EnquiryNumber"].ToString() == EnquiryNumber))
                            {
                                // Exists has just confirmed a match, so FirstOrDefault returns a
                                // row and IndexOf gives its position. Only the first matching row
                                // is updated.
                                var rowIndex = (InquisitiveReportTable.Rows.IndexOf(InquisitiveReportTable.AsEnumerable().Where(r => r["Form Question"].ToString() == result && r["EnquiryNumber"].ToString() == EnquiryNumber).FirstOrDefault()));
                                InquisitiveReportTable.Rows[rowIndex]["Answer 1 (Variant - " + variant + ")"] = Row["Form Answer 1"].ToString().Trim();
                                InquisitiveReportTable.Rows[rowIndex]["Answer 2 (Variant - " + variant + ")"] = Row["Form Answer 2"].ToString().Trim();
                            }
                            else
                            {
                                // No row exists yet for this question and enquiry, so one is
                                // created with its details and only this variant's pair filled.
                                // The other variant columns stay DBNull.
                                InquisitiveReportTable.Rows.Add();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Ref_User_ID"] = Row["Ref_User_ID"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["EnquiryNumber"] = Row["EnquiryNumber"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Name"] = Row["Form Name"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question Type"] = Row["Form Question Type"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Status"] = Row["Status"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question"] = Row["Form Question"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 1 (Variant - " + variant + ")"] = Row["Form Answer 1"].ToString().Trim();
                                InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 2 (Variant - " + variant + ")"] = Row["Form Answer 2"].ToString().Trim();
                            }
                        }
                    }
                }
                else
                {
                    // Without variants, each input row maps to one output row. Form Answer 1 and
                    // Form Answer 2 are copied into plain Answer 1 and Answer 2 columns, and every
                    // value is trimmed.
                    InquisitiveReportTable.Columns.Add("Answer 1");
                    InquisitiveReportTable.Columns.Add("Answer 2");

                    foreach (DataRow Row in Result.Rows)
                    {
                        InquisitiveReportTable.Rows.Add();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Ref_User_ID"] = Row["Ref_User_ID"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["EnquiryNumber"] = Row["EnquiryNumber"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Name"] = Row["Form Name"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question Type"] = Row["Form Question Type"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Status"] = Row["Status"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Form Question"] = Row["Form Question"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 1"] = Row["Form Answer 1"].ToString().Trim();
                        InquisitiveReportTable.Rows[InquisitiveReportTable.Rows.Count - 1]["Answer 2"] = Row["Form Answer 2"].ToString().Trim();
                    }
                }
            }
            return InquisitiveReportTable;
        }

        /// <summary>
        /// Returns the assessment report as JSON. When executeProcess is "exe", the request goes to
        /// SendReportRequest under the type "ULEARNASSESSMENT" and is not run here. Otherwise the
        /// procedure runs directly, and an empty result set gives an empty string.
        /// </summary>
        public async Task<string> GetUlearnUserAssessmentReport(string UserCode, ClsAssessmentFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before the filters are serialized, so the JSON stored in
                    // ReportFilters carries the procedure name along with the other filter values.
                    ObjReportFilters.procName = "[API].[GetUlearnUserAssessmentReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "ULEARNASSESSMENT", ObjReportFilters);
                }
                else
                {
                    // Direct path: five parameters are passed, the domain id as Int64 and the rest
                    // as strings, and their names must match the procedure's parameters.
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter Parameter;
                    Parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(Parameter);


                    // The helper is built from the shared _configuration with "replication" as its
                    // second argument. ExecuteDataTable is synchronous, so Task.Run moves it off
                    // the calling thread.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUlearnUserAssessmentReport]", paramCol, CommandType.StoredProcedure));
                    // Only a non-empty result is serialized. With no rows, ObjResponse stays "",
                    // so callers get an empty string, not an empty JSON array.
                    if (ds.Rows.Count > 0)
                    {
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds);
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
        /// Same flow as GetUlearnUserAssessmentReport, but it targets the final assessment
        /// procedure. The handed-off path still passes "ULEARNASSESSMENT" as the request type, so
        /// only procName inside the serialized filters tells the two requests apart.
        /// </summary>
        public async Task<string> GetUlearnUserFinalAssessmentReport(string UserCode, ClsAssessmentFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // As in the assessment method, procName must be set before serialization so
                    // that the handed-off request names this procedure.
                    ObjReportFilters.procName = "[API].[GetUlearnUserFinalAssessmentReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "ULEARNASSESSMENT", ObjReportFilters);
                }
                else
                {
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter Parameter;
                    Parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(Parameter);

                    Parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(Parameter);


                    // Same helper setup as the assessment method, and an empty result again
                    // returns "".
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUlearnUserFinalAssessmentReport]", paramCol, CommandType.StoredProcedure));
                    if (ds.Rows.Count > 0)
                    {
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds);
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
        /// Runs the assessment procedure directly with eleven parameters, whatever executeProcess
        /// holds, and maps the first returned row onto a SummaryReport. A null table or one with no
        /// rows returns the default SummaryReport created at the start.
        /// </summary>
        public async Task<SummaryReport> GetCandidateSummaryReport(string UserCode, ClsAssessmentFilters ObjReportFilters)
        {
            SummaryReport objSummaryReport = new SummaryReport();
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter Parameter;

                Parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                paramCol.Add(Parameter);

                // These six filters (user field code and value, audience, assessment, assigned and
                // access dates) go beyond the other report methods' parameters. The dates are sent
                // as strings in whatever form the filter object holds.
                Parameter = new DataHelper.DataHelper.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@AssessmentIDs", ObjReportFilters.AssessmentIDs, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, DbType.String);
                paramCol.Add(Parameter);

                Parameter = new DataHelper.DataHelper.DBParameter("@AccessDate", ObjReportFilters.AccessDate, DbType.String);
                paramCol.Add(Parameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUlearnUserAssessmentReport]", paramCol, CommandType.StoredProcedure));
                if (ds != null && ds.Rows.Count > 0)
                {
                    // Only row 0 is read, even if the procedure returns more. Each property is
                    // looked up by exact column name, so a renamed or missing column makes the
                    // DataRow indexer throw ArgumentException, and Convert.ToString turns DBNull
                    // into an empty string. Some property names differ from their columns:
                    // REFERREREMPLOYEESID reads "REFERRER EMPLOYEE'S EIN", and
                    // ATTENDANCEDAY1PRESENTABSENT to ATTENDANCEDAY5PRESENTABSENT read "CTD-1
                    // ATTENDANCE P/A" to "CTD-5 ATTENDANCE P/A".
                    objSummaryReport = new SummaryReport()
                    {
                        USERCODE = Convert.ToString(ds.Rows[0]["USER CODE"]),
                        CANDIDATENAME = Convert.ToString(ds.Rows[0]["CANDIDATE NAME"]),
                        RECRUITMENTVENUE = Convert.ToString(ds.Rows[0]["RECRUITMENT VENUE"]),
                        RECRUITMENTDATE = Convert.ToString(ds.Rows[0]["RECRUITMENT DATE"]),
                        SCORECNumericalAptitude = Convert.ToString(ds.Rows[0]["SCORE C (Numerical Aptitude)"]),
                        SCOREDGeneralandSocialAwareness = Convert.ToString(ds.Rows[0]["SCORE D (General and Social Awareness)"]),
                        TOTALSCORE = Convert.ToString(ds.Rows[0]["TOTAL SCORE"]),
                        RESULTPASSFAIL = Convert.ToString(ds.Rows[0]["RESULT PASS / FAIL"]),
                        ITSCORE = Convert.ToString(ds.Rows[0]["IT SCORE"]),
                        SCOREAReasoning = Convert.ToString(ds.Rows[0]["SCORE A (Reasoning)"]),
                        SCOREBEnglishComprehension = Convert.ToString(ds.Rows[0]["SCORE B (English Comprehension)"]),
                        SECONDARYPANELISTUSERCODE = Convert.ToString(ds.Rows[0]["SECONDARY PANELIST USER CODE"]),
                        CTD1Date = Convert.ToString(ds.Rows[0]["CTD-1 Date"]),
                        CTD2Date = Convert.ToString(ds.Rows[0]["CTD-2 Date"]),
                        CTD3Date = Convert.ToString(ds.Rows[0]["CTD-3 Date"]),
                        CTD4Date = Convert.ToString(ds.Rows[0]["CTD-4 Date"]),
                        CTD5Date = Convert.ToString(ds.Rows[0]["CTD-5 Date"]),
                        ADDRESS = Convert.ToString(ds.Rows[0]["ADDRESS"]),
                        AGEINYEARS = Convert.ToString(ds.Rows[0]["AGE IN YEARS"]),
                        ATTENDANCEDAY1PRESENTABSENT = Convert.ToString(ds.Rows[0]["CTD-1 ATTENDANCE P/A"]),
                        ATTENDANCEDAY2PRESENTABSENT = Convert.ToString(ds.Rows[0]["CTD-2 ATTENDANCE P/A"]),
                        ATTENDANCEDAY3PRESENTABSENT = Convert.ToString(ds.Rows[0]["CTD-3 ATTENDANCE P/A"]),
                        ATTENDANCEDAY4PRESENTABSENT = Convert.ToString(ds.Rows[0]["CTD-4 ATTENDANCE P/A"]),
                        ATTENDANCEDAY5PRESENTABSENT = Convert.ToString(ds.Rows[0]["CTD-5 ATTENDANCE P/A"]),
                        BRANCHNAMEFORFIELDTRAINING = Convert.ToString(ds.Rows[0]["BRANCH NAME FOR FIELD TRAINING"]),
                        CLASSROOMTRAININGBATCHID = Convert.ToString(ds.Rows[0]["CLASSROOM TRAINING BATCH ID"]),
                        CONTACTNUMBER = Convert.ToString(ds.Rows[0]["CONTACT NUMBER"]),
                        CORRESPONDENCEADDRESS = Convert.ToString(ds.Rows[0]["CORRESPONDENCE ADDRESS"]),
                        DATEOFBIRTH = Convert.ToString(ds.Rows[0]["DATE OF BIRTH"]),
                        EDUCATIONALQUALIFICATION = Convert.ToString(ds.Rows[0]["EDUCATIONAL QUALIFICATION"]),
                        FATHERSNAME = Convert.ToString(ds.Rows[0]["FATHER'S NAME"]),
                        FIELDTRAININGBATCHID = Convert.ToString(ds.Rows[0]["FIELD TRAINING BATCH ID"]),
                        FTD1ATTENDANCEPA = Convert.ToString(ds.Rows[0]["FTD-1 ATTENDANCE P/A"]),
                        FTD1Date = Convert.ToString(ds.Rows[0]["FTD-1 Date"]),
                        FTD2ATTENDANCEPA = Convert.ToString(ds.Rows[0]["FTD-2 ATTENDANCE P/A"]),
                        FTD2Date = Convert.ToString(ds.Rows[0]["FTD-2 Date"]),
                        FTD3ATTENDANCEPA = Convert.ToString(ds.Rows[0]["FTD-3 ATTENDANCE P/A"]),
                        FTD3Date = Convert.ToString(ds.Rows[0]["FTD-3 Date"]),
                        FTD4ATTENDANCEPA = Convert.ToString(ds.Rows[0]["FTD-4 ATTENDANCE P/A"]),
                        FTD4Date = Convert.ToString(ds.Rows[0]["FTD-4 Date"]),
                        FTD5ATTENDANCEPA = Convert.ToString(ds.Rows[0]["FTD-5 ATTENDANCE P/A"]),
                        FTD5Date = Convert.ToString(ds.Rows[0]["FTD-5 Date"]),
                        INTERVIEWFORPOST = Convert.ToString(ds.Rows[0]["INTERVIEW FOR POST"]),
                        ITRESULTPassFail = Convert.ToString(ds.Rows[0]["IT RESULT Pass / Fail"]),
                        PANELISTUSERCODE = Convert.ToString(ds.Rows[0]["PANELIST USER CODE"]),
                        POSTAPPLIEDFOR = Convert.ToString(ds.Rows[0]["POST APPLIED FOR"]),
                        POSTTRAININGASSESSMENTDATE = Convert.ToString(ds.Rows[0]["POST TRAINING ASSESSMENT DATE"]),
                        REFERREREMPLOYEENAME = Convert.ToString(ds.Rows[0]["REFERRER EMPLOYEE NAME"]),
                        REFERREREMPLOYEESID = Convert.ToString(ds.Rows[0]["REFERRER EMPLOYEE'S EIN"]),
                        SCOREOFPOSTTRAININGASSESSMENT = Convert.ToString(ds.Rows[0]["SCORE OF POST TRAINING ASSESSMENT"]),
                        STATUS = Convert.ToString(ds.Rows[0]["STATUS"]),
                        STATUSOFPOSTTRAININGASSESSMENT = Convert.ToString(ds.Rows[0]["STATUS OF POST TRAINING ASSESSMENT"]),
                        TRAININGVENUE = Convert.ToString(ds.Rows[0]["TRAINING VENUE"]),
                        USERPHOTO = Convert.ToString(ds.Rows[0]["USER PHOTO"]),

                    };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return objSummaryReport;
        }
        #endregion
    }
}
