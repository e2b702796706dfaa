/*
 * Wraps SQL Server stored procedures for communication administration: audience and user
 * unsubscriptions, the event lists used to pick unsubscribable events, and sender email accounts.
 * Every method follows the same path. It fills a DBParameterCollection with input parameters,
 * builds a new MSSqlDBHelper from the class's shared _configuration, and runs the synchronous
 * helper call on the thread pool through Task.Run. It then turns the returned DataTable or DataSet
 * into strings, entity lists or a ResponseModel. No state is kept between calls, so the methods
 * can be called in any order.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Communication;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        #region Delete User Audience Unsubscription
        /// <summary>
        /// Removes the unsubscriptions chosen by selectedCodes for the given type. It passes
        /// selectedCodes to the procedure unchanged and returns the procedure's "Msg" text from the
        /// first result row.
        /// </summary>
        public async Task<string> DeleteUserAudienceUnsubscription(int unsubscriptionType, string selectedCodes)
        {
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            DBParameter ObjParameter;
            ObjParameter = new DBParameter("@UnsubscriptionType", unsubscriptionType, DbType.Int32, ParameterDirection.Input);
            ObJParameterCOl.Add(ObjParameter);
            ObjParameter = new DBParameter("@SelectedCodes", selectedCodes, DbType.String, ParameterDirection.Input);
            ObJParameterCOl.Add(ObjParameter);

            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
            var result = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataTable("[Communication].[Delete_UserAudienceUnsubscription]", ObJParameterCOl, CommandType.StoredProcedure);
            });
            // A null table or a table with no rows both give an empty string, so callers cannot
            // tell "no message" from "no result".
            if (result != null && result.Rows.Count > 0)
            {
                return result.Rows[0]["Msg"].ToString();
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region Manage User Audience Unsubscription
        /// <summary>
        /// Inserts or updates one unsubscription by passing every field of objCls to
        /// Manage_UserAndAudienceUnsubscription. It returns the "Msg" column of the first result
        /// row, or an empty string when no row comes back.
        /// </summary>
        public async Task<string> ManageUserAudienceUnsubscription(Galravia.API.Entity.Admin.Communication.UserAudianceUnsubscription objCls)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter;
                ObjParameter = new DBParameter("@UnsubscriptionType", objCls.unsubscriptionType, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Unsubscription_Code", objCls.unsubscriptionCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                // SQL Server binds stored procedure parameters by name. This name is spelled the
                // same as the AudiencecCode column that GetUserAudienceUnsubscriptionList reads
                // back, so changing it here alone would break the call.
                ObjParameter = new DBParameter("@AudiencecCode", objCls.audianceCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_User_ID", objCls.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Event_Code", objCls.eventCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Communication_Mode_Code", objCls.communicationModeCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Template_code", objCls.templateCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@IsActive", objCls.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@CreatedBy", objCls.createdBy, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                // The entity's updatedBy goes out as @ModifiedBy, and the list method maps the
                // ModifiedBy column back into updatedBy. Both directions must change together.
                ObjParameter = new DBParameter("@ModifiedBy", objCls.updatedBy, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID", objCls.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[Manage_UserAndAudienceUnsubscription]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null && result.Rows.Count > 0)
                {
                    return result.Rows[0]["Msg"].ToString();
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                // Rethrows with the original stack, so helper or conversion errors reach the
                // caller unchanged.
                throw;
            }

        }
        #endregion Manage User Audience Unsubscription

        #region Get User Audience Unsubscription
        /// <summary>
        /// Loads every unsubscription of one type within a domain and maps each row to
        /// UserAudianceUnsubscription. All columns are read as nullable types, so a database NULL
        /// becomes null instead of raising a cast error.
        /// </summary>
        public async Task<List<UserAudianceUnsubscription>?> GetUserAudienceUnsubscriptionList(int unsubscriptionType, long refDomainId)
        {
            try
            {
                List<UserAudianceUnsubscription> objList = new List<UserAudianceUnsubscription>();

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter;
                ObjParameter = new DBParameter("@UnsubscriptionType", unsubscriptionType, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);
                ObjParameter = new DBParameter("@Ref_Domain_ID", refDomainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[Communication].[GetAllRecords_Unsubscription]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null && result.Rows.Count > 0)
                {
                    // unsubscriptionType is copied from the argument, not read from a column.
                    // Every item therefore carries the type that was asked for.
                    var listItem = result.AsEnumerable().Select(row => new UserAudianceUnsubscription
                    {
                        unsubscriptionType = unsubscriptionType,
                        unsubscriptionCode = row.Field<Guid?>("Unsubscription_Code"),
                        audianceCode = row.Field<Guid?>("AudiencecCode"),
                        audienceName = row.Field<string>("Audience_Name"),
                        refUserID = row.Field<long?>("Ref_User_ID"),
                        ref_user = row.Field<string>("Ref_User"),
                        eventCode = row.Field<Guid?>("Event_Code"),
                        eventName = row.Field<string>("EventName"),
                        communicationModeCode = row.Field<Guid?>("Communication_Mode_Code"),
                        modeName = row.Field<string>("ModeName"),
                        templateCode = row.Field<Guid?>("Template_code"),
                        templateName = row.Field<string>("TemplateName"),
                        isActive = row.Field<bool?>("IsActive"),
                        isDeleted = row.Field<bool?>("IsDeleted"),
                        refDomainID = row.Field<long?>("Ref_Domain_ID"),
                        createdBy = row.Field<string>("CreatedBy"),
                        createdDatetime = row.Field<DateTime?>("CreatedDatetime"),
                        updatedBy = row.Field<string>("ModifiedBy"),
                        updatedDatetime = row.Field<DateTime?>("ModifiedDatetime")
                    }).ToList();

                    objList.AddRange(listItem);
                }
                // When there are no rows the result is an empty list, never null, even though the
                // return type allows null.
                return objList;
            }
            catch
            {
                throw;
            }
        }
        #endregion Get User Audience Unsubscription

        #region GenDocument Gen Event List
        public async Task<ResponseList<GenEventModel>> GetAllRecordGenEvents(string moduleCode, long Ref_Domain_ID, bool IsList = false)
        {
            try
            {

                ResponseList<GenEventModel> rsMM = new ResponseList<GenEventModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter;
                ObjParameter = new DBParameter("@Module_Code", moduleCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_Domain_ID ", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@isList", IsList, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[dbo].[GetAllRecord_GenEvents_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null)
                {

                    if (result.Tables.Count > 0)
                    {

                        // For each event row, the second table is scanned for rows with the same
                        // Event_Code. For example, with events A and B and template rows (A, t1),
                        // (B, t2), (A, t3), event A gets [t1, t3] and B gets [t2]. The cost grows
                        // with events times templates.
                        var listItem = (from DataRow Row in result.Tables[0].AsEnumerable()
                                        select new GenEventModel
                                        {
                                            // These columns are read with non-nullable types, so a
                                            // NULL in Event_Code, Priority, the date columns or
                                            // the flags throws InvalidCastException. Guids and
                                            // dates are turned into strings, and the date text
                                            // follows the current culture's format.
                                            eventCode = Convert.ToString(Row.Field<Guid>("Event_Code")),
                                            moduleCode = Convert.ToString(Row.Field<Guid>("Module_Code")),
                                            name = Convert.ToString(Row.Field<string>("Name")),
                                            description = Convert.ToString(Row.Field<string>("Description")),
                                            identifier = Convert.ToString(Row.Field<string>("Identifier")),
                                            moduleName = Convert.ToString(Row.Field<string>("Module_Name")),
                                            priority = Convert.ToInt32(Row.Field<int>("Priority")),
                                            IsAvailableForUnsubscribe = Row.Field<bool>("IsAvailableForUnsubscribe"),
                                            extras = Convert.ToString(Row.Field<string>("Extras")),
                                            createdBy = Convert.ToString(Row.Field<string>("CreatedBy")),
                                            CreatedDateTime = Convert.ToString(Row.Field<DateTime>("CreatedDatetime")),
                                            modifiedBy = Convert.ToString(Row.Field<string>("ModifiedBy")),
                                            modifiedDateTime = Convert.ToString(Row.Field<DateTime>("ModifiedDatetime")),
                                            isActive = Row.Field<bool>("IsActive"),
                                            isDeleted = Row.Field<bool>("IsDeleted"),
                                            responsibledeveloper = Row.Field<string>("ResponsibleDeveloper"),
                                            supportemailid = Row.Field<string>("SupportEmailID"),
                                            supportmanager = Row.Field<string>("SupportManager"),
                                            eventTemplateMapping = (from DataRow template in result.Tables[1].AsEnumerable().Where(x => x.Field<Guid>("Event_Code") == Row.Field<Guid>("Event_Code"))
                                                                    select new ClsEventTemplateMapping
                                                                    {
                                                                        templateCode = template.Field<Guid>("Template_Code"),
                                                                        identifier = template.Field<string>("Identifier"),
                                                                        eventStatus = template.Field<string>("Event_Status"),
                                                                        isActive = template.Field<bool>("IsActive")
                                                                    }).ToList()
                                        }).ToList();

                        // ResponseList is filled in place; with no tables it is returned empty.
                        rsMM.AddRange(listItem);
                    }
                }

                return rsMM;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion GenDocument Gen Event List
        #region Get User List
        /// <summary>
        /// Lists the event and communication-mode pairs that the user identified by userCode has
        /// unsubscribed from in a domain. Only the first result table is read.
        /// </summary>
        public async Task<ResponseList<UnsubcriptionData>> UserUnsubscriptionList(string userCode, int Ref_Domain_ID)
        {
            try
            {

                ResponseList<UnsubcriptionData> rsMM = new ResponseList<UnsubcriptionData>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter;
                ObjParameter = new DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                // Ref_Domain_ID arrives as int but is declared Int64, which widens the value
                // without loss.
                ObjParameter = new DBParameter("@Ref_Domain_ID ", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[User_Unsubscription_List]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null)
                {

                    if (result.Tables.Count > 0)
                    {

                        var listItem = (from DataRow Row in result.Tables[0].AsEnumerable()
                                        select new UnsubcriptionData
                                        {
                                            // Both codes are nullable, so rows with NULL codes
                                            // still produce items with null fields.
                                            eventCode = Row.Field<Guid?>("Event_Code"),
                                            modeCode = Row.Field<Guid?>("Communication_Mode_Code")
                                        }).ToList();

                        rsMM.AddRange(listItem);
                    }
                }

                return rsMM;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Get User List
        #region Manage Unsubscription
        /// <summary>
        /// Records a user's unsubscription choices through Manage_User_Unsubscription, passing the
        /// user code, the model's event and mode codes as one string, and the domain.
        /// </summary>
        public async Task<string> ManageUserUnsubscription(Galravia.API.Entity.Admin.Communication.UnsubscriptionList objModel, string userCode)
        {
            string Result = "Success";
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter;

                ObjParameter = new DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);


                ObjParameter = new DBParameter("@Event_Mode_Code", objModel.event_Mode_Code, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);


                ObjParameter = new DBParameter("@Ref_Domain_ID", objModel.ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    // The scalar value the procedure returns is not examined.
                    return objDBHelper.ExecuteScalar("[Communication].[Manage_User_Unsubscription]", ObJParameterCOl, CommandType.StoredProcedure);
                });

                // The reply is always "Success" once the call finishes; only an exception from the
                // helper signals failure.
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Manage Unsubscription

        #region Event List
        /// <summary>
        /// Lists events with their unsubscribe availability, optionally limited to one module.
        /// </summary>
        public async Task<ResponseList<EventsList>> EventList(Guid? moduleCode, long? Ref_Domain_ID)
        {
            try
            {

                ResponseList<EventsList> rsMM = new ResponseList<EventsList>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DBParameter ObjParameter;
                // A null moduleCode becomes a null string parameter. A value is sent as Guid text
                // rather than as DbType.Guid.
                ObjParameter = new DBParameter("@Module_Code", moduleCode?.ToString(), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_Domain_ID ", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[Events_List]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null)
                {

                    if (result.Tables.Count > 0)
                    {

                        var listItem = (from DataRow Row in result.Tables[0].AsEnumerable()
                                        select new EventsList
                                        {
                                            // Only five columns are mapped, and they are read as
                                            // non-nullable, so NULL values in them throw.
                                            event_Code = Convert.ToString(Row.Field<Guid>("Event_Code")),
                                            module_Code = Convert.ToString(Row.Field<Guid>("Module_Code")),
                                            name = Convert.ToString(Row.Field<string>("Name")),
                                            identifier = Convert.ToString(Row.Field<string>("Identifier")),
                                            is_Available_For_Unsubscribe = Row.Field<bool>("IsAvailableForUnsubscribe")
                                        }).ToList();

                        rsMM.AddRange(listItem);
                    }
                }

                return rsMM;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Event List
        #region CreateUpdateSenderEmail
        /// <summary>
        /// Saves a sender email account through CreateUpdate_SenderEmails_V2 and returns the
        /// procedure's identity and message. The password is encrypted before it leaves the method.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateSenderEmail(SenderEmailModel mod)
        {
            try
            {

                ResponseModel res = new ResponseModel();
                // ClsCommon supplies the per-domain encryption key used for the password below.
                ClsCommon objCommon = new ClsCommon(_configuration);

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter;


                ObjParameter = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@SenderEmail_Code ", mod.senderEmailCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Identifier ", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Name", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Description", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Email", mod.email, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                // A password that is empty or only whitespace is sent as "". Otherwise the
                // untrimmed password is encrypted with the key for refDomainID, using 0 when
                // refDomainID is null. password must not be null, because Trim would throw before
                // the procedure runs.
                ObjParameter = new DBParameter("@Password", (mod.password.Trim() == "" ? "" : ClsEncryption.EncryptString(mod.password, objCommon.GetEncryptionKey(mod.refDomainID.GetValueOrDefault()))), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@APIDetailCode", mod.apiDetailCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@EntityID ", mod.entityID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_SenderEmails_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null)
                {

                    if (result.Tables.Count > 0)
                    {
                        // Reads the Scope_Identity and Msg columns of the first row as strings.
                        // The procedure is expected to return both.
                        res.id = result.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = result.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                // With a null DataSet or no tables, the caller gets a ResponseModel whose id and
                // message were never set.
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion CreateUpdateSenderEmail
        #region Delete SenderEmails
        /// <summary>
        /// Deletes the sender email identified by senderEmailCode for the given user and domain,
        /// using only those three fields of mod.
        /// </summary>
        public async Task<ResponseModel> DeleteSenderEmails(SenderEmailModel mod)
        {
            try
            {

                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter ObjParameter;


                ObjParameter = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@SenderEmail_Code ", mod.senderEmailCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                ObjParameter = new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(ObjParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[Communication].[Delete_SenderEmails_V2]", ObJParameterCOl, CommandType.StoredProcedure);
                });
                if (result != null)
                {

                    if (result.Tables.Count > 0)
                    {
                        // Uses the same result shape as CreateUpdateSenderEmail, so both methods
                        // hand back id and message in one ResponseModel form.
                        res.id = result.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = result.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Delete SenderEmails
    }
}
