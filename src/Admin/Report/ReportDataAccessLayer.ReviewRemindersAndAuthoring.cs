/*
 * Runs review-reminder and authoring reports, either by handing a request to SendReportRequest or
 * by calling the matching stored procedure directly and returning JSON. Every public method first
 * checks executeProcess: when it equals "exe", the method stamps procName, serializes the whole
 * filter object into ReportFilters and passes it on with a category string ("ReviewReminder" or
 * "AUTHORING"). Otherwise it binds the filter fields as stored-procedure parameters, runs them
 * through an MSSqlDBHelper built from the class's _configuration with the "replication" name, and
 * serializes the result. The three review-reminder methods return an empty string when nothing
 * comes back, while the authoring methods return the sentinel "NORECORDSFOUND".
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Admin;
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.DataAccessLayer.Admin.Report
{
    public partial class ReportDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Serves two reports through one entry point, chosen by ReportName: "REVIEWREMINDERREPORT"
        /// and "OBJECTWITHNOREMINDER" each map to their own stored procedure, and the same thirteen
        /// filter parameters plus UserCode are sent to either.
        /// </summary>
        public async Task<string> GetReviewReminderReport(string UserCode, ClsSPOCReviewReminderFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                // The comparison is ordinal and case-sensitive, so "EXE" or "Exe" falls through to
                // the direct query path instead of the request path.
                if (ObjReportFilters.executeProcess == "exe")
                {
                    // ReportName is upper-cased before the comparison, so a null ReportName throws
                    // here. A name that matches neither report returns an empty string without
                    // queuing anything.
                    if (ObjReportFilters.ReportName.ToUpper() == "REVIEWREMINDERREPORT")
                    {
                        // procName has to be set before the serialization below so that the JSON
                        // handed to SendReportRequest names the procedure to run.
                        ObjReportFilters.procName = "[API].[GetReviewReminderReport]";
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "OBJECTWITHNOREMINDER")
                    {
                        ObjReportFilters.procName = "[API].[GetObjectwithNoReminderReport]";
                    }
                    else
                    {
                        return ObjResponse;
                    }

                    // The object is serialized before ReportFilters is assigned, so the
                    // ReportFilters value inside this JSON is whatever the property held on entry,
                    // not this JSON itself.
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);

                    // The request is filed under the "ReviewReminder" category, and whatever
                    // string SendReportRequest returns becomes the method's result.
                    ObjResponse = await SendReportRequest(UserCode, "ReviewReminder", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    // Only the domain ID is bound as Int64. Every other filter, including ID lists
                    // and MailSendDate, is bound as a string, so it reaches the procedure in the
                    // text form the caller supplied.
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64));
                    paramCol.Add(new DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@DocumentTopicIDs", ObjReportFilters.DocumentTopicIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ObjectType", ObjReportFilters.ObjectType, System.Data.DbType.String));
                    // The filter's RefCourseIDs field is bound to a parameter named @CourseIDs
                    // here, while the authoring report binds the same field as @RefCourseIDs.
                    paramCol.Add(new DBParameter("@CourseIDs", ObjReportFilters.RefCourseIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@DocumentIDs", ObjReportFilters.DocumentIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserEmailID", ObjReportFilters.UserEmailID, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReviewerCode", ObjReportFilters.ReviewerCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserStatus", ObjReportFilters.UserStatus, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@MailSendDate", ObjReportFilters.MailSendDate, System.Data.DbType.String));
                    // UserCode comes from the method argument, not from the filter object, so the
                    // same filters can be run for different requesting users.
                    paramCol.Add(new DBParameter("@UserCode", UserCode, System.Data.DbType.String));

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    DataTable ObjDataSet = null;

                    // ReportName is checked again on this path, after the parameters have been
                    // built, so a null ReportName throws here as well.
                    if (ObjReportFilters.ReportName.ToUpper() == "REVIEWREMINDERREPORT")
                    {
                        // Task.Run moves the synchronous ExecuteDataTable call onto the thread
                        // pool so the awaiting caller is not blocked while the procedure runs.
                        ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetReviewReminderReport]", paramCol, CommandType.StoredProcedure));
                    }
                    else if (ObjReportFilters.ReportName.ToUpper() == "OBJECTWITHNOREMINDER")
                    {
                        ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetObjectwithNoReminderReport]", paramCol, CommandType.StoredProcedure));
                    }


                    // ObjDataSet stays null when ReportName matches neither report, so an unknown
                    // name on this path also yields an empty string rather than an error.
                    if (ObjDataSet != null)
                    {
                        // Newtonsoft.Json writes a DataTable as a JSON array with one object per
                        // row, keyed by column name.
                        ObjResponse = JsonConvert.SerializeObject(ObjDataSet);
                    }
                }
                return ObjResponse;
            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Runs a single fixed procedure with no ReportName switch, and takes a smaller set of
        /// user-centred filters (email, reviewer, status, update date, resolution flag) than the
        /// general review-reminder report.
        /// </summary>
        public async Task<string> GetInactiveUserReviewReminderReport(string UserCode, ClsSPOCReviewReminderFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if(ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetInactiveUserReviewReminderReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // This uses the same "ReviewReminder" category as the general report, so the
                    // procName stamped just above is the only thing that tells the two requests
                    // apart.
                    ObjResponse = await SendReportRequest(UserCode, "ReviewReminder", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64));
                    paramCol.Add(new DBParameter("@UserEmailID", ObjReportFilters.UserEmailID, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReviewerCode", ObjReportFilters.ReviewerCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserStatus", ObjReportFilters.UserStatus, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserUpdateDate", ObjReportFilters.UserUpdateDate, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@IsReviewResolved", ObjReportFilters.IsReviewResolved, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, System.Data.DbType.String));

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    // ExecuteDataSet is used here instead of ExecuteDataTable, and only the first
                    // result table is returned.
                    var _ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetInactiveUserReviewReminderReport]", paramCol, CommandType.StoredProcedure));

                    // When the procedure yields no result sets, ObjResponse keeps its initial
                    // empty string. A first table with zero rows still serializes, giving "[]".
                    if (_ObjDataSet.Tables.Count > 0 )
                        ObjResponse = JsonConvert.SerializeObject(_ObjDataSet.Tables[0]);
                }

                return ObjResponse;

            }
            catch (Exception error)
            {
                throw error;
            }
        }



        public async Task<string> GetDepartmentReviewReminderReport(string UserCode, ClsSPOCReviewReminderFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";

                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[GetDepartmentReviewReminderReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "ReviewReminder", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64));
                    paramCol.Add(new DBParameter("@UserEmailID", ObjReportFilters.UserEmailID, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReviewerCode", ObjReportFilters.ReviewerCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserStatus", ObjReportFilters.UserStatus, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserUpdateDate", ObjReportFilters.UserUpdateDate, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@IsReviewResolved", ObjReportFilters.IsReviewResolved, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, System.Data.DbType.String));

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    // Any result sets after the first one are ignored; the check below decides
                    // between "" and the JSON of Tables[0].
                    var _ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetDepartmentReviewReminderReport]", paramCol, CommandType.StoredProcedure));

                    if (_ObjDataSet.Tables.Count > 0)
                        ObjResponse = JsonConvert.SerializeObject(_ObjDataSet.Tables[0]);
                }

                return ObjResponse;

            }
            catch (Exception error)
            {
                throw error;
            }
        }


        /// <summary>
        /// Authoring report at individual level. Its direct path passes the whole DataSet to
        /// AllReport with the key column "Ref_User_ID" instead of serializing a table itself.
        /// </summary>
        public async Task<string> GeAuthoringIndivisualReport(string UserCode, ClsAuthoringIndividualFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if (ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[USP_AuthoringIndividualReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    // Requests from both authoring methods go under the "AUTHORING" category, so
                    // procName is what distinguishes the individual report from the organizational
                    // one.
                    ObjResponse = await SendReportRequest(UserCode, "AUTHORING", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    // Besides the audience, master-data and search filters shared with the
                    // organizational report, this report also binds course IDs, course type,
                    // published course, topic and category IDs, three date strings and course
                    // status.
                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportName", ObjReportFilters.ReportName, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@RefCourseIDs", ObjReportFilters.RefCourseIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@RefCourseTypeId", ObjReportFilters.RefCourseTypeId, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@PublishCourseId", ObjReportFilters.PublishCourseId, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@TopicIds", ObjReportFilters.TopicIds, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@CategoryIds", ObjReportFilters.CategoryIds, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@CreatedDate", ObjReportFilters.CreatedDate, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ModifiedDate", ObjReportFilters.ModifiedDate, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@PublishedDate", ObjReportFilters.PublishedDate, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@CourseStatus", ObjReportFilters.CourseStatus, System.Data.DbType.String));
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    // A separate settings data-access object is built from the same _configuration
                    // to read the per-domain "txtReportRowCount" switch.
                    DomainSettingDataAccessLayer domainSettingDataAccessLayer = new DomainSettingDataAccessLayer(_configuration);//with parameterized constructor
                    // DomainID is converted with Convert.ToInt64 for this lookup. The setting is
                    // queried once to test for entries and again to read the first one, so it is
                    // fetched twice.
                    if (domainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        // The first entry's SwitchOptions is converted to Int64, so a value that
                        // cannot be converted throws and ends the report call before the procedure
                        // runs.
                        var rowCount = Convert.ToInt64(domainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    // The procedure runs on the thread pool through Task.Run, and its full DataSet
                    // is kept for AllReport rather than only the first table.
                    DataSet ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_AuthoringIndividualReport]", paramCol, CommandType.StoredProcedure));

                    // Only a null DataSet maps to "NORECORDSFOUND" here. A non-null DataSet with
                    // empty tables is still handed to AllReport, which decides what to return.
                    if (ObjDataSet != null)
                    {
                        ObjResponse = await AllReport(ObjDataSet, "Ref_User_ID");
                    }
                    else
                    {
                        ObjResponse = "NORECORDSFOUND";
                    }
                }

                return ObjResponse;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Authoring report at organizational level, with a narrower filter set than the individual
        /// report (no course IDs, dates or status). It returns a single serialized table and turns
        /// every empty outcome into "NORECORDSFOUND".
        /// </summary>
        public async Task<string> GetAuthoringOrganizationalReport(string UserCode, ClsAuthoringOrganizationalFilters ObjReportFilters)
        {
            try
            {
                string ObjResponse = "";
                if(ObjReportFilters.executeProcess == "exe")
                {
                    ObjReportFilters.procName = "[API].[USP_GetAuthoringOrganizationalReport]";
                    ObjReportFilters.ReportFilters = JsonConvert.SerializeObject(ObjReportFilters);
                    ObjResponse = await SendReportRequest(UserCode, "AUTHORING", ObjReportFilters);
                }
                else
                {
                    DBParameterCollection paramCol = new DBParameterCollection();

                    paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64));
                    paramCol.Add(new DBParameter("@UserCode", UserCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportName", ObjReportFilters.ReportName, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportType", ObjReportFilters.ReportType, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@ReportBasedOn", ObjReportFilters.ReportBasedOn, System.Data.DbType.String));
                    paramCol.Add(new DBParameter("@RefCourseTypeId", ObjReportFilters.RefCourseTypeId, System.Data.DbType.String));
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration, "replication");

                    // Fetch row count setting for the report.
                    DomainSettingDataAccessLayer domainSettingDataAccessLayer = new DomainSettingDataAccessLayer(_configuration);//with parameterized constructor
                    // This is the same "txtReportRowCount" domain-setting lookup as in the
                    // individual report, with the same double fetch and Int64 conversion.
                    if (domainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount").Count > 0)
                    {
                        var rowCount = Convert.ToInt64(domainSettingDataAccessLayer.GetDomainSettingsUsingSwitchNameDA(Convert.ToInt64(ObjReportFilters.DomainID), "txtReportRowCount")[0].SwitchOptions);
                    }

                    // Unlike the individual report, only a single DataTable is requested here, so
                    // any additional result sets from the procedure are not seen.
                    DataTable ObjDataSet = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[USP_GetAuthoringOrganizationalReport]", paramCol, CommandType.StoredProcedure));

                    if (ObjDataSet != null)
                    {
                        // A table with no rows is reported as "NORECORDSFOUND" rather than
                        // serialized. For example, a domain with no matching authors returns that
                        // sentinel, not an empty array.
                        if (ObjDataSet.Rows.Count == 0)
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }
                        else
                        {
                            ObjResponse = JsonConvert.SerializeObject(ObjDataSet);
                        }
                        // Whichever branch set the value above, a bare "[]" never reaches the
                        // caller from this method; callers only need to check for
                        // "NORECORDSFOUND".
                        if (ObjResponse == "[]")
                        {
                            ObjResponse = "NORECORDSFOUND";
                        }

                    }
                    else
                    {
                        // A null table from the helper is reported with the same sentinel as an
                        // empty one, so callers cannot tell the two cases apart.
                        ObjResponse = "NORECORDSFOUND";
                    }
                }

                return ObjResponse;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
}
