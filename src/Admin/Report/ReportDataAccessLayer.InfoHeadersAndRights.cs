/*
 * Builds the report data calls for organizational, information, user-data-review, module-enrolment
 * and user-rights reports, plus the report-header and object-list lookups. Every report method
 * takes one of two paths. When the filter's executeProcess equals "exe", it records the stored
 * procedure name on the filter, serializes the filter into its own ReportFilters property and
 * passes it to SendReportRequest under a category string. Otherwise it builds a
 * DBParameterCollection, runs the procedure through MSSqlDBHelper inside Task.Run and serializes
 * the resulting DataTable or DataSet to JSON. The module-enrolment report first runs a count
 * procedure and picks between the two paths from the domain's row limit.
 */
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Admin.Master;
using Microsoft.Extensions.Configuration;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        #region Get Template Score

        /// <summary>
        /// Returns either the result of SendReportRequest or the organizational report rows as a
        /// JSON string, with "NORECORDSFOUND" standing in for an empty or null result on the inline
        /// path.
        /// </summary>
        public async Task<string> GetSurveyOrganizationalReport(string UserCode, ClsOrganizationalFilters ObjReportFilters)
        {
            try
            {
                // Starts empty so that each branch only has to assign when it produces something.
                string ObjResponse = "";

                // The comparison is exact and case-sensitive, so "EXE", null or any other value
                // takes the inline path below.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before serializing so that the JSON snapshot carries the
                    // procedure to run. The snapshot is taken before ReportFilters is assigned, so
                    // it holds that property's earlier value.
                    ObjReportFilters.procName = "[API].[USP_GetOrganizationalReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);

                    // "SURVEY" is the category passed to SendReportRequest for this report, and
                    // its return value becomes the response as is.
                    ObjResponse = await SendReportRequest(UserCode, "SURVEY", ObjReportFilters);
                }
                else
                {
                    //********************** Dynamic parameter with procedure(new code) **************************
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    // One DBParameter variable is reused: each assignment builds a new parameter
                    // object, which is added to the collection before the variable is overwritten.
                    DataHelper.DataHelper.DBParameter TempParam;


                    // The domain id is typed Int64. Every other filter value, including the ID
                    // lists, is sent as a string for the procedure to interpret.
                    TempParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@FormTypeName", ObjReportFilters.FormTypeName, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@FormCode", ObjReportFilters.FormCode, DbType.String);
                    paramCol.Add(TempParam);
                    // "replication" is the connection name passed with _configuration to the
                    // helper, and every inline report in this file uses it.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DomainSettingDataAccessLayer setting = new DomainSettingDataAccessLayer(_configuration);

                    if (setting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        Convert.ToInt64(setting.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    // ExecuteDataTable is synchronous, so it is wrapped in Task.Run to let the
                    // caller await it instead of blocking on the query.
                    DataTable ds = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataTable("[API].[USP_GetOrganizationalReport]", paramCol, CommandType.StoredProcedure);
                    });

                    // A null table and a zero-row table both produce the same marker string, so
                    // callers need to check only for "NORECORDSFOUND".
                    if (ds == null || ds.Rows.Count == 0)
                    {
                        ObjResponse = "NORECORDSFOUND";
                    }
                    else
                    {
                        // Newtonsoft serializes a DataTable as a JSON array with one object per
                        // row, keyed by column name.
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds);
                    }

                    // Treats an empty JSON array the same way as no rows, so callers get the one
                    // marker.
                    if (ObjResponse == "[]")
                    {
                        ObjResponse = "NORECORDSFOUND";
                    }
                }

                // Only the ObjResponse string leaves the method, so the DataTable goes out of
                // scope here.
                return ObjResponse;
                //********************** Dynamic parameter with procedure (new code) **************************
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the display and system column names for a report, scoped by domain, module,
        /// report name and user. An empty list means the procedure returned no rows or a null
        /// table.
        /// </summary>
        public async Task<List<ClsReportHeader>> GetReportHeader(string UserCode, long DomainID, string ModuleCode, string ReportName)
        {
            try
            {
                //********************** Dynamic parameter with procedure (new code) **************************
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter TempParam;

                TempParam = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@ModuleCode", ModuleCode, DbType.String);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@ReportName", ReportName, DbType.String);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(TempParam);

                // The column list is read from the same "replication" connection as the inline
                // reports.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");

                // The synchronous helper call runs in Task.Run so the method can be awaited.
                DataTable ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetReportHeader]", paramCol, CommandType.StoredProcedure);
                });
                // The list is created before the row check, so callers get an empty list rather
                // than null when nothing comes back.
                List<Entity.Admin.Report.ClsReportHeader> ObjReportHeader = new List<ClsReportHeader>();

                if (ds != null && ds.Rows.Count > 0)
                {
                    // Projects each row into a ClsReportHeader. The result must contain ColumnName
                    // and SystemColumnName columns or Field throws.
                    IList<ClsReportHeader> ObjRH = (from row in ds.AsEnumerable()
                                                    select new Entity.Admin.Report.ClsReportHeader
                                                    {
                                                        // Field<string> returns null for a database NULL.
                                                        // The null-forgiving operator only silences the
                                                        // compiler, so a null can still reach the property.
                                                        ColumnName = row.Field<string>("ColumnName")!,
                                                        SystemColumnName = row.Field<string>("SystemColumnName")!,
                                                    })
                                           .ToList();
                    // AddRange copies the projected items into the list that was created up front.
                    ObjReportHeader.AddRange(ObjRH);
                }
                //********************** Dynamic parameter with procedure (new code) **************************
                return ObjReportHeader;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists objects with their expiry, active and visibility flags and a TotalObjects count,
        /// filtered by domain, filter values, search text and object code, for the given user.
        /// </summary>
        public async Task<List<ClsLIObjectList>> GetAllLIMailgunObjectList(string UserCode, ClsLIObjectFilters ObjFilters)
        {
            try
            {
                //********************** Dynamic parameter with procedure (new code) **************************
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter TempParam;

                TempParam = new DataHelper.DataHelper.DBParameter("@DomainID", ObjFilters.DomainID, DbType.Int64);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@FilterValues", ObjFilters.FilterValues, DbType.String);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@SearchText", ObjFilters.SearchText, DbType.String);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@ObjectCode", ObjFilters.ObjectCode, DbType.String);
                paramCol.Add(TempParam);

                TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(TempParam);

                // Unlike the report methods, this one connects through the "mailgun" connection
                // name, and the procedure lives in the dbo schema rather than API.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "mailgun");

                DataTable ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[GetAllLIMailgunObjectList]", paramCol, CommandType.StoredProcedure);
                });
                // It is created empty before the check, so no rows yields an empty list and never
                // null.
                List<Entity.Admin.Shared.ClsLIObjectList> ObjList = new List<ClsLIObjectList>();

                if (ds != null && ds.Rows.Count > 0)
                {
                    IList<ClsLIObjectList> List = (from row in ds.AsEnumerable()
                                                   select new Entity.Admin.Shared.ClsLIObjectList
                                                   {
                                                       // The string columns accept NULL as null. IsExpire,
                                                       // IsActive, IsVisible and TotalObjects use
                                                       // non-nullable Field<bool> and Field<int>, which
                                                       // throw on a database NULL or a column of a
                                                       // different type.
                                                       ObjectCodeOrID = row.Field<string>("ObjectCodeOrID")!,
                                                       ParentID = row.Field<string>("ParentID")!,
                                                       ObjectUniqueID = row.Field<string>("ObjectUniqueID")!,
                                                       ObjectName = row.Field<string>("ObjectName")!,
                                                       IsExpire = row.Field<bool>("IsExpire"),
                                                       IsActive = row.Field<bool>("IsActive"),
                                                       IsVisible = row.Field<bool>("IsVisible"),
                                                       TotalObjects = row.Field<int>("TotalObjects")
                                                   })
                                          .ToList();
                    // The projected rows are appended in the order the procedure returned them.
                    ObjList.AddRange(List);
                }
                //********************** Dynamic parameter with procedure (new code) **************************
                return ObjList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Information Reports

        /// <summary>
        /// Picks the stored procedure from ReportName, then either queues it through
        /// SendReportRequest under "LIBRARY" or runs it inline. The individual report's tables are
        /// merged through AllReport, and the organization report returns its first table.
        /// </summary>
        public async Task<string> GetInfoReports(string UserCode, ClsInfoReportFilters ObjReportFilters)
        {
            // It is declared outside the try block so the unrecognized-name branch can return it
            // unchanged as an empty string.
            var ObjResponse = "";
            try
            {
                // ReportName is upper-cased without a null check, so a null name throws
                // NullReferenceException here. A name matching neither value returns an empty
                // response without queuing or executing anything.
                if (ObjReportFilters.ReportName.ToUpper() == "USERINFOINDIVIDUALREPORT")
                {
                    ObjReportFilters.procName = "[API].[UserInfoIndividualReport]";
                }
                else if (ObjReportFilters.ReportName.ToUpper() == "INFOORGANIZATIONREPORT")
                {
                    ObjReportFilters.procName = "[API].[InfoOrganizationReport]";
                }
                else
                {
                    return ObjResponse;
                }

                // The filter reaches this point only after procName has been set by the name
                // check, so the queued request always names one of the two procedures.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // Unlike the other report methods, procName is not assigned here because the
                    // name check above already set it, so it is included in this snapshot.
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);

                    ObjResponse = await SendReportRequest(UserCode, "LIBRARY", ObjReportFilters);
                }
                else
                {

                    //********************** Dynamic parameter with procedure (new code) **************************
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter TempParam;

                    // The same seven parameters are sent to both procedures, so both must accept
                    // this parameter set.
                    TempParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@InfoIDs", ObjReportFilters.InfoIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(TempParam);
                    // The information reports read through the "replication" connection like the
                    // other inline reports.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    // ExecuteDataSet is used instead of ExecuteDataTable because the individual
                    // report returns several result sets that AllReport combines.
                    DataSet ds = await Task.Run(() =>
                    {
                        // This executes the procedure chosen above from ReportName.
                        return objDBHelper.ExecuteDataSet(ObjReportFilters.procName, paramCol, CommandType.StoredProcedure);
                    });

                    // The name is checked again, case-insensitively, to choose how the DataSet is
                    // turned into JSON, because the two procedures return different shapes.
                    if (ObjReportFilters.ReportName.ToUpper() == "USERINFOINDIVIDUALREPORT")
                    {
                        if (ds != null)
                        {
                            //Common method to combine all data tables into single datatable based on user id.
                            ObjResponse = await AllReport(ds, "Ref_User_ID");
                        }
                    }
                    else if (ds.Tables[0].Rows.Count > 0)
                    {
                        // For the organization report only the first result set is serialized, and
                        // a zero-row first table leaves the response empty.
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds.Tables[0]);
                    }

                }
                // The response is an empty string when the result had no rows to serialize.
                return ObjResponse;
                //********************** Dynamic parameter with procedure (new code) **************************
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region User Reports

        /// <summary>
        /// Returns the domain user data review rows as indented JSON, or queues the request under
        /// "UserDataReviewReport" when executeProcess is "exe". The inline path returns an empty
        /// string when no rows come back.
        /// </summary>
        public async Task<string> GetDomainUserDataReviewReports(string UserCode, ClsUserDataReviewReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // Any value other than exactly "exe" runs the procedure inline.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // procName is set before the snapshot is serialized so the queued request
                    // names the procedure.
                    ObjReportFilters.procName = "[API].[GetDomainUserDataReviewReports]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "UserDataReviewReport", ObjReportFilters);
                }
                else
                {
                    //********************** Dynamic parameter with procedure(new code) **************************
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter TempParam;

                    TempParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(TempParam);

                    // MasterID is a single value here, where the other reports take a
                    // MasterDataIDs list, and it is still sent as a string.
                    TempParam = new DataHelper.DataHelper.DBParameter("@MasterID", ObjReportFilters.MasterID, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(TempParam);

                    // It reads from the "replication" connection name like the other inline
                    // reports.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                    DataTable ds = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataTable("[API].[GetDomainUserDataReviewReports]", paramCol, CommandType.StoredProcedure);
                    });
                    // A null or empty table leaves ObjResponse as an empty string rather than a
                    // marker.
                    if (ds != null && ds.Rows.Count > 0)
                    {
                        // This is the only report in the file serialized with indented formatting,
                        // so its JSON has line breaks and indentation that the others lack.
                        ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds, Newtonsoft.Json.Formatting.Indented);
                    }
                    //********************** Dynamic parameter with procedure (new code) **************************

                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Module Enrolment

        /// <summary>
        /// Returns module enrolment rows as JSON, queues the report when executeProcess is "exe",
        /// or queues it anyway when the count procedure returns more rows than the domain's report
        /// row limit.
        /// </summary>
        public async Task<string> GetUserModuleEnrolmentReport(string UserCode, ClsModuleEnrolmentFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // An explicit "exe" skips the count check and always queues the report.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserModuleEnrolmentReport]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // "MODULEENROLMENT" is the category used for both the explicit and the
                    // over-limit queuing paths.
                    ObjResponse = await SendReportRequest(UserCode, "MODULEENROLMENT", ObjReportFilters);
                }
                else
                {
                    #region Get Count Based on Role

                    //********************** Dynamic parameter with procedure (new code) **************************
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter TempParam;

                    TempParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ReportType", ObjReportFilters.ReportType, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ModuleType", ObjReportFilters.ModuleType, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ModuleIDs", ObjReportFilters.ModuleIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, DbType.String);
                    paramCol.Add(TempParam);

                    // Level is passed through as a string like the other filter values.
                    TempParam = new DataHelper.DataHelper.DBParameter("@Level", ObjReportFilters.Level, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@ReportName", ObjReportFilters.ReportName, DbType.String);
                    paramCol.Add(TempParam);

                    // One helper instance and one parameter collection serve both the count query
                    // and the report query below.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");

                    // The count procedure runs synchronously on the calling thread rather than
                    // through Task.Run, so the method blocks here until it returns.
                    DataTable dsCount = objDBHelper.ExecuteDataTable("[API].[GetUserModuleEnrolmentReportCount]", paramCol, CommandType.StoredProcedure);
                    // The number of rows in the count result is compared, not a value read from
                    // inside it.
                    var rowsCount = dsCount.Rows.Count;
                    // GetReportRowCount supplies the domain's limit. The comparison below is
                    // strict, so a result of exactly the limit still runs inline.
                    var reportRowCount = await GetReportRowCount(ObjReportFilters.DomainID);

                    // For example, with a limit of 5000, a count result of 5001 rows queues the
                    // report, while 5000 rows runs the full report inline.
                    if (rowsCount > reportRowCount)
                    {
                        ObjResponse = "EXCEEDED";
                        // procName is set before serializing so the queued snapshot names the full
                        // report procedure, not the count procedure.
                        ObjReportFilters.procName = "[API].[GetUserModuleEnrolmentReport]";
                        ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                        // The response becomes whatever SendReportRequest returns, which replaces
                        // the value assigned just above.
                        ObjResponse = await SendReportRequest(UserCode, "MODULEENROLMENT", ObjReportFilters);
                    }
                    else
                    {
                        // The full report reuses the same parameter collection that was already
                        // sent to the count procedure.
                        DataTable ds = await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteDataTable("[API].[GetUserModuleEnrolmentReport]", paramCol, CommandType.StoredProcedure);
                        });

                        // A null or empty table leaves the response as an empty string.
                        if (ds != null && ds.Rows.Count > 0)
                        {
                            ObjResponse = Newtonsoft.Json.JsonConvert.SerializeObject(ds);
                        }
                    }

                    #endregion

                    //********************** Dynamic parameter with procedure (new code) **************************
                }

                // Callers receive a request result, report JSON or an empty string, depending on
                // which branch ran.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region User Rights Fetch

        /// <summary>
        /// Returns each user's rights as JSON built by AllReport from every result set the
        /// procedure returns, or queues the request under "ALLMASTER" when executeProcess is "exe".
        /// </summary>
        public async Task<string> GetUserRightsList(string UserCode, ClsCommonReportFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                // The exact "exe" value selects queuing, and anything else runs the procedure
                // inline.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetUserRightsList]";
                    ObjReportFilters.ReportFilters = Newtonsoft.Json.JsonConvert.SerializeObject(ObjReportFilters);
                    // procName is assigned before the snapshot is serialized so the queued request
                    // names the rights procedure.
                    ObjResponse = await SendReportRequest(UserCode, "ALLMASTER", ObjReportFilters);
                }
                else
                {
                    //********************** Dynamic parameter with procedure (new code) **************************
                    DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter TempParam;

                    // Five parameters are sent: the domain id as Int64, and the search fields,
                    // master data IDs and user code as strings.
                    TempParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, DbType.Int64);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchBy", ObjReportFilters.SearchBy, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@SearchValue", ObjReportFilters.SearchValue, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, DbType.String);
                    paramCol.Add(TempParam);

                    TempParam = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(TempParam);

                    // It reads through the "replication" connection name like the other inline
                    // reports.
                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");

                    // A DataSet is fetched because the procedure's result sets are all passed to
                    // AllReport together.
                    DataSet ds = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataSet("[API].[GetUserRightsList]", paramCol, CommandType.StoredProcedure);
                    });
                    // A null DataSet skips AllReport and leaves the response as an empty string.
                    if (ds != null)
                    {
                        //Common method to combine all data tables into single datatable based on user id.
                        ObjResponse = await AllReport(ds, "Ref_User_ID");
                    }
                }

                // Returns the SendReportRequest result on the queued path and the combined JSON or
                // an empty string on the inline path.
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
