/*
 * Reads and writes the admin area's audience data through SQL Server stored procedures. That
 * covers audiences, target-audience filters, audience rules and their conditions, rule-to-audience
 * assignments, data categories, recommendation rules, user-rule mappings and queued audience
 * reports. Nearly every method follows one path: fill a DBParameterCollection, build a fresh
 * MSSqlDBHelper from the injected configuration, run the procedure inside Task.Run, then return
 * the DataSet or DataTable as is or turn it into a status string or entity list. A few shared
 * procedures serve many operations and are steered by a @Flag or @Task value. The only instance
 * state is the configuration and a ClsCommon used by the name-checking writes.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.AudienceManagement;
using Galravia.API.DataAccessLayer.Common;
using Microsoft.AspNetCore.Http;
using System.Web;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Galravia.API.Entity.Admin.Shared;
using System.Security.Policy;
using Galravia.API.Entity;
using System.Linq;
using Newtonsoft.Json;
using Galravia.API.Security;
using System.Security.Cryptography;

namespace Galravia.API.DataAccessLayer.Admin.AudienceManagement
{
    /// <summary>
    /// The class keeps almost nothing between calls. The constructor only stores the configuration,
    /// and each method builds its own parameter collection and helper. The one exception is
    /// objCommonFunction, which the name-checking writes overwrite on each call.
    /// </summary>
    public class AudienceDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and passed into every MSSqlDBHelper the methods create. No
        /// method reads it for any other purpose.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Assigned a new ClsCommon at the start of AudienceMasterAdd, AudienceMasterUpdate and
        /// AddRuleCondition. It is used only for the special-character check in those methods.
        /// Because it is an instance field rather than a local, it holds whichever instance the
        /// latest of those calls created. AddAudienceRuleNames uses a local ClsCommon instead.
        /// </summary>
        ClsCommon objCommonFunction;
        /// <summary>
        /// The lambda approves a server certificate only when validation reported
        /// SslPolicyErrors.None. Since it is appended with +=, it joins any handlers that other
        /// code has registered on the same process-wide callback rather than replacing them.
        /// </summary>
        static AudienceDataAccessLayer()
        {
            // The handler is added to the process-wide ServicePointManager callback once per
            // process, when the type is first used.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// Only stores the configuration; no connection or helper is created here. The first
        /// database contact happens inside whichever method is called first.
        /// </summary>
        public AudienceDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;

        }

        public async Task<DataSet> AudienceMasterList(AudienceMaster objAudienceMaster)
        {
            DataSet DsAudienceMasterList = new DataSet();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Flag", "AudienceMasterList", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is a blocking call, so it runs on a thread-pool thread and the
                // await frees the calling thread in the meantime; the database work itself stays
                // synchronous. The same Task.Run wrapping recurs in almost every method of the
                // class.
                DsAudienceMasterList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                // A bare throw passes the original exception on to the caller with its stack trace
                // intact. The many catch blocks in this class that contain only throw behave the
                // same way.
                throw;
            }
            return DsAudienceMasterList;
        }
        public async Task<DataSet> AudienceFilterDataList(AudienceMaster objAudienceMaster)
        {
            DataSet DSAudienceFilterDataList;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Flag", "FilterMasterData", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@SEARCHKEYWORD", objAudienceMaster.Search, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DSAudienceFilterDataList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[TargetAudienceFilterData]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                throw;
            }
            return DSAudienceFilterDataList;
        }
        /// <summary>
        /// Creates an audience after screening its name, and returns one of three kinds of string.
        /// FIELDREQUIRED means the name is null or empty. INVALIDINPUT means the name contains a
        /// character from sqlSpecChar. Otherwise the Result column of the procedure's first row is
        /// returned. The first two outcomes return before any parameter is built, so rejected input
        /// never reaches the database. Only the name is screened; Audience_Description goes through
        /// as given.
        /// </summary>
        public async Task<String> AudienceMasterAdd(AudienceMaster objAudienceMaster)
        {
            try
            {
                // The set of characters that makes a name invalid, handed to
                // ClsCommon.IsContainSpecialChar below. The same literal is repeated in
                // AudienceMasterUpdate, AddAudienceRuleNames and AddRuleCondition, so changing the
                // allowed characters means editing every copy.
                string sqlSpecChar = @"[*|{|}|$|!|#|%|^|&|=|+|\/|~|`|@|?|<|>]";
                objCommonFunction = new ClsCommon();
                // Only null and the empty string count as missing. A name made of spaces passes
                // this test and goes on to the special-character check.
                if (objAudienceMaster.Audience_Name != null && objAudienceMaster.Audience_Name != "")
                {
                    if (!objCommonFunction.IsContainSpecialChar(objAudienceMaster.Audience_Name, sqlSpecChar))
                    {
                        DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                        DBParameter ObJDBParameter = new DBParameter("@Flag", "AudienceMasterAdd", DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        // GroupID is sent as a string. Its format and meaning are settled between
                        // the caller and the procedure, not checked here.
                        ObJDBParameter = new DBParameter("@GroupID", objAudienceMaster.GroupID, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Audience_Name", objAudienceMaster.Audience_Name, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Audience_Description", objAudienceMaster.Audience_Description, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@CREATED_BY", objAudienceMaster.CREATED_BY, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);

                        MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                        DataTable DsResult = new DataTable();
                        DsResult = await Task.Run(() =>
                        {
                            // The same [API].[AudienceMaster] procedure as the list call; the
                            // @Flag value "AudienceMasterAdd" selects the insert branch.
                            // ExecuteDataTable is used because only the single status row is read
                            // back.
                            return objDBHelper.ExecuteDataTable("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                        });
                        // The first row's Result cell is the status handed back to the caller, for
                        // example a success or duplicate code chosen by the procedure. A DBNull
                        // cell becomes an empty string through ToString. If the procedure returns
                        // no rows, Rows[0] throws IndexOutOfRangeException, and the rethrow passes
                        // it to the caller.
                        return Convert.ToString(DsResult.Rows[0]["Result"].ToString());
                    }
                    else
                    {
                        return "INVALIDINPUT";
                    }
                }
                else
                {
                    return "FIELDREQUIRED";
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Updates an audience with the same screening and return codes as AudienceMasterAdd. On
        /// top of the add parameters it sends the audience code and the ACTIVE_FLAG. It sends
        /// UPDATED_BY instead of CREATED_BY. As with the add, only the name is screened, and the
        /// status string comes from the first row's Result column.
        /// </summary>
        public async Task<string> AudienceMasterUpdate(AudienceMaster objAudienceMaster)
        {
            try
            {
                string sqlSpecChar = @"[*|{|}|$|!|#|%|^|&|=|+|\/|~|`|@|?|<|>]";
                objCommonFunction = new ClsCommon();
                if (objAudienceMaster.Audience_Name != null && objAudienceMaster.Audience_Name != "")
                {
                    if (!objCommonFunction.IsContainSpecialChar(objAudienceMaster.Audience_Name, sqlSpecChar))
                    {
                        DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                        DBParameter ObJDBParameter = new DBParameter("@Flag", "AudienceMasterUpdate", DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        // The audience code is sent as a string here and in the delete and filter
                        // calls. The export and target-audience methods pass their audience codes
                        // typed as Guid instead.
                        ObJDBParameter = new DBParameter("@Audience_Code", objAudienceMaster.Audience_Code, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@GroupID", objAudienceMaster.GroupID, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Audience_Name", objAudienceMaster.Audience_Name, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@Audience_Description", objAudienceMaster.Audience_Description, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        // ACTIVE_FLAG goes through as a Boolean, so the same update call both
                        // edits the fields and switches the audience on or off.
                        ObJDBParameter = new DBParameter("@ACTIVE_FLAG", objAudienceMaster.ACTIVE_FLAG, DbType.Boolean, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        ObJDBParameter = new DBParameter("@UPDATED_BY", objAudienceMaster.UPDATED_BY, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(ObJDBParameter);
                        MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                        DataTable DsResult = new DataTable();
                        DsResult = await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteDataTable("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                        });
                        // Same status read as in AudienceMasterAdd: the first row's Result column,
                        // converted to a string. An empty result table makes Rows[0] throw.
                        return Convert.ToString(DsResult.Rows[0]["Result"].ToString());
                    }
                    else
                    {
                        return "INVALIDINPUT";
                    }
                }
                else
                {
                    return "FIELDREQUIRED";
                }



            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes an audience by code through the "AudienceMasterDelete" branch. Unlike add and
        /// update it performs no name check, so the call always reaches the database. It returns
        /// the first row's Result cell as a string.
        /// </summary>
        public async Task<string> AudienceMasterDelete(AudienceMaster objAudienceMaster)
        {
            string returnResult;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Flag", "AudienceMasterDelete", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Audience_Code", objAudienceMaster.Audience_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@UPDATED_BY", objAudienceMaster.UPDATED_BY, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable DsResult = new DataTable();
                DsResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // The status is stored in returnResult and returned after the try block. Any
                // failure, including an empty table at Rows[0], leaves through the rethrow
                // instead.
                returnResult = Convert.ToString(DsResult.Rows[0]["Result"].ToString());
            }
            catch
            {
                throw;
            }
            return returnResult;
        }
        /// <summary>
        /// Returns the user rows exported for one audience in one domain, from
        /// [dbo].[USP_ExportAudienceUsers], with the audience code typed as Guid. When the helper
        /// gives back null or a table with zero rows, the caller still receives a non-null
        /// DataTable. That table is the empty one created at the top, with no columns, so code that
        /// reads column names must handle that case.
        /// </summary>
        public async Task<DataTable> ExportAudienceUser(long domainID, Guid audienceCode)
        {
            DataTable response = new DataTable();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Audience_Code", audienceCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[USP_ExportAudienceUsers]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // Example: a table with columns but zero rows is not passed through. The caller
                // sees the column-less placeholder instead of an empty table that keeps the
                // procedure's column layout.
                if (dt != null && dt.Rows.Count > 0)
                {
                    response = dt;
                }
            }
            catch
            {
                throw;
            }
            return response;
        }
        /// <summary>
        /// Shows who a target audience covers, choosing one of three procedures by Flag. "ALL"
        /// selects the full audience, "Inc" the inclusion view and "Exc" the exclusion view. All
        /// three receive the same two parameters: domain ID and audience code as a Guid. There is
        /// no try block, so exceptions reach the caller directly, which has the same effect as the
        /// bare rethrows elsewhere.
        /// </summary>
        public async Task<DataSet> Get_User_TargetAudience(TargetAudience objTargetAudience)
        {
            string Procedurename = "";
            // The comparisons are exact and case-sensitive, so "all" or "inc" match nothing. Any
            // unmatched Flag, including null, leaves Procedurename as the empty string, and that
            // empty name is what reaches ExecuteDataSet below.
            if (objTargetAudience.Flag == "ALL")
            {
                Procedurename = "[API].[Get_Target_Audience]";
            }
            else if (objTargetAudience.Flag == "Inc")
            {
                Procedurename = "[API].[USP_Create_UserAudience_Mapping_Inc_View]";
            }
            else if (objTargetAudience.Flag == "Exc")
            {
                Procedurename = "[API].[USP_Create_UserAudience_Mapping_Exc_View]";
            }
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter ObJDBParameter = new DBParameter("@REF_DOMAIN_ID", objTargetAudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(ObJDBParameter);
            ObJDBParameter = new DBParameter("@AUDIENCE_CODE", objTargetAudience.AudienceMaster_Code, DbType.Guid, ParameterDirection.Input);
            ObJParameterCOl.Add(ObJDBParameter);

            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            // Procedurename is captured by the lambda after the if/else chain has run, so the
            // helper sees the final choice.
            DataSet DSAudienceFilterDataList = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataSet(Procedurename, ObJParameterCOl, CommandType.StoredProcedure);
            });

            return DSAudienceFilterDataList;
        }
        public async Task<DataSet> TargetAudienceFilterList(AudienceMaster objAudienceMaster)
        {
            DataSet DSTargetAudienceFilterDataList;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", objAudienceMaster.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Flag", "AudienceList", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Audience_Code", objAudienceMaster.Audience_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DSTargetAudienceFilterDataList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                throw;
            }
            return DSTargetAudienceFilterDataList;
        }

        /// <summary>
        /// Saves an audience's filter definition through the update branch of
        /// [API].[TargetAudience]. It returns the value the helper's ExecuteNonQuery produces for
        /// that call, stored in a long; no result set is read. A failure surfaces as an exception
        /// through the rethrow rather than as a special return value.
        /// </summary>
        public async Task<long> TargetAudienceUpdate(TargetAudience objTargetAudience)
        {
            long returvalue;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Flag", "TargetAudienceUpdate", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Ref_Domain_ID", objTargetAudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@AudienceMaster_Code", objTargetAudience.AudienceMaster_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                // StrMasters, StrFilters and the three exclusion strings are passed through as
                // built by the caller, with no parsing or validation here. Their internal format
                // is a contract between the caller and the procedure.
                ObJDBParameter = new DBParameter("@StrMasters", objTargetAudience.StrMasters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrFilters", objTargetAudience.StrFilters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrFiltersExc", objTargetAudience.StrFiltersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrMastersExc", objTargetAudience.StrMastersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrAudienceExc", objTargetAudience.StrAudienceExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                // UpdatedBy goes out as Int64 here, while TargetAudienceAdd sends CreatedBy as a
                // string. The two calls identify the acting user with different types.
                ObJDBParameter = new DBParameter("@UpdatedBy", objTargetAudience.UpdatedBy, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                returvalue = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[API].[TargetAudience]", ObJParameterCOl, CommandType.StoredProcedure);
                });

            }
            catch (Exception)
            {
                throw;
            }
            return returvalue;
        }

        public async Task<DataSet> TargetAudienceList(TargetAudience objTargetAudience)
        {
            DataSet DSTargetAudienceList;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", objTargetAudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Flag", "TargetAudienceList", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DSTargetAudienceList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[TargetAudienceFilter]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                throw;
            }
            return DSTargetAudienceList;
        }

        public async Task<List<AudienceRule>> GetRuleList(long Ref_Domain_ID)
        {
            try
            {
                List<AudienceRule> listrules = new List<AudienceRule>();
                DBParameterCollection ObJParameterCOL = new DBParameterCollection();
                DBParameter ObjparameterRuleStatus = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOL.Add(ObjparameterRuleStatus);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GEN_AddAudienceRules]", ObJParameterCOL, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Several column names differ from the property names and must stay in step
                    // with the procedure's output. RuleDescription feeds Rule_Description,
                    // Audience_Name feeds Audience_Master, and ToDate feeds EndDate. The bool? and
                    // DateTime? fields turn DBNull into null. Valid_From and Valid_UpTo are read
                    // as strings, so those columns must hold string values, not datetimes, for
                    // Field<string> to succeed.
                    listrules = dt.AsEnumerable().Select(row => new AudienceRule
                    {
                        Rule_Code = Convert.ToString(row.Field<string>("Rule_Code")),
                        Rule_Name = row.Field<string>("Rule_Name"),
                        Rule_Description = row.Field<string>("RuleDescription"),
                        Audience_Master = row.Field<string>("Audience_Name"),
                        Rule_Condition_Master = row.Field<string>("Rule_Condition_Name"),
                        Valid_From = row.Field<string>("Valid_From"),
                        Valid_UpTo = row.Field<string>("Valid_UpTo"),
                        Is_Active = row.Field<bool?>("Is_Active"),
                        Is_MailSend = row.Field<bool?>("Is_MailSend"),
                        OneTimeAssign = row.Field<bool?>("OneTimeAssign"),
                        FromDate = row.Field<DateTime?>("FromDate"),
                        EndDate = row.Field<DateTime?>("ToDate"),
                        ProgressiveAssignment = row.Field<bool?>("ProgressiveAssignment"),
                        UpdatePastAssignment = row.Field<bool?>("UpdatePastAssignment"),



                    }).ToList();
                }
                // listrules is either the empty list from the top or the mapped list that replaced
                // it, so callers can iterate without a null check.
                return listrules;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the filters offered for progressive rule assignment. It uses the parameterless
        /// ExecuteDataSet overload, so nothing about the domain or user is sent. Each row of the
        /// first table becomes a ProgressiveFilter with its code and text.
        /// </summary>
        public async Task<List<ProgressiveFilter>> getprogressivefilter()
        {
            try
            {
                List<ProgressiveFilter> filterlist = new List<ProgressiveFilter>();

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dtfilter = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[SP_GetFilterForAudienceRuleAssignment]", CommandType.StoredProcedure);
                });
                // Rows are mapped only when the procedure returns exactly one table. Example: a
                // result with two tables, even if the first holds rows, yields an empty list, as
                // does a single table with zero rows.
                if (dtfilter.Tables.Count == 1 && dtfilter.Tables[0].Rows.Count > 0)
                {
                    // Filter_Code is read with a non-nullable Field<Guid>, which throws on a
                    // DBNull cell. Every filter row must therefore carry a code.
                    var t = dtfilter.Tables[0].AsEnumerable().Select(row => new ProgressiveFilter
                    {
                        Filter_Code = row.Field<Guid>("Filter_Code"),
                        Filter = row.Field<string>("Filter"),


                    }).ToList();
                    filterlist.AddRange(t);
                }

                return filterlist;



            }

            catch (Exception)
            {
                throw;
            }
        }
        public async Task<List<TargetedAudienceData>> RuleListData(AssignmenttargetAudience objassigntargetaudience)


        {
            try
            {
                List<TargetedAudienceData> targetaudiencelist = new List<TargetedAudienceData>();

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjparameterRuleStatus = new DBParameter("@Task", objassigntargetaudience.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);
                ObjparameterRuleStatus = new DBParameter("@RuleCode", objassigntargetaudience.Rule_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);
                ObjparameterRuleStatus = new DBParameter("@Ref_Domain_ID", objassigntargetaudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[USP_TargetAudienceAssignments]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // The tables are read by position. Tables[0] holds audience rows, Tables[1] the
                // assignment rows that become RulesData, and Tables[2] the template rows that
                // become ClsObjectTemplateList. Changing the order of the procedure's result sets
                // changes what lands in each property.
                DataSet Result = dt;
                // Mapping happens only when there are at least two tables and both the first and
                // second contain rows. Example: if Tables[0] has three audiences but Tables[1] is
                // empty, the method returns an empty list rather than audiences without data.
                if (Result.Tables.Count >= 2 && Result.Tables[0].Rows.Count > 0 && Result.Tables[1].Rows.Count > 0)
                {
                    // Each audience row gets its own Data and templateMapping lists, built from
                    // all rows of Tables[1] and Tables[2] with no matching on audience code.
                    // Example: with 2 audience rows and 5 assignment rows, each of the two results
                    // carries the same 5 RulesData values, as separate object instances.
                    var detailslist = Result.Tables[0].AsEnumerable().Select(row => new TargetedAudienceData
                    {
                        Audience_Code = row.Field<Guid>("Audience_Code"),
                        Audience_Name = row.Field<string>("Audience_Name"),
                        Rule_Condition_Code = row.Field<Guid>("Rule_Condition_Code"),
                        Rule_Condition_Name = row.Field<string>("Rule_Condition_Name"),
                        Valid_From = row.Field<DateTime?>("Valid_From"),
                        Valid_UpTo = row.Field<DateTime?>("Valid_UpTo"),
                        Data = Result.Tables[1].AsEnumerable().Select(t => new RulesData
                        {
                            AudienceAssignment_Code = t.Field<Guid>("AudienceAssignment_Code"),
                            AudienceConditionsMapping_Code = t.Field<Guid>("AudienceConditionsMapping_Code"),
                            assignmentModule_Code = t.Field<Guid>("assignmentModule_Code"),
                            assignmentModule = t.Field<string>("assignmentModule"),
                            objectID = t.Field<string>("objectID"),
                            objectName = t.Field<string>("objectName"),
                            selectAll = t.Field<bool>("selectAll"),
                            catalog = t.Field<bool>("catalog"),
                            expireINDays = t.Field<int?>("expireINDays"),
                            expireOn = t.Field<DateTime?>("expireOn"),
                            noOfAssignments = t.Field<int?>("No_Of_Assignments"),
                            Days = t.Field<int?>("Days"),
                            OnDate = t.Field<DateTime?>("OnDate"),
                            OnBasisOf = t.Field<Guid?>("OnBasisOf"),
                            isRecommended = t.Field<bool>("isRecommended"),
                            isAssignment = t.Field<bool>("isAssignment"),
                            dueDate = t.Field<DateTime?>("dueDate"),
                            dueDays = t.Field<int?>("dueDays"),
                            ObjectVersion = t.Field<Guid?>("ObjectVersion"),
                            WorkflowGroup = t.Field<Guid?>("WorkflowGroup"),
                            ObjectVersionName = t.Field<string>("ObjectVersionName"),
                            WorkflowGroupName = t.Field<string>("WorkflowGroupName"),
                            UserMaster = t.Field<string>("UserMaster"),
                            UserMasterData = t.Field<string>("UserMasterData"),
                            MapAdditionalData = t.Field<bool?>("MapAdditionalData"),
                            MasterID = t.Field<int?>("MasterID"),
                            MasterDataID = t.Field<int?>("MasterDataID"),
                        }).ToList(),
                        templateMapping = Result.Tables[2].AsEnumerable().Select(parameters => new ClsObjectTemplateList
                        {
                            ConfigureFrom = parameters.Field<string>("ConfigureFrom"),
                            EventType = parameters.Field<string>("EventType"),
                            ObjectType = parameters.Field<string>("ObjectType"),
                            ObjectID = parameters.Field<string>("ObjectID"),
                            EventCode = parameters.Field<Guid>("EventCode"),
                            EventName = parameters.Field<string>("EventName"),
                            TemplateCode = parameters.Field<Guid>("TemplateCode"),
                            TemplateName = parameters.Field<string>("TemplateName"),
                            ReferencePoint = parameters.Field<string>("ReferencePoint"),
                            AbsoluteDate = parameters.Field<string>("AbsoluteDate"),
                            DaysFormDate = parameters.Field<int>("DaysFormDate")
                        }).ToList(),
                    }).ToList();

                    // Non-nullable reads such as Field<Guid>("Audience_Code"),
                    // Field<bool>("selectAll") and Field<int>("DaysFormDate") throw on DBNull, so
                    // those columns must be filled in every row. The int?, DateTime? and Guid?
                    // reads accept DBNull as null. Any such exception comes out of the ToList
                    // above, before anything is added here.
                    targetaudiencelist.AddRange(detailslist);
                }
                return targetaudiencelist;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the audiences of a domain in the AudienceRule shape, with three fields filled.
        /// Rule_Code receives the Audience_Code column and Rule_Name and Rule_Description come from
        /// the matching columns. There is no try block, so errors reach the caller directly. With
        /// null or no rows the empty list from the top is returned.
        /// </summary>
        public async Task<List<AudienceRule>> GetAudienceList(long Ref_Domain_ID)
        {
            DBParameterCollection ObJParameterCOL = new DBParameterCollection();
            List<AudienceRule> listAudienceRules = new List<AudienceRule>();
            DBParameter ObjparameterRuleStatus = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOL.Add(ObjparameterRuleStatus);
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dt = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[API].[GetAudienceRulesData]", ObJParameterCOL, CommandType.StoredProcedure);
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                var listRules = dt.AsEnumerable().Select(row => new AudienceRule
                {
                    Rule_Code = row.Field<string>("Audience_Code"),
                    Rule_Name = row.Field<string>("Rule_Name"),
                    Rule_Description = row.Field<string>("Rule_Description"),
                }).ToList();
                listAudienceRules.AddRange(listRules);
            }
            return listAudienceRules;
        }
        /// <summary>
        /// Registers assignment-module objects for a domain by module name and module type through
        /// [dbo].[SP_InsertData_AssignmentModule_Objects]. The value returned by ExecuteNonQuery is
        /// discarded. The method returns the fixed text "Success" once the call finishes, and a
        /// database error arrives as an exception instead.
        /// </summary>
        public async Task<string> InsertData_AssignmentModule_Objects(long Ref_Domain_ID, string MName, string ModuleType, string UserCode)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjparameterMName = new DBParameter("@REF_DOMAIN_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterMName);
                ObjparameterMName = new DBParameter("@MODULE", MName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterMName);
                ObjparameterMName = new DBParameter("@ModuleType", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterMName);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[dbo].[SP_InsertData_AssignmentModule_Objects]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                return "Success";
            }
            catch
            {
                throw;
            }
        }
        public async Task<string> DelAssignment(AssignmenttargetAudience objassigntargetaudience, string UserCode)
        {
            string result = "";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjparameterRuleStatus = new DBParameter("@Task", objassigntargetaudience.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);
                ObjparameterRuleStatus = new DBParameter("@AudienceAssignment_Code", objassigntargetaudience.AudienceAssignment_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);
                ObjparameterRuleStatus = new DBParameter("@Ref_Domain_ID", objassigntargetaudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);
                ObjparameterRuleStatus = new DBParameter("@Created_By", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjparameterRuleStatus);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[USP_TargetAudienceAssignments]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only column 0 of row 0 is read; any further cells or rows the procedure
                    // returns are ignored.
                    result = dt.Rows[0][0].ToString();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the rule conditions of a domain from [API].[GetAudienceRulesConditionData]. The
        /// Condition_Description column is mapped into Rule_Condition_Description.
        /// Rule_Condition_Code is read as a non-nullable Guid, so a DBNull code throws. An empty
        /// list is returned when no rows come back.
        /// </summary>
        public async Task<List<AudienceRuleCondition>> GetConditionList(long Ref_Domain_ID)
        {
            DBParameterCollection ObJParameterCOL = new DBParameterCollection();
            List<AudienceRuleCondition> listRuleCondition = new List<AudienceRuleCondition>();
            DBParameter ObjparameterRuleStatus = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOL.Add(ObjparameterRuleStatus);
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dt = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[API].[GetAudienceRulesConditionData]", ObJParameterCOL, CommandType.StoredProcedure);
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                var listConditions = dt.AsEnumerable().Select(row => new AudienceRuleCondition
                {
                    Rule_Condition_Code = row.Field<Guid>("Rule_Condition_Code"),
                    Rule_Condition_Name = row.Field<string>("Rule_Condition_Name"),
                    Rule_Condition_Description = row.Field<string>("Condition_Description"),

                }).ToList();
                listRuleCondition.AddRange(listConditions);
            }
            return listRuleCondition;
        }
        /// <summary>
        /// Runs the assignment triggers for a module type across a look-back of Days through a
        /// procedure named without a schema. The name is resolved under SQL Server's usual rules
        /// for unqualified names rather than pinned to [API] or [dbo]. It returns the fixed
        /// "Success" once ExecuteNonQuery completes; errors arrive as exceptions.
        /// </summary>
        public async Task<string> RunAssignmentTriggers(long Ref_Domain_ID, string UserCode, string ModuleType, int Days)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@ModuleType", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Days", Days, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("RunAssignmentTriggers", ObJParameterCOl, CommandType.StoredProcedure);
                });
                return "Success";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns which audiences and which audience rules apply to a set of users, or queues the
        /// same query as a report. When executeProcess is "exe" nothing is read: the request is
        /// stored for later processing and an empty result object comes back at once. Otherwise the
        /// procedure's two result sets fill UserAudiences and UserAudienceRules.
        /// </summary>
        public async Task<UserAudienceAndAudienceRule> GetUserAudienceAndAudienceRules(APIRequestParameters aPIRequestParameters, long domainID, string loggedInUserCode) {
            DataSet dataSet = new DataSet();
            UserAudienceAndAudienceRule userAudienceAndAudienceRule = new UserAudienceAndAudienceRule();
            try
            {
                // The comparison is exact and case-sensitive. Only the string "exe" takes the
                // queued-report path; any other value, including null, runs the query immediately.
                if (aPIRequestParameters.executeProcess == "exe")
                {
                    // procName is written into the caller's request object before serialization.
                    // As a result the stored filter JSON names the procedure to run, and the
                    // caller's object keeps that value after the method returns.
                    aPIRequestParameters.procName = "[dbo].[USP_GetUserAudienceAndAudienceRules]";
                    string objReportFilters = JsonConvert.SerializeObject(aPIRequestParameters);
                    // ProcessRequestedReport is synchronous, so this path blocks the calling
                    // thread for the duration of the insert; no Task.Run is used here. The
                    // returned object has had no property set by this method.
                    ProcessRequestedReport(loggedInUserCode, "AUDIENCERULE", aPIRequestParameters.ReportName, objReportFilters, aPIRequestParameters.SearchCriteria);
                    return userAudienceAndAudienceRule;
                }

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // User codes are joined with commas and every '&' becomes "&amp;", so the
                // procedure receives the list XML-escaped for ampersands. For ["a&b","c"] it gets
                // "a&amp;b,c". Emails are joined without that escaping.
                DBParameter objDbParameter = new DBParameter("@User_Code", aPIRequestParameters.UserCodes == null ? null : string.Join(",",aPIRequestParameters.UserCodes).Replace("&", "&amp;"), System.Data.DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@User_Email", aPIRequestParameters.UserEmails == null ? null : string.Join(",", aPIRequestParameters.UserEmails), System.Data.DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@loggedInUserCode", loggedInUserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@SearchBy", aPIRequestParameters.SearchBy, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@SearchValue", aPIRequestParameters.SearchValue, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@MasterDataIDs", aPIRequestParameters.MasterDataIDs, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@UserFieldCode", aPIRequestParameters.UserFieldCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@UserFieldValue", aPIRequestParameters.UserFieldValue, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@AudienceIDs", aPIRequestParameters.AudienceIDs, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                dataSet = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[USP_GetUserAudienceAndAudienceRules]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                List<UserAudience> lstUserAudience = new List<UserAudience>();
                List<UserAudienceRule> lstUserAudienceRule = new List<UserAudienceRule>();
                // Mapping happens only when the procedure returns exactly two tables. Any other
                // count leaves the result object as newly constructed, without user audiences or
                // rules assigned here.
                if (dataSet.Tables != null && dataSet.Tables.Count == 2)
                {
                    if (dataSet.Tables[0].Rows != null && dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Audience_Code is read as a non-nullable Guid, so every user-audience row
                        // must have one. The string columns turn DBNull into null.
                        lstUserAudience = dataSet.Tables[0].AsEnumerable().Select(row => new UserAudience
                        {
                            AudienceCode = row.Field<Guid>("Audience_Code"),
                            UserCode = row.Field<string>("User_Code"),
                            UserName = row.Field<string>("User_Name"),
                            UserEmail = row.Field<string>("User_Email"),
                            AudienceName = row.Field<string>("Audience_Name"),
                        }).ToList();

                        // UserAudiences is set only when the first table has rows. With zero rows
                        // the property keeps whatever value the new UserAudienceAndAudienceRule
                        // gave it.
                        userAudienceAndAudienceRule.UserAudiences = lstUserAudience;
                    }
                    if (dataSet.Tables[1].Rows != null && dataSet.Tables[1].Rows.Count > 0)
                    {
                        lstUserAudienceRule = dataSet.Tables[1].AsEnumerable().Select(row => new UserAudienceRule
                        {
                            RuleCode = row.Field<Guid>("Rule_Code"),
                            UserCode = row.Field<string>("User_Code"),
                            UserName = row.Field<string>("User_Name"),
                            UserEmail = row.Field<string>("User_Email"),
                            RuleName = row.Field<string>("Rule_Name"),
                            AudienceName = row.Field<string>("Audience_Name"),
                            TriggerName = row.Field<string>("TriggerName"),
                        }).ToList();

                        // UserAudienceRules likewise is set only when the second table has rows.
                        // The two tables are handled independently, so a result can carry
                        // audiences without rules or rules without audiences.
                        userAudienceAndAudienceRule.UserAudienceRules = lstUserAudienceRule;
                    }
                }
            }
            catch
            {
                throw;
            }
            return userAudienceAndAudienceRule;
        }

        /// <summary>
        /// Stores a report request so it can be produced later, by inserting the user, module,
        /// report name, serialized filters and search text through
        /// [API].[InsertAdvanceReportStoreKeyValue]. It runs synchronously and returns nothing. The
        /// searchCriteria argument defaults to an empty string when the caller omits it.
        /// </summary>
        public void ProcessRequestedReport(string userCode, string moduleName, string reportName, string objReportFilters, string searchCriteria = "")
        {
            try
            {
                DBParameterCollection lstParameters = new DBParameterCollection();
                // @Ref_Domain_ID is fixed at 0 for every stored request, whatever domain the
                // caller is working in; the domain is not passed into this method.
                DBParameter objParameter = new DBParameter("@Ref_Domain_ID", 0, DbType.Int64);
                lstParameters.Add(objParameter);

                objParameter = new DBParameter("@UserCode", userCode, DbType.String);
                lstParameters.Add(objParameter);

                objParameter = new DBParameter("@ModuleName", moduleName, DbType.String);
                lstParameters.Add(objParameter);

                objParameter = new DBParameter("@ReportName", reportName, DbType.String);
                lstParameters.Add(objParameter);

                objParameter = new DBParameter("@ObjReportFilters", objReportFilters, DbType.String);
                lstParameters.Add(objParameter);

                objParameter = new DBParameter("@SearchCriteria", searchCriteria, DbType.String);
                lstParameters.Add(objParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The DataTable the procedure returns is not read. Success is simply the absence
                // of an exception.
                objDBHelper.ExecuteDataTable("[API].[InsertAdvanceReportStoreKeyValue]", lstParameters, CommandType.StoredProcedure);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates or updates a data category through [API].[AddModifyDataCategory] and returns the
        /// first column of the first row as a string. Convert.ToString turns a null or DBNull
        /// scalar into an empty string, so the caller gets "" rather than null when the procedure
        /// selects nothing.
        /// </summary>
        public async Task<string> AddModifyDataCategory(string UserCode, ClsDataCategory ObjDataCategory)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", ObjDataCategory.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                // The category code is sent as a string; whether an empty or missing code means
                // insert or update is decided by the procedure.
                objParameter = new DBParameter("@DataCategoryCode", ObjDataCategory.DataCategoryCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Identifier", ObjDataCategory.Identifier, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Name", ObjDataCategory.Name, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Description", ObjDataCategory.Description, DbType.String);
                paramCol.Add(objParameter);

                // EquivalentCount and ThresholdCount go out with DbType.Int16, a 16-bit type
                // holding −32768 to 32767. GetDataCategoryList reads the same values back as int.
                objParameter = new DBParameter("@EquivalentCount", ObjDataCategory.EquivalentCount, DbType.Int16);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@ThresholdCount", ObjDataCategory.ThresholdCount, DbType.Int16);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                {
                    return Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyDataCategory]", paramCol, CommandType.StoredProcedure));
                });
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the data categories of a domain from [API].[GetDataCategoryList]. The nullable
        /// category code is passed as given. Each row becomes a ClsDataCategory; the list is empty
        /// when no rows come back.
        /// </summary>
        public async Task<List<ClsDataCategory>> GetDataCategoryList(long DomainID, Guid? DataCategoryCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@DataCategoryCode", DataCategoryCode, DbType.Guid);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetDataCategoryList]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsDataCategory> lstCategory = new List<ClsDataCategory>();

                if (dt != null && dt.Rows.Count > 0)
                {
                    // EquivalentCount, ThresholdCount and IsActive use non-nullable Field<int> and
                    // Field<bool>. A DBNull in any of them makes Field throw and aborts the whole
                    // list.
                    var detailslist = dt.AsEnumerable().Select(row => new ClsDataCategory
                    {
                        DataCategoryCode = row.Field<string>("DataCategoryCode"),
                        Identifier = row.Field<string>("Identifier"),
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        EquivalentCount = row.Field<int>("EquivalentCount"),
                        ThresholdCount = row.Field<int>("ThresholdCount"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();

                    lstCategory.AddRange(detailslist);
                }
                return lstCategory;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates or updates a recommendation rule through [API].[AddModifyRecommendationRule]. It
        /// returns the scalar result as a string; a null or DBNull scalar becomes "" through
        /// Convert.ToString.
        /// </summary>
        public async Task<string> AddModifyRecommendationRule(string UserCode, ClsRecommendationRule ObjRecommendationRule)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", ObjRecommendationRule.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@RecommendationRuleCode", ObjRecommendationRule.RecommendationRuleCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Identifier", ObjRecommendationRule.Identifier, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Name", ObjRecommendationRule.Name, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Description", ObjRecommendationRule.Description, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                {
                    return Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyRecommendationRule]", paramCol, CommandType.StoredProcedure));
                });
            }
            catch
            {
                throw;
            }
        }
        public async Task<List<ClsRecommendationRule>> GetRecommendationRuleList(long DomainID, Guid? RecommedationRuleCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@RecommedationRuleCode", RecommedationRuleCode, DbType.Guid);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetRecommendationRuleList]", paramCol, CommandType.StoredProcedure);
                });
                List<ClsRecommendationRule> lstRuleDetails = new List<ClsRecommendationRule>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    var detailslist = dt.AsEnumerable().Select(row => new ClsRecommendationRule
                    {
                        RecommendationRuleCode = row.Field<string>("RecommendationRuleCode"),
                        Identifier = row.Field<string>("Identifier"),
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();
                    lstRuleDetails.AddRange(detailslist);
                }
                return lstRuleDetails;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Creates or updates the mapping that weights a recommendation rule for a data category
        /// over a value range, through [API].[AddModifyDataCategoryRuleMapping]. The scalar result
        /// comes back as a string, "" for null or DBNull.
        /// </summary>
        public async Task<string> AddModifyDataCategoryRuleMapping(string UserCode, ClsDataCategoryRuleMapping ObjDataCategoryRuleMapping)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", ObjDataCategoryRuleMapping.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@DataCategoryRuleMappingCode", ObjDataCategoryRuleMapping.DataCategoryRuleMappingCode, DbType.String);
                paramCol.Add(objParameter);

                // The category and rule codes go out as Guid here. The mapping code itself is sent
                // as a string.
                objParameter = new DBParameter("@DataCategoryCode", ObjDataCategoryRuleMapping.DataCategoryCode, DbType.Guid);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@RuleCode", ObjDataCategoryRuleMapping.RuleCode, DbType.Guid);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@ValueType", ObjDataCategoryRuleMapping.ValueType, DbType.String);
                paramCol.Add(objParameter);

                // FromValue, ToValue and Weightage use DbType.Int16 (−32768 to 32767).
                // GetDataCategoryRuleMappingList reads them back as int from the ValueFrom,
                // ValueTo and Weightage columns.
                objParameter = new DBParameter("@FromValue", ObjDataCategoryRuleMapping.FromValue, DbType.Int16);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@ToValue", ObjDataCategoryRuleMapping.ToValue, DbType.Int16);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Weightage", ObjDataCategoryRuleMapping.Weightage, DbType.Int16);
                paramCol.Add(objParameter);
                objParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                {
                    return Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyDataCategoryRuleMapping]", paramCol, CommandType.StoredProcedure));
                });
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Lists data-category rule mappings from [API].[GetDataCategoryRuleMappingList]. Column
        /// names differ from the properties: Rule_Code feeds RuleCode, and ValueFrom and ValueTo
        /// feed FromValue and ToValue. Both Guid codes and all int and bool fields are
        /// non-nullable, so DBNull in any of them throws.
        /// </summary>
        public async Task<List<ClsDataCategoryRuleMapping>> GetDataCategoryRuleMappingList(long DomainID, Guid? DataCategoryRuleMappingCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@DataCategoryRuleMappingCode", DataCategoryRuleMappingCode, DbType.Guid);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetDataCategoryRuleMappingList]", paramCol, CommandType.StoredProcedure);
                });
                List<ClsDataCategoryRuleMapping> lstRuleDetails = new List<ClsDataCategoryRuleMapping>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    var detailslist = dt.AsEnumerable().Select(row => new ClsDataCategoryRuleMapping
                    {
                        DataCategoryRuleMappingCode = row.Field<string>("DataCategoryRuleMappingCode"),
                        DataCategoryCode = row.Field<Guid>("DataCategoryCode"),
                        DataCategoryName = row.Field<string>("DataCategoryName"),
                        RuleCode = row.Field<Guid>("Rule_Code"),
                        RuleName = row.Field<string>("RuleName"),
                        ValueType = row.Field<string>("ValueType"),
                        FromValue = row.Field<int>("ValueFrom"),
                        ToValue = row.Field<int>("ValueTo"),
                        Weightage = row.Field<int>("Weightage"),
                        IsActive = row.Field<bool>("IsActive")

                    }).ToList();
                    lstRuleDetails.AddRange(detailslist);
                }
                return lstRuleDetails;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Maps a recommendation rule to one or more users, making one call to
        /// [API].[AddModifyUserRuleMapping] per user ID. The same rule code, acting user and
        /// mapping code go with each call. The method returns only the scalar of the last call;
        /// earlier results are overwritten.
        /// </summary>
        public async Task<string> AddModifyUserRuleMapping(string UserCode, ClsUserRuleMapping ObjUserRuleMapping)
        {
            try
            {
                string result = "";
                // Example: UserIDs "u1,u2,u3" gives three iterations, with "u3"'s result returned.
                // "u1,u2," gives three entries, the last an empty string that is still sent as
                // @Ref_User_ID. An empty UserIDs yields a single empty entry.
                string[] arrUasers = ObjUserRuleMapping.UserIDs.Split(',');
                foreach (string User_ID in arrUasers)
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter objParameter = new DBParameter("@DomainID", ObjUserRuleMapping.Ref_Domain_ID, DbType.Int64);
                    paramCol.Add(objParameter);

                    objParameter = new DBParameter("@RuleCode", ObjUserRuleMapping.RuleCode, DbType.Guid);
                    paramCol.Add(objParameter);

                    objParameter = new DBParameter("@Ref_User_ID", User_ID, DbType.String);
                    paramCol.Add(objParameter);

                    objParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(objParameter);

                    objParameter = new DBParameter("@UserRecommedationRuleMappingCode", ObjUserRuleMapping.UserRecommedationRuleMappingCode, DbType.String);
                    paramCol.Add(objParameter);

                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // Each ID waits for its own call before the next starts. If one call throws,
                    // the loop stops there: IDs before it have been sent and the rest have not.
                    result = await Task.Run(() =>
                    {
                        return Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyUserRuleMapping]", paramCol, CommandType.StoredProcedure));
                    });

                }

                // With no IDs processed successfully an exception has already left the method, so
                // the result here is always the scalar text from the final iteration, "" if that
                // scalar was null or DBNull.
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Lists user-rule mappings from [API].[GetUserRuleMappingList]. The single UserID column
        /// of each row is placed in UserIDs. That property holds a comma-separated list on the way
        /// in but one ID per mapping on the way out.
        /// </summary>
        public async Task<List<ClsUserRuleMapping>> GetUserRuleMappingList(long DomainID, Guid? UserRecommedationRuleMappingCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@UserRecommedationRuleMappingCode", UserRecommedationRuleMappingCode, DbType.Guid);
                paramCol.Add(objParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetUserRuleMappingList]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsUserRuleMapping> lstUserRuleMapping = new List<ClsUserRuleMapping>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    var detailslist = dt.AsEnumerable().Select(row => new ClsUserRuleMapping
                    {
                        UserRecommedationRuleMappingCode = row.Field<string>("UserRecommedationRuleMappingCode"),
                        RuleCode = row.Field<Guid>("Rule_Code"),
                        RuleName = row.Field<string>("RuleName"),
                        UserIDs  = row.Field<string>("UserID"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();
                    lstUserRuleMapping.AddRange(detailslist);
                }
                return lstUserRuleMapping;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<List<ClsDataCategoryData>> ActivateDeactivateDataCategory(string Usercode, ClsDataCategoryData objDataCategoryData)
        {
            try
            {

                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@UserCode", Usercode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Ref_Domain_ID", objDataCategoryData.ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@DataCategoryCode", objDataCategoryData.DataCategoryCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Action", objDataCategoryData.action, DbType.String);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[ActivateDeactivateDataCategory]", paramCol, CommandType.StoredProcedure);
                });

                var lstCategory = new List<ClsDataCategoryData>();
                // The check is only that a table exists. A first table with zero rows yields an
                // empty list, and null or no tables also yields an empty list.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // In the returned items DataCategoryCode carries the DataCategoryName column,
                    // and response carries the procedure's Response text, so callers read a
                    // display name from the code field.
                    var detailslist = ds.Tables[0].AsEnumerable().Select(row => new ClsDataCategoryData
                    {
                        DataCategoryCode = row.Field<string>("DataCategoryName"),

                        response = row.Field<string>("Response")
                    }).ToList();

                    lstCategory.AddRange(detailslist);
                }
                return lstCategory;

            }
            catch
            {
                throw;
            }

        }

        public async Task<List<ClsRuleData>> ActivateDeactivateRecommendationRule(string Usercode, ClsRuleData objDataCategoryData)
        {
            try
            {

                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@UserCode", Usercode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Ref_Domain_ID", objDataCategoryData.ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@RuleCode", objDataCategoryData.RecommendationRuleCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Action", objDataCategoryData.action, DbType.String);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[ActivateDeactivateRecommendationRule]", paramCol, CommandType.StoredProcedure);
                });

                var lstCategory = new List<ClsRuleData>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    var detailslist = ds.Tables[0].AsEnumerable().Select(row => new ClsRuleData
                    {
                        RecommendationRuleCode = row.Field<string>("RuleName"),

                        response = row.Field<string>("Response")
                    }).ToList();

                    lstCategory.AddRange(detailslist);
                }
                return lstCategory;

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Same pattern for data-category rule mappings through
        /// [dbo].[ActivateDeactivateDataCategoryRule]. Each returned item carries the MappingName
        /// column in DataCategoryRuleMappingCode and the procedure's Response text.
        /// </summary>
        public async Task<List<ClsCategoryRuleData>> ActivateDeactivateDataCategoryRuleMapping(string Usercode, ClsCategoryRuleData objCategoryRuleData)
        {
            try
            {

                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@UserCode", Usercode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Ref_Domain_ID", objCategoryRuleData.ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@DataCategoryRuleMappingCode", objCategoryRuleData.DataCategoryRuleMappingCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Action", objCategoryRuleData.action, DbType.String);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[ActivateDeactivateDataCategoryRule]", paramCol, CommandType.StoredProcedure);
                });

                var lstCategory = new List<ClsCategoryRuleData>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    var detailslist = ds.Tables[0].AsEnumerable().Select(row => new ClsCategoryRuleData
                    {
                        DataCategoryRuleMappingCode = row.Field<string>("MappingName"),

                        response = row.Field<string>("Response")
                    }).ToList();

                    lstCategory.AddRange(detailslist);
                }
                return lstCategory;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern for user-rule mappings through [dbo].[ActivateDeactivateUserRule]. The
        /// mapping code goes out as a string. Each returned item puts MappingName into
        /// UserRecommedationRuleMappingCode beside the Response text.
        /// </summary>
        public async Task<List<ClsUserRuleData>> ActivateDeactivateUserRuleMapping(string Usercode, ClsUserRuleData objUserRuleData)
        {
            try
            {

                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@UserCode", Usercode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Ref_Domain_ID", objUserRuleData.ref_Domain_ID, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@UserRecommedationRuleMappingCode", objUserRuleData.UserRecommedationRuleMappingCode, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Action", objUserRuleData.action, DbType.String);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[ActivateDeactivateUserRule]", paramCol, CommandType.StoredProcedure);
                });

                var lstCategory = new List<ClsUserRuleData>();
                if (ds != null && ds.Tables.Count > 0)
                {
                    var detailslist = ds.Tables[0].AsEnumerable().Select(row => new ClsUserRuleData
                    {
                        UserRecommedationRuleMappingCode = row.Field<string>("MappingName"),

                        response = row.Field<string>("Response")
                    }).ToList();

                    lstCategory.AddRange(detailslist);
                }
                return lstCategory;

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Checks an identifier through [dbo].[ValidateDataCategoryRuleIdentifier]. Flag presumably
        /// tells the procedure which kind of identifier to test, but that meaning lives in the
        /// procedure. The method returns the Response column of the first row, or "" when nothing
        /// comes back.
        /// </summary>
        public async Task<string> ValidateIdentifier(string Identifier, string Flag, long domainId)
        {
            string response = "";
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParameter = new DBParameter("@Identifier", Identifier, DbType.String);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64);
                paramCol.Add(objParameter);

                objParameter = new DBParameter("@Flag", Flag, DbType.String);
                paramCol.Add(objParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[ValidateDataCategoryRuleIdentifier]", paramCol, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    response = dt.Rows[0]["Response"].ToString();
                }
                return response;

            }
            catch
            {
                throw;
            }
        }

        public async Task<DataSet> Get_User_TargetAudienceList(TargetAudience objTargetAudience)
        {
            string Procedurename = "";

            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter ObJDBParameter = new DBParameter("@Ref_Domain_ID", objTargetAudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(ObJDBParameter);
            ObJDBParameter = new DBParameter("@AudienceCode", objTargetAudience.AudienceMaster_Code, DbType.Guid, ParameterDirection.Input);
            ObJParameterCOl.Add(ObJDBParameter);
            ObJDBParameter = new DBParameter("@UserCode", objTargetAudience.CreatedBy, DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(ObJDBParameter);
            if (objTargetAudience.Flag == "ALL")
            {
                Procedurename = "[API].[Get_Target_AudienceList]";
                // For "ALL" the procedure gets the inclusion masters, the exclusion masters and
                // the excluded audiences. StrAudienceExc travels as @SelectedAudience.
                ObJDBParameter = new DBParameter("@SelectedMasters", objTargetAudience.StrMasters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@SelectedMastersExc", objTargetAudience.StrMastersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@SelectedAudience", objTargetAudience.StrAudienceExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);

            }
            else if (objTargetAudience.Flag == "Inc")
            {
                Procedurename = "[API].[USP_Create_UserAudience_Mapping_Inc_ViewList]";
                // For "Inc" only the inclusion masters are sent, under @SelectedMasters.
                ObJDBParameter = new DBParameter("@SelectedMasters", objTargetAudience.StrMasters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
            }
            else if (objTargetAudience.Flag == "Exc")
            {
                Procedurename = "[API].[USP_Create_UserAudience_Mapping_Exc_ViewList]";
                // For "Exc" the exclusion masters travel under the same @SelectedMasters name that
                // "Inc" uses for inclusion masters. The procedure therefore tells them apart by
                // which procedure is running, not by parameter name.
                ObJDBParameter = new DBParameter("@SelectedMasters", objTargetAudience.StrMastersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@SelectedAudience", objTargetAudience.StrAudienceExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
            }

            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataSet DSAudienceFilterDataList = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataSet(Procedurename, ObJParameterCOl, CommandType.StoredProcedure);
            });

            return DSAudienceFilterDataList;
        }

        public async Task<long> TargetAudienceAdd(TargetAudience objTargetAudience)
        {
            long returvalue;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Flag", "TargetAudienceAdd", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@Ref_Domain_ID", objTargetAudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@AudienceMaster_Code", objTargetAudience.AudienceMaster_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrMasters", objTargetAudience.StrMasters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrFilters", objTargetAudience.StrFilters, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrFiltersExc", objTargetAudience.StrFiltersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrMastersExc", objTargetAudience.StrMastersExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@StrAudienceExc", objTargetAudience.StrAudienceExc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                ObJDBParameter = new DBParameter("@CreatedBy", objTargetAudience.CreatedBy, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                returvalue = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[API].[TargetAudience]", ObJParameterCOl, CommandType.StoredProcedure);
                });

            }
            catch (Exception)
            {
                throw;
            }
            return returvalue;
        }


        /// <summary>
        /// Lists the objects of one assignment module for use in rule conditions, from
        /// SP_GetModuleListForRuleCondition. The procedure is named without a schema. Each row
        /// needs a non-null REF_TOPIC_ID, read as long, and a non-null Expiry, read as bool, or
        /// Field throws.
        /// </summary>
        public async Task<List<ModuleListForRuleCondition>> GetModuleListForRuleCondition(long Ref_Domain_ID, string MName, string UserCode)
        {
            try
            {
                List<ModuleListForRuleCondition> listModuleRulecondition = new List<ModuleListForRuleCondition>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@MName", MName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("SP_GetModuleListForRuleCondition", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    listModuleRulecondition = dt.AsEnumerable().Select(row => new ModuleListForRuleCondition
                    {
                        ID = row.Field<string>("ID"),
                        Name = row.Field<string>("Name"),
                        Ref_Topic_ID = row.Field<long>("REF_TOPIC_ID"),
                        Expiry = row.Field<bool>("Expiry")
                    }).ToList();
                }
                return listModuleRulecondition;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the module names of a module type. It fills only AssignmentModule_Code and
        /// Module_Name of each RuleConditionModuleType; the other properties stay at their
        /// defaults. ModuleTypes fills the same class with just Module_Type.
        /// </summary>
        public async Task<List<RuleConditionModuleType>> ModuleNames(long Ref_Domain_ID, string ModuleType)
        {
            try
            {
                List<RuleConditionModuleType> listModuleRulecondition = new List<RuleConditionModuleType>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@ModuleType", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("USP_GetModuleNames", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    listModuleRulecondition = dt.AsEnumerable().Select(row => new RuleConditionModuleType
                    {

                        AssignmentModule_Code = row.Field<Guid>("AssignmentModule_Code"),
                        Module_Name = row.Field<string>("Module_Name"),

                    }).ToList();
                }
                return listModuleRulecondition;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the assignment module types of a domain from USP_GetAssignmentTypes, each as a
        /// RuleConditionModuleType with only Module_Type set. An empty list is returned when no
        /// rows come back.
        /// </summary>
        public async Task<List<RuleConditionModuleType>> ModuleTypes(long Ref_Domain_ID)
        {
            try
            {
                List<RuleConditionModuleType> listModuleRulecondition = new List<RuleConditionModuleType>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("USP_GetAssignmentTypes", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    listModuleRulecondition = dt.AsEnumerable().Select(row => new RuleConditionModuleType
                    {
                        Module_Type = row.Field<string>("Module_Type"),

                    }).ToList();
                }
                return listModuleRulecondition;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the activities (events) of one assignment module from USP_ManageActivities, keyed
        /// by the module's Guid code. Activity_Code is non-nullable, so a DBNull code throws.
        /// </summary>
        public async Task<List<RuleConditionEvents>> EventList(long Ref_Domain_ID, Guid Assignment_Code)
        {
            try
            {
                List<RuleConditionEvents> listEvents = new List<RuleConditionEvents>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@AssignmentModule_Code", Assignment_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("USP_ManageActivities", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    listEvents = dt.AsEnumerable().Select(row => new RuleConditionEvents
                    {
                        Activity_Code = row.Field<Guid>("Activity_Code"),
                        Activity_Name = row.Field<string>("Activity_Name"),

                    }).ToList();
                }
                return listEvents;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the event mappings of a rule condition in one call to
        /// Usp_ManageRuleConditionEvents. Each of the many *_Concatinated values is a delimited
        /// string built by the caller. Presumably the procedure pairs entries by position, so the
        /// lists are expected to line up, but that pairing is done inside the procedure. The result
        /// joins the first two cells of the first row with a comma.
        /// </summary>
        public async Task<string> AddRuleConditionEventMapping(Rule_Conditions_Events_Mapping objRuleCondEventMap)
        {
            string result = "";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Flag", objRuleCondEventMap.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Rule_Condition_Code", objRuleCondEventMap.Rule_Condition_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@AssignmentModule_Codes_Concatinated", objRuleCondEventMap.AssignmentModule_Codes_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@ObjectIDs_Concatinated", objRuleCondEventMap.ObjectIDs_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@Activity_Codes_Concatinated", objRuleCondEventMap.Activity_Codes_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@NoOfActivities_Concatinated", objRuleCondEventMap.NoOfActivities_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@NoOfDaysBeforeLogin_Concatinated", objRuleCondEventMap.NoOfDaysBeforeLogin_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@NoOfDaysAfterLogin_Concatinated", objRuleCondEventMap.NoOfDaysAfterLogin_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@NoOfDaysStartAfterLogin_Concatinated", objRuleCondEventMap.NoOfDaysStartAfterLogin_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                // The model's MinCriteriaFrom and MinCriteriaTo properties go out under the longer
                // names @MinimumCriteriaFrom_Concatinated and @MinimumCriteriaTo_Concatinated.
                objDbParameter = new DBParameter("@MinimumCriteriaFrom_Concatinated", objRuleCondEventMap.MinCriteriaFrom_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@MinimumCriteriaTo_Concatinated", objRuleCondEventMap.MinCriteriaTo_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@SelectAll_Concatinated", objRuleCondEventMap.SelectAll_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@Login_From_Concatinated", objRuleCondEventMap.Login_From_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Login_To_Concatinated", objRuleCondEventMap.Login_To_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@Ref_Domain_ID", objRuleCondEventMap.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@Created_By", objRuleCondEventMap.Created_By, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("Usp_ManageRuleConditionEvents", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Example: a first row of "1" and "Saved" gives "1,Saved". With no rows the
                    // result stays "". The caller splits on the comma, so a comma inside the
                    // second cell would add extra parts.
                    result = dt.Rows[0][0].ToString() + ",";
                    result += dt.Rows[0][1].ToString();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Inserts, updates or deletes an audience rule through [API].[GEN_AddAudienceRules],
        /// steered by the single-character Task. Both the rule name and description are screened
        /// first, and INVALIDINPUT is returned without a database call if either fails. Unlike
        /// AudienceMasterAdd there is no separate empty-name check. On success the first three
        /// cells of the first row are joined with commas.
        /// </summary>
        public async Task<string> AddAudienceRuleNames(AudienceRule objAudienceRule, string UserCode)
        {
            string result = "";
            try
            {
                string sqlSpecChar = @"[*|{|}|$|!|#|%|^|&|=|+|\/|~|`|@|?|<|>]";
                ClsCommon objCommon = new ClsCommon();
                if ((!objCommon.IsContainSpecialChar(objAudienceRule.Rule_Name, sqlSpecChar)) && (!objCommon.IsContainSpecialChar(objAudienceRule.Rule_Description, sqlSpecChar)))

                {
                    // An empty Valid_From or Valid_UpTo is turned into null, so the procedure
                    // receives null instead of an empty string. This changes the caller's object
                    // as well.
                    if (objAudienceRule.Valid_From == "")
                    {
                        objAudienceRule.Valid_From = null;
                    }
                    if (objAudienceRule.Valid_UpTo == "")
                    {
                        objAudienceRule.Valid_UpTo = null;
                    }
                    DBParameterCollection lstParameters = new DBParameterCollection();
                    // Task is a char; the @Task parameter carries it as DbType.String, so the
                    // procedure sees a one-character string such as "I".
                    DBParameter objParameter = new DBParameter("@Task", objAudienceRule.Task, DbType.String);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Created_By", UserCode, DbType.String);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Created_Datetime", objAudienceRule.Created_Datetime, DbType.String);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Is_Active", objAudienceRule.Is_Active, DbType.Boolean);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Is_MailSend", objAudienceRule.Is_MailSend, DbType.Boolean);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@OneTimeAssignment", objAudienceRule.OneTimeAssign, DbType.Boolean);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Is_deleted", objAudienceRule.Is_deleted, DbType.Boolean);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@Ref_Domain_ID", objAudienceRule.Ref_Domain_ID, DbType.Int64);
                    lstParameters.Add(objParameter);

                    objParameter = new DBParameter("@ProgressiveAssignment", objAudienceRule.ProgressiveAssignment, DbType.Boolean);
                    lstParameters.Add(objParameter);
                    objParameter = new DBParameter("@UpdatePastAssignment", objAudienceRule.UpdatePastAssignment, DbType.Boolean);
                    lstParameters.Add(objParameter);

                    // The switch adds only the task-specific parameters. 'I' sends name,
                    // description and validity dates. 'U' also sends Rule_Code. 'D' sends just
                    // code and name. Any other letter skips the switch, so the procedure gets only
                    // the shared parameters set above.
                    switch (objAudienceRule.Task)
                    {
                        case 'I':
                            objParameter = new DBParameter("@Rule_Name", objAudienceRule.Rule_Name, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Rule_Description", objAudienceRule.Rule_Description, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Valid_From", objAudienceRule.Valid_From, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Valid_UpTo", objAudienceRule.Valid_UpTo, DbType.String);
                            lstParameters.Add(objParameter);
                            break;
                        case 'U':
                            objParameter = new DBParameter("@Rule_Code", objAudienceRule.Rule_Code, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Rule_Name", objAudienceRule.Rule_Name, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Rule_Description", objAudienceRule.Rule_Description, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Valid_From", objAudienceRule.Valid_From, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Valid_UpTo", objAudienceRule.Valid_UpTo, DbType.String);
                            lstParameters.Add(objParameter);
                            break;
                        case 'D':
                            objParameter = new DBParameter("@Rule_Code", objAudienceRule.Rule_Code, DbType.String);
                            lstParameters.Add(objParameter);
                            objParameter = new DBParameter("@Rule_Name", objAudienceRule.Rule_Name, DbType.String);
                            lstParameters.Add(objParameter);
                            break;
                    }
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    DataTable dt = await Task.Run(() =>
                    {
                        return objDBHelper.ExecuteDataTable("[API].[GEN_AddAudienceRules]", lstParameters, CommandType.StoredProcedure);
                    });
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Example: a first row of "1", "Inserted" and a rule code gives
                        // "1,Inserted,<code>". With no rows the result stays "", which the caller
                        // cannot tell apart from a call that returned nothing useful.
                        result = dt.Rows[0][0].ToString() + ",";
                        result += dt.Rows[0][1].ToString() + ",";
                        result += dt.Rows[0][2].ToString();
                    }
                }
                else
                {
                    result = "INVALIDINPUT";
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Updates a rule through the 'U' branch of [API].[GEN_AddAudienceRules] without the name
        /// screening of AddAudienceRuleNames. It returns only the second cell of the first row, or
        /// "" when no rows come back.
        /// </summary>
        public async Task<string> EditRules(AudienceRule objAudienceRule)
        {
            string result = "";
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter objDbParameter = new DBParameter("@Task", "U", DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Code", objAudienceRule.Rule_Code, DbType.Guid, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Name", objAudienceRule.Rule_Name, DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Is_Active", objAudienceRule.Is_Active, DbType.Boolean, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Ref_Domain_ID", objAudienceRule.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            // Created_By travels as @Ref_User_ID typed Int64, and Valid_From and Valid_UpTo as
            // DateTime. The string-typed overload of AddAudienceRuleNames sends the same dates as
            // strings and the user as @Created_By.
            objDbParameter = new DBParameter("@Ref_User_ID", objAudienceRule.Created_By, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Valid_From", objAudienceRule.Valid_From, DbType.DateTime, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Valid_UpTo", objAudienceRule.Valid_UpTo, DbType.DateTime, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dt = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[API].[GEN_AddAudienceRules]", ObJParameterCOl, CommandType.StoredProcedure);
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                result = dt.Rows[0][1].ToString();
            }
            return result;
        }

        /// <summary>
        /// Deletes a rule through the 'D' branch of [API].[GEN_AddAudienceRules], sending only the
        /// rule code as a Guid and the domain. It returns the second cell of the first row, or "".
        /// </summary>
        public async Task<string> RemoveRuleNames(AudienceRule objRules)
        {
            string result = "";
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter objDbParameter = new DBParameter("@Task", "D", DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Code", objRules.Rule_Code, DbType.Guid, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Ref_Domain_ID", objRules.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dt = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[API].[GEN_AddAudienceRules]", ObJParameterCOl, CommandType.StoredProcedure);
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                result = dt.Rows[0][1].ToString();
            }
            return result;
        }

        public async Task<string> AssignRuleToTargetAudience(AssignmenttargetAudience objassigntargetaudience, string UserCode)
        {
            string result = "";
            try
            {
                // One helper instance serves both the template calls and the assignment call. Each
                // call gets its own parameter collection.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // With null templateMapping the loop is skipped and only the assignment is sent.
                // An empty list has the same effect.
                if (objassigntargetaudience.templateMapping != null)
                {
                    foreach (var TemplateMapping in objassigntargetaudience.templateMapping)
                    {
                        DBParameterCollection paramCol6 = new DBParameterCollection();
                        DBParameter objParameter = new DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@ConfigureCode", TemplateMapping.ConfigureCode, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@ObjectID", TemplateMapping.ObjectID, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@EventType", TemplateMapping.EventType, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32);
                        paramCol6.Add(objParameter);

                        objParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                        paramCol6.Add(objParameter);

                        // The scalar each template call returns is discarded. If a template call
                        // throws, the loop stops, the assignment below is not attempted, and
                        // templates saved before the failure stay saved.
                        await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", paramCol6, CommandType.StoredProcedure);
                        });
                    }

                }

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Task", objassigntargetaudience.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@RuleCode", objassigntargetaudience.Rule_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Audience_Code", objassigntargetaudience.Audience_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@RuleCondition_Code", objassigntargetaudience.RuleCondition_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                // Rules_Data and RuleCondition_Code go out as strings exactly as the caller built
                // them; their structure is interpreted by the procedure.
                objDbParameter = new DBParameter("@Rules_Data", objassigntargetaudience.Rules_Data, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Ref_Domain_ID", objassigntargetaudience.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Created_By", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[USP_TargetAudienceAssignments]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    result = dt.Rows[0][0].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Sends an OJT hours value for an assignment module through
        /// [dbo].[OJTHoursData_AssignmentModule_Objects]. It returns the MESSAGE column of the
        /// first row, or string.Empty when no rows come back. The value goes out as a string.
        /// </summary>
        public async Task<string> OJTHoursAdd(OJTHoursAdd ojtOJTHoursAdd)
        {
            string response = string.Empty;
            try
            {

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@REF_DOMAIN_ID", ojtOJTHoursAdd.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@ASSIGNMENTMODULE_CODE", ojtOJTHoursAdd.AssignmentModule_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@VALUE", ojtOJTHoursAdd.Value, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[OJTHoursData_AssignmentModule_Objects]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt.Rows.Count > 0)
                {
                    response = dt.Rows[0]["MESSAGE"].ToString();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Same shape as OJTHoursAdd for points, through
        /// [dbo].[SP_InsertPointsData_AssignmentModule_Objects]. It returns the first row's MESSAGE
        /// text or an empty string.
        /// </summary>
        public async Task<string> PointsAdd(PointsAdd objpointsadd)
        {
            string response = string.Empty;
            try
            {

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@REF_DOMAIN_ID", objpointsadd.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                objDbParameter = new DBParameter("@ASSIGNMENTMODULE_CODE", objpointsadd.AssignmentModule_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@VALUE", objpointsadd.Value, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[SP_InsertPointsData_AssignmentModule_Objects]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt.Rows.Count > 0)
                {
                    response = dt.Rows[0]["MESSAGE"].ToString();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }


        public async Task<string> AddAudienceRuleNames(AudienceRule objAudienceRule)
        {
            string result = "";
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter objDbParameter = new DBParameter("@Task", "I", DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Code", objAudienceRule.Rule_Code, DbType.Guid, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Name", objAudienceRule.Rule_Name, DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Rule_Description", objAudienceRule.Rule_Description, DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Is_Active", objAudienceRule.Is_Active, DbType.Boolean, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Ref_Domain_ID", objAudienceRule.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Ref_User_ID", objAudienceRule.Created_By, DbType.Int64, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Valid_From", objAudienceRule.Valid_From, DbType.DateTime, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            objDbParameter = new DBParameter("@Valid_UpTo", objAudienceRule.Valid_UpTo, DbType.DateTime, ParameterDirection.Input);
            ObJParameterCOl.Add(objDbParameter);
            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            DataTable dt = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[API].[GEN_AddAudienceRules]", ObJParameterCOl, CommandType.StoredProcedure);
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                result = dt.Rows[0][1].ToString();
            }
            return result;
        }


        public async Task<DataSet> Get_TargetAudience_FilterList()
        {
            DataSet DSTargetAudienceFilterDataList = new DataSet();
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObJDBParameter = new DBParameter("@Flag", "AudienceFilter", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObJDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DSTargetAudienceFilterDataList = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[AudienceMaster]", ObJParameterCOl, CommandType.StoredProcedure);
                });
            }
            catch
            {
                throw;
            }
            return DSTargetAudienceFilterDataList;
        }

        /// <summary>
        /// Returns module objects shaped for a dynamic grid. A "Headers" table lists each result
        /// column name in a "Fields" column, and a "Data" table holds the rows from
        /// SP_GetModuleListForRuleCondition_GridDynamicTemp. Both tables go into the DataSet only
        /// when rows exist; otherwise the DataSet has no tables at all.
        /// </summary>
        public async Task<DataSet> GetModuleListForRuleConditionGrid(long Ref_Domain_ID, string MName, string UserCode)
        {
            try
            {
                List<ModuleListForRuleCondition> listModuleRulecondition = new List<ModuleListForRuleCondition>();
                System.Data.DataTable tblHeaders = new System.Data.DataTable("Headers");
                tblHeaders.Columns.Add("Fields");
                DataSet gridData = new DataSet();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@MName", MName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("SP_GetModuleListForRuleCondition_GridDynamicTemp", ObJParameterCOl, CommandType.StoredProcedure);
                });
                // The result table is renamed "Data" so callers can find it by name next to
                // "Headers" in the DataSet.
                dt.TableName = "Data";
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Example: a result with columns ID, Name and Expiry yields three header rows,
                    // "ID", "Name" and "Expiry", in column order. A grid can then build its
                    // columns from Headers before reading Data.
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        System.Data.DataRow dr = tblHeaders.NewRow();
                        dr["Fields"] = dt.Columns[i].ColumnName;
                        tblHeaders.Rows.Add(dr);
                    }
                    gridData.Tables.Add(tblHeaders);
                    gridData.Tables.Add(dt);
                }
                return gridData;
            }

            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adds or updates a rule condition through Usp_ManageRuleConditionName after the same
        /// checks as the audience writes. A null or empty name returns FIELDREQUIRED. A special
        /// character in the name or description returns INVALIDINPUT. Otherwise the first two cells
        /// of the procedure's first row are joined with a comma, or "" is returned when no rows
        /// come back.
        /// </summary>
        public async Task<string> AddRuleCondition(Rule_Conditions objRuleCond)
        {
            string result = "";
            try
            {
                string sqlSpecChar = @"[*|{|}|$|!|#|%|^|&|=|+|\/|~|`|@|?|<|>]";
                objCommonFunction = new ClsCommon();
                if (objRuleCond.Rule_Condition_Name != null && objRuleCond.Rule_Condition_Name != "")
                {
                    if (!(objCommonFunction.IsContainSpecialChar(objRuleCond.Rule_Condition_Name, sqlSpecChar)) && (!objCommonFunction.IsContainSpecialChar(objRuleCond.Rule_Condition_Desc, sqlSpecChar)))
                    {
                        DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                        // The request's own Flag is passed through, so the caller decides which
                        // branch of Usp_ManageRuleConditionName runs. DelRuleCondition and
                        // GetRuleConditionDetails fix it to "D" and "S".
                        DBParameter objDbParameter = new DBParameter("@Flag", objRuleCond.Flag, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);
                        objDbParameter = new DBParameter("@Rule_Condition_Code", objRuleCond.Rule_Condition_Code, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);
                        objDbParameter = new DBParameter("@Rule_Condition_Name", objRuleCond.Rule_Condition_Name, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);
                        objDbParameter = new DBParameter("@Rule_Condition_Desc", objRuleCond.Rule_Condition_Desc, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);
                        objDbParameter = new DBParameter("@Ref_Domain_ID", objRuleCond.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);
                        objDbParameter = new DBParameter("@Created_By", objRuleCond.Created_By, DbType.String, ParameterDirection.Input);
                        ObJParameterCOl.Add(objDbParameter);

                        MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                        DataTable dt = await Task.Run(() =>
                        {
                            return objDBHelper.ExecuteDataTable("Usp_ManageRuleConditionName", ObJParameterCOl, CommandType.StoredProcedure);
                        });
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            result = dt.Rows[0][0].ToString() + ",";
                            result += dt.Rows[0][1].ToString();
                        }
                    }
                    else
                    {
                        result = "INVALIDINPUT";
                    }
                }
                else
                {
                    result = "FIELDREQUIRED";
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes a rule condition through the "D" branch of Usp_ManageRuleConditionName, with no
        /// name screening. The result is the first two cells of the first row joined by a comma, or
        /// "".
        /// </summary>
        public async Task<string> DelRuleCondition(Rule_Conditions objRuleCond)
        {
            string result = "";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Flag", "D", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Rule_Condition_Code", objRuleCond.Rule_Condition_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Ref_Domain_ID", objRuleCond.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Created_By", objRuleCond.Created_By, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("Usp_ManageRuleConditionName", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (dt != null && dt.Rows.Count > 0)
                {
                    result = dt.Rows[0][0].ToString() + ",";
                    result += dt.Rows[0][1].ToString();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Reads one rule condition's details through the "S" branch of
        /// Usp_ManageRuleConditionName. The DataTable is returned exactly as the helper produced
        /// it, with no row-count check or mapping.
        /// </summary>
        public async Task<DataTable> GetRuleConditionDetails(Guid Rule_Condition_Code, long Ref_Domain_ID)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDbParameter = new DBParameter("@Flag", "S", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Rule_Condition_Code", Rule_Condition_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);
                objDbParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDbParameter);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                {
                    return objDbHelper.ExecuteDataTable("Usp_ManageRuleConditionName", ObJParameterCOl, CommandType.StoredProcedure);

                });
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Nothing is released here. No method keeps a connection, helper or other disposable
        /// object in a field; everything is created per call. Disposing an instance therefore has
        /// no effect on later calls to it.
        /// </summary>
        public void Dispose()
        {
        }


    }

}
