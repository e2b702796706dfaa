/*
 * Builds admin reports on chat history, user coins, template-wise user counts, scheduler logs and
 * unsubscribes, returning each as a JSON string or a marker string. Each method picks a stored
 * procedure and then branches on executeProcess. With "exe", it serializes the filter object into
 * its own ReportFilters property and passes it to SendReportRequest with a category label. Any
 * other value binds parameters, runs the procedure through MSSqlDBHelper on a thread-pool task and
 * serializes the result. The chat and coins reports return "" when nothing is found, the other
 * three return "NORECORDSFOUND", and the unsubscribe report also returns "EXCEEDED" when a domain
 * row limit is passed.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Data;
using System.Text.Json;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Report;
using static Galravia.API.DataHelper.DataHelper.MSSqlDBHelper;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns one of four chat reports, chosen by ReportName, either as the queued-request
        /// result or as a JSON array of rows.
        /// </summary>
        public async Task<string> GetChatHistoryReport(string UserCode, ClsChatbotHistoryFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // ReportName is compared upper-cased, so any casing matches. A name outside these
                // four returns "" without running or queuing anything, and a null ReportName
                // throws a NullReferenceException.
                if (ObjReportFilters.ReportName.ToUpper() == "CHATHISTORYREPORT") { ObjReportFilters.procName  = "[API].[GetChatHistoryReport]"; }
                else if (ObjReportFilters.ReportName.ToUpper() == "CHATEMOTIONREPORT") { ObjReportFilters.procName = "[API].[GetUserChatEmotionReport]"; }
                else if (ObjReportFilters.ReportName.ToUpper() == "CHATCONVERSATIONCOUNTREPORT") { ObjReportFilters.procName = "[API].[GetUserChatConversationCountReport]"; }
                else if (ObjReportFilters.ReportName.ToUpper() == "CHATCONVERSATIONREPORT") { ObjReportFilters.procName = "[chatbot].[GetUserChatConversationReport]"; }
                else { return ObjResponse; }
                // The comparison is exact and case-sensitive, so "EXE", null or any other value
                // runs the report inline instead of queuing it.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // Serialization happens after procName is set, so the JSON carries the chosen
                    // procedure. ReportFilters is assigned only after serializing, so the JSON
                    // holds whatever value that property had before.
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // "Communication" is the category label for the chat reports. Whatever
                    // SendReportRequest returns is passed back unchanged.
                    ObjResponse = await this.SendReportRequest(UserCode, "Communication", ObjReportFilters);
                }
                else
                {
                    // DomainID is bound as Int64 and the other values as strings. These five
                    // parameters go to all four chat procedures.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    // Only the conversation procedure receives @Conversation_Id. The other three
                    // get the five common parameters alone.
                    if (ObjReportFilters.ReportName.ToUpper() == "CHATCONVERSATIONREPORT")
                    {
                        objDBParameter = new DBParameter("@Conversation_Id", ObjReportFilters.Conversation_Id, DbType.String);
                        paramCol.Add(objDBParameter);
                    }
                    // The one-argument constructor is used here, whereas the coins report builds
                    // its helper with "replication".
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // ExecuteDataTable is synchronous. Task.Run moves it onto a pool thread, so
                    // the await frees the caller but that pool thread still blocks for the whole
                    // query.
                    DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable(ObjReportFilters.procName, paramCol, System.Data.CommandType.StoredProcedure));
                    // A table with no rows gives "" rather than "[]", so callers see the same
                    // empty string as for an unknown report name.
                    if (dtResult.Rows.Count > 0)
                    {
                        // Newtonsoft writes a DataTable as an array of objects keyed by column
                        // name. For example, two rows with columns A and B become
                        // [{"A":..,"B":..},{"A":..,"B":..}].
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(dtResult);
                    }
                    else
                    {
                        return "";
                    }
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Every failure, including a null ReportName or a database error, reaches the
                // caller as an exception. Nothing is logged or turned into a marker string.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the user coins report or the coins status report as JSON. An empty result gives
        /// "".
        /// </summary>
        public async Task<string> GetUserCoinsReport(string UserCode, ClsUserCoinReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // Unlike the chat report, any name other than the status report falls back to the
                // general coins procedure, so there is no early return. A null ReportName still
                // throws.
                if (ObjReportFilters.ReportName.ToUpper() == "USERCOINSSTATUSREPORT") { ObjReportFilters.procName = "[API].[GetUserCoinsStatusReport]"; }
                else { ObjReportFilters.procName = "[API].[GetUserCoinsReport]"; }
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // "USERCOINS" is the category label, and the serialized filters include the
                    // procedure chosen above.
                    ObjResponse = await this.SendReportRequest(UserCode, "USERCOINS", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    // CoinFrom and CoinTo are bound as Int32, so values outside that range cannot
                    // be carried by these parameters.
                    objDBParameter = new DBParameter("@CoinFrom", ObjReportFilters.CoinFrom, DbType.Int32);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@CoinTo", ObjReportFilters.CoinTo, DbType.Int32);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportType", ObjReportFilters.UserReportType, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    // The general coins procedure takes five extra filters. @ExecuteProcess
                    // carries whatever non-"exe" value the caller sent, because this branch runs
                    // only when it is not "exe".
                    if (ObjReportFilters.ReportName.ToUpper() != "USERCOINSSTATUSREPORT")
                    {
                        objDBParameter = new DBParameter("@CoinIDs", ObjReportFilters.CoinIDs, DbType.String);
                        paramCol.Add(objDBParameter);
                        objDBParameter = new DBParameter("@ObjectType", ObjReportFilters.ObjectType, DbType.String);
                        paramCol.Add(objDBParameter);
                        objDBParameter = new DBParameter("@ObjectIDs", ObjReportFilters.ObjectIDs, DbType.String);
                        paramCol.Add(objDBParameter);
                        objDBParameter = new DBParameter("@CoinDateRange", ObjReportFilters.CoinDateRange, DbType.String);
                        paramCol.Add(objDBParameter);
                        objDBParameter = new DBParameter("@ExecuteProcess", ObjReportFilters.executeProcess, DbType.String);
                        paramCol.Add(objDBParameter);
                    }
                    // Unlike the other reports here, this helper is built with the "replication"
                    // name passed to MSSqlDBHelper.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");
                    DataSet dsReport = await Task.Run(() => objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, System.Data.CommandType.StoredProcedure));
                    // More than two result sets are merged by AllReport, keyed on the
                    // "Ref_User_ID" column. Otherwise only the first table's row count decides.
                    // For example, 3 tables go to AllReport, 1 table with 10 rows is serialized,
                    // and 1 table with 0 rows leaves "". A DataSet with no tables makes Tables[0]
                    // throw.
                    if (dsReport.Tables.Count > 2)
                    {
                        ObjResponse = await this.AllReport(dsReport, "Ref_User_ID");
                    }
                    else if (dsReport.Tables[0].Rows.Count > 0)
                    {
                        // The whole DataSet is serialized, so the JSON is an object mapping table
                        // names to row arrays, not the bare array the chat report returns.
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(dsReport);
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<string> GetTemplateWiseUserCountReport(string UserCode, ClsTemplateWiseUserFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set only on the queued branch. The inline branch names the
                    // procedure literally when it executes it.
                    ObjReportFilters.procName = "[API].[TemplateWiseUserCountReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // "CommunicationLog" is the category label, shared with the unsubscribe
                    // report.
                    ObjResponse = await this.SendReportRequest(UserCode, "CommunicationLog", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SendDateTime", ObjReportFilters.SendDateTime, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@Mode", ObjReportFilters.Mode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@EventIdentifier", ObjReportFilters.EventIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@TempateIdentifier", ObjReportFilters.TempateIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                    long rowsCount = 5000;
                    DomainSettingDataAccessLayer objDomainSetting = new DomainSettingDataAccessLayer(_configuration);
                    // The domain settings lookup runs before the procedure. A SwitchOptions value
                    // that Convert.ToInt64 cannot convert throws and aborts the report before any
                    // report query.
                    if (objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[TemplateWiseUserCountReport]", paramCol, System.Data.CommandType.StoredProcedure));

                    // Both a null table and a table with zero rows map to "NORECORDSFOUND", so
                    // callers receive that marker rather than "" or "[]".
                    if (dtResult != null)
                    {
                        if (dtResult.Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            // Same array-of-row-objects JSON shape as the chat report.
                            ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(dtResult);
                        }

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
        /// Runs the scheduler log report. It follows the template-wise flow but uses "SchedulerLog"
        /// as the category and a procedure in the Scheduler schema.
        /// </summary>
        public async Task<string> GetSchedulerLogReport(string UserCode, ClsSchedulerLogReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[Scheduler].[SchedulerLogReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await this.SendReportRequest(UserCode, "SchedulerLog", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SendDateTime", ObjReportFilters.SendDateTime, DbType.String);
                    paramCol.Add(objDBParameter);
                    // @SchedulerName is bound where the template-wise and unsubscribe reports bind
                    // @Mode. The other thirteen parameters are the same.
                    objDBParameter = new DBParameter("@SchedulerName", ObjReportFilters.SchedulerName, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@EventIdentifier", ObjReportFilters.EventIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@TempateIdentifier", ObjReportFilters.TempateIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                    long rowsCount = 5000;
                    DomainSettingDataAccessLayer objDomainSetting = new DomainSettingDataAccessLayer(_configuration);
                    if (objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    // The procedure name is a literal here too. procName matters only to the
                    // queued request.
                    DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[Scheduler].[SchedulerLogReport]", paramCol, System.Data.CommandType.StoredProcedure));

                    // Empty and null results both collapse to "NORECORDSFOUND", matching the
                    // template-wise report.
                    if (dtResult != null)
                    {
                        if (dtResult.Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(dtResult);
                        }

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
        /// Runs the unsubscribe report with the same filter class and parameter set as the
        /// template-wise report. It differs in reading a DataSet, enforcing a row limit and merging
        /// the tables through AllReport.
        /// </summary>
        public async Task<string> GetUserUnsubscribeReport(string UserCode, ClsTemplateWiseUserFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[Communication].[GetUserUnsubscribeReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // Uses the same "CommunicationLog" category as the template-wise report, so
                    // the queued payload's procName is what tells the two apart.
                    ObjResponse = await this.SendReportRequest(UserCode, "CommunicationLog", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@SendDateTime", ObjReportFilters.SendDateTime, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@Mode", ObjReportFilters.Mode, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@EventIdentifier", ObjReportFilters.EventIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);
                    objDBParameter = new DBParameter("@TempateIdentifier", ObjReportFilters.TempateIdentifier, DbType.String);
                    paramCol.Add(objDBParameter);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                    // The limit defaults to 5000 and is replaced by the first txtReportRowCount
                    // setting for the domain when one exists. The lookup is made twice, once to
                    // test the count and once to read the value.
                    long rowsCount = 5000;
                    DomainSettingDataAccessLayer objDomainSetting = new DomainSettingDataAccessLayer(_configuration);
                    if (objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        rowsCount = Convert.ToInt64(objDomainSetting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    // This report reads a DataSet, and only its third result set (index 2) is
                    // counted against the limit.
                    DataSet dsResult = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetUserUnsubscribeReport]", paramCol, System.Data.CommandType.StoredProcedure));

                    // DataTableCollection's integer indexer throws when the index is out of range,
                    // so the procedure must return at least three result sets for this check to be
                    // reached.
                    if (dsResult.Tables[2] != null)
                    {
                        // The test is strictly greater than. With the default limit, 5001 rows
                        // give "EXCEEDED" and no data, while exactly 5000 rows go on to AllReport.
                        if (dsResult.Tables[2].Rows.Count > rowsCount)
                        {
                            ObjResponse = "EXCEEDED";
                        }
                        else if (dsResult.Tables[2].Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            // The full DataSet is merged by AllReport on "Ref_User_ID", as in the
                            // coins report, rather than serialized table by table.
                            ObjResponse = await this.AllReport(dsResult, "Ref_User_ID");
                        }

                        // An AllReport result of an empty JSON array is reported as
                        // "NORECORDSFOUND", the same as an empty third table.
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
                // As in the other reports, errors from the settings lookup, the procedure or
                // AllReport reach the caller as exceptions.
                throw ex;
            }
        }

    }
}
