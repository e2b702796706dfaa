/*
 * Reshapes report query results held in DataSets and DataTables into flat tables, tab-separated
 * files, string arrays and JSON text for admin reports. Most methods follow one pattern: a first
 * table lists users, and related tables are filtered with DataTable.Select on Ref_User_ID to build
 * one output row per matching detail row. A master-data table adds one column per distinct
 * MasterName, filled per user from each master row's second and third fields. Empty values become
 * "-" (or "NA" for master data), and line breaks are flattened so each value fits on one line.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Merges a user table (Tables[0]) with a detail table (Tables[1]) into one table with one
        /// row per user. The detail columns come first, then the user columns. Columns.Add with
        /// only a name creates string columns, so every value is stored as text.
        /// </summary>
        public DataTable TwoTableIntoOneTable(DataSet ReportData)
        {
            try
            {
                DataTable dataTab = new DataTable();
                string[] firstTableColumns = ReportData.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
                string[] secondTableColumns = ReportData.Tables[1].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

                for (int i = 0; i < secondTableColumns.Length; i++)
                {
                    // Contains is a substring test, so any name holding "Ref_" or "_ID" anywhere,
                    // such as "Ref_User_ID" or "Batch_ID2", is left out.
                    if (!secondTableColumns[i].Contains("Ref_") && !secondTableColumns[i].Contains("_ID"))
                    {
                        dataTab.Columns.Add(secondTableColumns[i]);
                    }
                }

                for (int i = 0; i < firstTableColumns.Length; i++)
                {
                    if (!firstTableColumns[i].Contains("Ref_") && !firstTableColumns[i].Contains("_ID"))
                    {
                        dataTab.Columns.Add(firstTableColumns[i]);
                    }
                }

                for (int kk = 0; kk < ReportData.Tables[0].Rows.Count; kk++)
                {
                    DataRow newRow = dataTab.NewRow();

                    // The first column of Tables[0] must hold text convertible to Int64, because
                    // Convert.ToInt64 throws on empty or non-numeric text. It is matched against
                    // Ref_User_ID, so Tables[1] needs that column for the filter to parse.
                    var userRows = ReportData.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ReportData.Tables[0].Rows[kk][firstTableColumns[0]].ToString()).ToString());

                    // Every matching detail row writes into the same output row, so when a user
                    // has several the last one's values win. A user with none keeps DBNull in the
                    // detail columns rather than "-".
                    foreach (DataRow userRow in userRows)
                    {
                        // The index i walks the detail row's items and secondTableColumns
                        // together; both come from Tables[1], so position i names the same column.
                        for (int i = 0; i < userRow.ItemArray.Length; i++)
                        {
                            if (!secondTableColumns[i].Contains("_ID") && !secondTableColumns[i].Contains("Ref_"))
                            {
                                if (!string.IsNullOrEmpty(userRow[i].ToString()))
                                {
                                    // Each line break, whether CRLF, a lone CR or LF, becomes " |
                                    // ", so "a\r\nb\nc" is stored as "a | b | c".
                                    newRow[secondTableColumns[i]] = Regex.Replace(userRow[i].ToString(), @"\r\n?|\n", " | ") ;
                                }
                                else {
                                    newRow[secondTableColumns[i]] = "-";
                                }
                            }
                        }
                    }

                    for (int i = 0; i < firstTableColumns.Length; i++)
                    {
                        if (!firstTableColumns[i].Contains("_ID") && !firstTableColumns[i].Contains("Ref_"))
                        {
                            // DBNull and an empty string both give "" here, so both are stored as
                            // "-".
                            if (!string.IsNullOrEmpty(ReportData.Tables[0].Rows[kk][firstTableColumns[i]].ToString()))
                            {
                                newRow[firstTableColumns[i]] = ReportData.Tables[0].Rows[kk][firstTableColumns[i]].ToString();
                            }
                            else {
                                newRow[firstTableColumns[i]] = "-";
                            }
                           
                        }
                    }

                    dataTab.Rows.Add(newRow);
                }

                return dataTab;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the table as tab-separated text to FullFilePath, replacing any existing file, in
        /// UTF-16 (Encoding.Unicode), with a header line first. An I/O failure throws from the
        /// StreamWriter; otherwise the method returns true.
        /// </summary>
        public bool DataTableIntoCSV(DataTable reportData, ClsCommonReportFilters ObjReportFilter, string FullFilePath)
        {
            using (StreamWriter sw = new StreamWriter(FullFilePath, false, Encoding.Unicode))
            {
                // write header
                for (int i = 0; i < reportData.Columns.Count; i++)
                {
                    // Writing a DataColumn calls its ToString, which gives the column name for a
                    // column without an expression.
                    sw.Write(reportData.Columns[i]);
                    if (i < reportData.Columns.Count - 1)
                    {
                        sw.Write("\t");
                    }
                }
                sw.Write(sw.NewLine);
                // write content
                foreach (DataRow dr in reportData.Rows)
                {
                    for (int i = 0; i < reportData.Columns.Count; i++)
                    {
                        string value = dr[i].ToString();
                        // A value containing a comma is wrapped in double quotes, so a,b is
                        // written as "a,b".
                        if (value.Contains(','))
                        {
                            value = String.Format("\"{0}\"", value);
                            sw.Write(value);
                        }
                        else {
                            // Values without a comma are written as they are, with "-" for an
                            // empty or DBNull cell.
                            sw.Write(string.IsNullOrEmpty(dr[i].ToString()) ? "-" : dr[i].ToString());
                        }
                        
                        if (i < reportData.Columns.Count - 1)
                        {
                            sw.Write("\t");
                        }
                    }
                    sw.Write(sw.NewLine);
                }

                sw.Close();
            }

            return true;
        }

        /// <summary>
        /// Splits the rows of dtClone into tables of at most numberOfRecords rows, all with the
        /// same schema. An empty input gives an empty list, and a numberOfRecords of zero makes the
        /// modulo throw DivideByZeroException.
        /// </summary>
        private List<DataTable> CloneReportDataTable(DataTable dtClone, int numberOfRecords)
        {
            int j = 0;
            DataTable newTable = null;
            List<DataTable> reportDataTables = new List<DataTable>();
            foreach (DataRow dr in dtClone.Rows)
            {
                // j is tested before it is incremented, so a new table starts at rows 0, n, 2n and
                // so on.
                if ((j++) % numberOfRecords == 0)
                {
                    newTable = new DataTable();
                    newTable = dtClone.Clone();
                    // The name uses j after the increment. With numberOfRecords 3, row 0 gives j =
                    // 1 and 1 / 3 = 0, so the tables are named "Report 0", "Report 1". With
                    // numberOfRecords 1 they are named "Report 1", "Report 2".
                    newTable.TableName = "Report " + (j / numberOfRecords).ToString();
                    reportDataTables.Add(newTable);
                }
                // Clone above copies only columns and constraints, so ImportRow is what copies
                // each row's values into the current chunk.
                newTable.ImportRow(dr);
            }
            return reportDataTables;
        }

        /// <summary>
        /// Turns a flat JSON object into an ArrayList of two parallel string arrays, with property
        /// names at index 0 and their values at index 1, in document order. Each top-level item is
        /// cast to JProperty, so the text must be a JSON object. Example: {"Name":"A","City":""}
        /// gives ["Name","City"] and ["A","-"].
        /// </summary>
        public ArrayList SearchObjectIntoArrayList(string SearchObject)
        {
            dynamic dynJson = JsonConvert.DeserializeObject(SearchObject);

            List<string> numberArray = new List<string>();
            ArrayList arrayList1 = new ArrayList();
            // This first pass only counts the properties so both arrays can be sized before
            // filling.
            foreach (var item in dynJson)
            {
                JProperty jItem = (JProperty)item;
                numberArray.Add("");//only count lenght array.
            }

            string[] aColumn = new string[numberArray.Count];
            string[] aValue = new string[numberArray.Count];
            int count = 0;
            foreach (var item in dynJson)
            {
                JProperty jItem = (JProperty)item;

                aColumn[count] = jItem.Name;
                // JToken.ToString gives a string value without quotes and "" for a JSON null, so
                // both "" and null become "-". A nested object or array is stored as its JSON
                // text.
                if (jItem.Value.ToString() == "")
                    aValue[count] = "-";
                else
                    aValue[count] = jItem.Value.ToString();

                count++;
            }

            arrayList1.Add(aColumn);
            arrayList1.Add(aValue);

            return arrayList1;
        }

        /// <summary>
        /// Builds one flat string table from ds.Tables[0] (users, with the user id in the first
        /// column), ds.Tables[1] (master rows with MasterName) and ds.Tables[2] (detail rows), with
        /// the last two keyed by Ref_User_ID. Each detail row yields one output row, so a user with
        /// no detail rows yields none. primaryColumnName names a Tables[2] column that is left out,
        /// along with the listed id columns.
        /// </summary>
        public DataTable AllReportDT(DataSet ds, string primaryColumnName)
        {
            var file = new MSSqlDBHelper(_configuration);

            var dt1 = new DataTable();

            dt1.Clear();

            string[] aColumn = ds.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            string[] aValue = ds.Tables[2].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

            for (int aCol1 = 0; aCol1 < aColumn.Length; aCol1++)
            {
                if (aColumn[aCol1].ToString() != "Ref_User_ID")
                    dt1.Columns.Add(aColumn[aCol1].ToString());
            }

            var distVw = new DataView(ds.Tables[1]);
            // Each distinct MasterName value in Tables[1] becomes one column shared by all users.
            // A name equal to an existing column makes Columns.Add throw DuplicateNameException.
            for (int aCol1 = 0; aCol1 < distVw.ToTable(true, "MasterName").Rows.Count; aCol1++)
            {
                dt1.Columns.Add(distVw.ToTable(true, "MasterName").Rows[aCol1]["MasterName"].ToString());
            }

            for (int aCol1 = 0; aCol1 < aValue.Length; aCol1++)
            {
                if (aValue[aCol1].ToString() != "Ref_User_ID" && aValue[aCol1].ToString() != primaryColumnName && aValue[aCol1].ToString() != "User_Code"
                    && aValue[aCol1].ToString() != "Ref_LP_IR_ID" && aValue[aCol1].ToString() != "Step_LP_ID" && aValue[aCol1].ToString() != "Ref_LP_SR_ID" && aValue[aCol1].ToString() != "Ref_LP_OR_ID")
                    dt1.Columns.Add(aValue[aCol1].ToString());
            }


            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
            {

                // Both filters use the Int64 value of the first Tables[0] column, and Tables[1]
                // and Tables[2] each need a Ref_User_ID column for the Select expression to parse.
                DataRow[] lstQuiz = ds.Tables[2].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[k][aColumn[0]].ToString()).ToString());
                DataRow[] lstMDate = ds.Tables[1].Select("Ref_User_ID=" + Convert.ToInt64(ds.Tables[0].Rows[k][aColumn[0]].ToString()).ToString());

                foreach (DataRow drQuiz in lstQuiz)
                {
                    DataRow dr = null;
                    dr = dt1.NewRow();

                    for (int aCol1 = 0; aCol1 < aColumn.Length; aCol1++)
                    {
                        if (aColumn[aCol1].ToString() != "Ref_User_ID")
                        {
                            if (!string.IsNullOrEmpty( ds.Tables[0].Rows[k][aColumn[aCol1].ToString()].ToString() ))
                            {
                                dr[aColumn[aCol1].ToString()] = ds.Tables[0].Rows[k][aColumn[aCol1].ToString()].ToString();
                            }
                            else {
                                dr[aColumn[aCol1].ToString()] = "-";
                            }
                            
                        }
                    }

                    // In each of this user's master rows, the third field names the target column
                    // and the second field is the value, with "NA" when it is empty. The name must
                    // match one of the MasterName headers, or the row indexer throws.
                    foreach (DataRow drMst in lstMDate)
                    {

                        for (int aCol1 = 0; aCol1 < drMst.ItemArray.Length; aCol1++)
                        {
                            if (drMst.ItemArray[1].ToString() != "" && drMst.ItemArray[1].ToString() != null)
                            {
                                dr[drMst.ItemArray[2].ToString()] = drMst.ItemArray[1].ToString();
                            }
                            else
                            {
                                dr[drMst.ItemArray[2].ToString()] = "NA";
                            }
                        }
                    }

                    // Detail values are written by position, so aValue[aCol1] must describe
                    // drQuiz[aCol1]; both come from Tables[2]. Line breaks become " | ".
                    for (int aCol1 = 0; aCol1 < drQuiz.ItemArray.Length; aCol1++)
                    {
                        if (aValue[aCol1].ToString() != "Ref_User_ID" && aValue[aCol1].ToString() != primaryColumnName && aValue[aCol1].ToString() != "Ref_LP_IR_ID" && aValue[aCol1].ToString() != "Step_LP_ID"
                            && aValue[aCol1].ToString() != "Ref_LP_SR_ID" && aValue[aCol1].ToString() != "Ref_LP_OR_ID")
                        {
                            if (!string.IsNullOrEmpty(drQuiz[aCol1].ToString()))
                            { 
                                dr[aValue[aCol1]] = Regex.Replace(drQuiz[aCol1].ToString(), @"\r\n?|\n", " | ");
                            }
                            else 
                            { 
                                dr[aValue[aCol1]] = "-"; 
                            }
                        }
                    }

                    // A final pass turns any cell that is still empty, such as a master column
                    // with no row for this user, into "-". DBNull.ToString() gives "", so
                    // untouched cells match too.
                    for (int aCol1 = 0; aCol1 < dt1.Columns.Count; aCol1++)
                    {
                        if (dr[dt1.Columns[aCol1].ToString()].ToString() == "")
                        {
                            dr[dt1.Columns[aCol1].ToString()] = "-";
                        }
                    }


                    dt1.Rows.Add(dr);

                }
            }

            return dt1;
        }

        /// <summary>
        /// Inner-joins t1 and t2. A t2 row matches a t1 row when any predicate in joinOn returns
        /// true for the pair, and each match yields one result row, so one t1 row can yield several
        /// and an unmatched t1 row yields none. With no predicates, Any returns false and the
        /// result is empty. Every pair is tested, so the work grows with the product of the row
        /// counts.
        /// </summary>
        public DataTable JoinDataTables(DataTable t1, DataTable t2, params Func<DataRow, DataRow, bool>[] joinOn)
        {
            DataTable result = new DataTable();
            foreach (DataColumn col in t1.Columns)
            {
                // Columns take any value, so the "-" placeholder fits numeric and date columns
                // too. On a name clash the t1 column is kept, and the t2 column is not added
                // again.
                if (result.Columns[col.ColumnName] == null)
                    result.Columns.Add(col.ColumnName, typeof(object));
            }
            // The t2 column named "Toemail" is left out of the schema, and its values are never
            // copied.
            foreach (DataColumn col in t2.Columns)
            {
                if (result.Columns[col.ColumnName] == null)
                    if (col.ColumnName.ToString() != "Toemail")
                    {
                        result.Columns.Add(col.ColumnName, typeof(object));
                    }
            }


            foreach (DataRow row1 in t1.Rows)
            {
                var joinRows = t2.AsEnumerable().Where(row2 => joinOn.Any(f => f(row1, row2)));
                foreach (DataRow row2 in joinRows)
                {
                    DataRow resultRow = result.NewRow();
                    foreach (DataColumn col in t1.Columns)
                    {
                        // "NA", empty and DBNull values all become "-"; any other value keeps its
                        // original object rather than being turned into a string.
                        if (row1[col.ColumnName].ToString() != "NA" && !string.IsNullOrEmpty(row1[col.ColumnName].ToString()))
                        {
                            resultRow[col.ColumnName] = row1[col.ColumnName];
                        }
                        else
                        {
                            resultRow[col.ColumnName] = "-";
                        }

                    }
                    // This loop runs after the t1 copy, so for a column name present in both
                    // tables the cell ends up holding the t2 value (or "-"), even though the
                    // column itself was added from t1.
                    foreach (DataColumn col in t2.Columns)
                    {
                        if (col.ColumnName.ToString() != "Toemail")
                        {
                            if (row2[col.ColumnName].ToString() != "NA" && !string.IsNullOrEmpty(row2[col.ColumnName].ToString()))
                            {
                                resultRow[col.ColumnName] = row2[col.ColumnName];
                            }
                            else
                            {
                                resultRow[col.ColumnName] = "-";
                            }

                        }
                    }
                    result.Rows.Add(resultRow);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a per-question attempt report and returns it as JSON text. Tables[0] holds users,
        /// Tables[1] master data, Tables[2] rows per user and assessment attempt, Tables[3]
        /// question rows per attempt, and Tables[4] option rows per question. A null set, two or
        /// fewer tables, or no rows in Tables[0] or Tables[2] returns the empty table serialized.
        /// </summary>
        public string QuestionAttemptReport(DataSet ds)
        {
            try
            {
                DataTable dt1 = new DataTable();
                dt1.Clear();

                if (ds is not null && ds.Tables.Count > 2)
                {
                    if (ds.Tables[0].Rows.Count > 0 && ds.Tables[2].Rows.Count > 0)
                    {
                        // Columns used only for matching are removed from each list, so they never
                        // reach the output.
                        string[] primaryCol = ds.Tables[0].Columns.Cast<DataColumn>().Where(x => x.ColumnName != "Ref_User_ID").Select(x => x.ColumnName).ToArray();
                        string[] secondaryCol = ds.Tables[2].Columns.Cast<DataColumn>().Where(x => x.ColumnName != "Ref_User_ID" && x.ColumnName != "Ref_Assesment_ID").Select(x => x.ColumnName).ToArray();
                        string[] tertiaryCol = ds.Tables[3].Columns.Cast<DataColumn>().Where(x => x.ColumnName != "Ref_User_ID" && x.ColumnName != "Ref_Assesment_ID" && x.ColumnName != "Ref_QuestionBank_ID" && x.ColumnName != "AssesmentAttempt").Select(x => x.ColumnName).ToArray();
                        DataRow dr;
                       
                        // Adding Main Columns
                        for (int i = 0; i < primaryCol.Length; i++)
                        {
                            dt1.Columns.Add(primaryCol[i].ToString());
                        }
                        
                        

                        // Adding MData Columns
                        var distVw = new DataView(ds.Tables[1]);
                        for (int i = 0; i < distVw.ToTable(true, "MasterName").Rows.Count; i++)
                        {
                            dt1.Columns.Add(distVw.ToTable(true, "MasterName").Rows[i]["MasterName"].ToString());
                        }

                        // Adding assessment attempt columns
                        for (int i = 0; i < secondaryCol.Length; i++)
                        {
                            dt1.Columns.Add(secondaryCol[i].ToString());
                        }

                        // Adding attempted question columns
                        for (int i = 0; i < tertiaryCol.Length; i++)
                        {
                            dt1.Columns.Add(tertiaryCol[i].ToString());
                        }
                        // These two columns are filled from the Tables[4] rows matched for each
                        // question.
                        dt1.Columns.Add("User Selected Answer");
                        dt1.Columns.Add("Correct Answer");

                        for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                        {

                            // Field<Int64> requires Ref_User_ID in Tables[0] to be a non-null
                            // Int64; a null or a different column type throws
                            // InvalidCastException.
                            DataRow[] AssesQuestionLogdr = ds.Tables[2].Select("Ref_User_ID=" + ds.Tables[0].Rows[k].Field<Int64>("Ref_User_ID").ToString());
                            DataRow[] dtmastersdr = ds.Tables[1].Select("Ref_User_ID=" + ds.Tables[0].Rows[k].Field<Int64>("Ref_User_ID").ToString());

                            foreach (DataRow AssesAttemptLogdr in AssesQuestionLogdr)
                            {
                                // A Tables[3] row belongs to this attempt when its user,
                                // Ref_Assesment_ID and AssesmentAttempt equal this Tables[2] row's
                                // Ref_Assesment_ID and "Assessment Attempt". The values are
                                // spliced unquoted into the filter text, so they must be numbers
                                // for the comparison to work.
                                DataRow[] AssesAttemptdr = ds.Tables[3].Select("Ref_User_ID=" + ds.Tables[0].Rows[k].Field<Int64>("Ref_User_ID").ToString() + " and Ref_Assesment_ID=" + AssesAttemptLogdr["Ref_Assesment_ID"]?.ToString() + " and AssesmentAttempt=" + AssesAttemptLogdr["Assessment Attempt"]?.ToString());
                                foreach (DataRow AssesAttemptdrdr in AssesAttemptdr)
                                {
                                    dr = dt1.NewRow();
                                    // The Tables[4] rows matching this question's
                                    // Ref_QuestionBank_ID and Ref_UserAssAttLog_ID supply both
                                    // answer cells.
                                    DataRow[] AssesUAQuestionBankdr = ds.Tables[4].Select("Ref_QuestionBank_ID=" + AssesAttemptdrdr["Ref_QuestionBank_ID"].ToString() + " and Ref_UserAssAttLog_ID=" + AssesAttemptdrdr["Ref_UserAssAttLog_ID"].ToString());


                                    foreach (var primaryColdr in primaryCol)
                                    {
                                        dr[primaryColdr] = !string.IsNullOrEmpty(ds.Tables[0].Rows[k][primaryColdr].ToString()) ? ds.Tables[0].Rows[k][primaryColdr].ToString() : "-";
                                    }

                                    foreach (DataRow mdatadrdata in dtmastersdr)
                                    {
                                        // Master values follow the same third-field-name,
                                        // second-field-value layout as in AllReportDT, with "NA"
                                        // when the value is empty.
                                        dr[mdatadrdata[2].ToString()] = !string.IsNullOrEmpty(mdatadrdata[1].ToString()) ? mdatadrdata[1].ToString() : "NA";
                                    }

                                    foreach (var secondaryColdr in secondaryCol)
                                    {
                                        dr[secondaryColdr] = !string.IsNullOrEmpty(AssesAttemptLogdr[secondaryColdr].ToString()) ? AssesAttemptLogdr[secondaryColdr].ToString() : "-";
                                    }

                                    foreach (var tertiaryColdr in tertiaryCol)
                                    {
                                        dr[tertiaryColdr] = !string.IsNullOrEmpty(AssesAttemptdrdr[tertiaryColdr].ToString()) ? AssesAttemptdrdr[tertiaryColdr].ToString() : "-";
                                    }




                                    // Only the first option row's AssessmentQuestionType chooses
                                    // the branch; having no option rows at all leads to the last
                                    // branch.
                                    string[] SelectedQuestionType = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("AssessmentQuestionType")).ToArray();
                                    if (SelectedQuestionType.Length > 0 )
                                    {
                                        if(SelectedQuestionType[0] == "SUBJECTIVE")
                                        {
                                            // :Start For Selected any question Type Mean Subjective
                                            string[] Ids = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("QuestionOption")).ToArray();
                                            string selectedAnswer = string.Join(",", Ids);
                                            // For SUBJECTIVE questions, the option texts are
                                            // joined with "," and line breaks are removed outright
                                            // rather than turned into " | ", and the correct
                                            // answer is set to "-".
                                            dr["User Selected Answer"] = !string.IsNullOrEmpty(selectedAnswer) ? Regex.Replace(selectedAnswer, @"\r\n?|\n", "") : "-";
                                            dr["Correct Answer"] = '-';
                                            // End**For Selected any question Type Mean Subjective
                                        }
                                        else
                                        {
                                            // :Start For Selected any question Type Mean single/Multiple
                                            string[] Ids = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("QuestionOption")).ToArray();
                                            string selectedAnswer = string.Join(",", Ids);
                                            // Two option rows with QuestionOption "A" and "B" give
                                            // "A,B". Their IsCorrect values below are joined in
                                            // the same row order, so the nth entries of both cells
                                            // refer to the same option row.
                                            dr["User Selected Answer"] = !string.IsNullOrEmpty(selectedAnswer) ? Regex.Replace(selectedAnswer, @"\r\n?|\n", " | ") : "-";


                                            string[] isCorrect = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("IsCorrect")).ToArray();
                                            string CorrectAnswer = string.Join(",", isCorrect);
                                            dr["Correct Answer"] = !string.IsNullOrEmpty(CorrectAnswer) ? Regex.Replace(CorrectAnswer, @"\r\n?|\n", " | ") : "-";
                                            // End**For Selected any question Type Mean single/Multiple
                                        }
                                    }
                                    else
                                    {
                                        // Start :For Not providing any value inside question Table Consider it as Skipped
                                        string[] Ids = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("QuestionOption")).ToArray();
                                        // With no Tables[4] rows, both joins give "", so a
                                        // question without recorded options shows "-" in both
                                        // answer cells.
                                        string selectedAnswer = string.Join(",", Ids);
                                        dr["User Selected Answer"] = !string.IsNullOrEmpty(selectedAnswer) ? Regex.Replace(selectedAnswer, @"\r\n?|\n", " | ") : "-";


                                        string[] isCorrect = AssesUAQuestionBankdr.AsEnumerable().Select(s => s.Field<string>("IsCorrect")).ToArray();
                                        string CorrectAnswer = string.Join(",", isCorrect);
                                        dr["Correct Answer"] = !string.IsNullOrEmpty(CorrectAnswer) ? Regex.Replace(CorrectAnswer, @"\r\n?|\n", " | ") : "-";
                                        // End : For Not providing any value inside question Table Consider it as Skipped
                                    }
                                    
                                    dt1.Rows.Add(dr);
                                }

                            }

                        }
                    }

                    // Newtonsoft writes a DataTable as a JSON array of row objects keyed by column
                    // name, so a table with no rows serializes as "[]".
                    return JsonConvert.SerializeObject(dt1);
                }
                
                return JsonConvert.SerializeObject(dt1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
