/*
 * Reads and writes a domain's communication settings through stored procedures in the
 * Communication schema: API provider entries, signatures and templates. Each method builds a
 * DBParameterCollection and runs one procedure through a new MSSqlDBHelper created from
 * _configuration. It then maps the returned DataSet into response models. Read methods fill a
 * ResponseList from the first result table, and GetAllSignatures also nests rows from the second
 * table. Write and delete methods take a message, and for saves an id, from the first row of the
 * first table. Stored credentials in GetAllAPIDetails are decrypted with a per-domain key before
 * they are returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.Communication;
using DataAccessHelper = Galravia.API.DataHelper.DataHelper;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Linq;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.Security;
using System.Threading.Tasks;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Lists the API provider entries for one domain, with the key, secret and SMTP credential
        /// fields returned decrypted.
        /// </summary>
        public async Task<ResponseList<ApiDetailsModel>> GetAllAPIDetails(long Ref_Domain_ID)
        {
            try
            {
                // ClsCommon supplies the per-domain encryption key that every decryption step in
                // the row loop asks for.
                ClsCommon clsCommon = new ClsCommon(_configuration);
                ResponseList<ApiDetailsModel> rsMM = new ResponseList<ApiDetailsModel>();
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var Parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataSet is synchronous; Task.Run moves it onto a thread-pool thread so
                // this method can be awaited without blocking the caller.
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetAllRecord_APIDetails_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                // A null DataSet or one with no tables yields an empty list rather than an error.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // One ApiDetailsModel is built per row of the first table; any further tables
                    // in the DataSet are not read.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ApiDetailsModel obJPaymentCard = new ApiDetailsModel();
                        // Guid columns are turned into their string form, so the codes reach
                        // callers as text.
                        obJPaymentCard.apiDetailCode = ds.Tables[0].Rows[i].Field<Guid>("APIDetails_Code").ToString();
                        obJPaymentCard.modeCode = ds.Tables[0].Rows[i].Field<Guid>("Communication_Mode_Code").ToString();
                        obJPaymentCard.serviceProvider = ds.Tables[0].Rows[i].Field<string?>("ServiceProvider");
                        obJPaymentCard.modeName = ds.Tables[0].Rows[i].Field<string?>("Name");
                        obJPaymentCard.identifier = ds.Tables[0].Rows[i].Field<string?>("Identifier");
                        obJPaymentCard.api = ds.Tables[0].Rows[i].Field<string?>("API");
                        // refDomainID must be assigned before the key, secret and SMTP decryption
                        // below, because each of those steps looks up the encryption key with this
                        // value; moving this line later would fetch the key before the row's
                        // domain is known.
                        obJPaymentCard.refDomainID = ds.Tables[0].Rows[i].Field<long>("Ref_Domain_ID");
                        // A stored key that is empty after trimming is not decrypted and is
                        // reported as the literal "N/A". Any other value is decrypted with the
                        // row's domain key. For example, "   " trims to "" and yields "N/A".
                        obJPaymentCard.apiKey = ds.Tables[0].Rows[i].Field<string>("API_KEY").Trim() != "" ? ClsEncryption.DecryptString(ds.Tables[0].Rows[i].Field<string>("API_KEY"), clsCommon.GetEncryptionKey(obJPaymentCard.refDomainID)) : "N/A";
                        // Secret_Key follows the same blank-means-"N/A" rule and the same domain
                        // key as API_KEY.
                        obJPaymentCard.secretKey = ds.Tables[0].Rows[i].Field<string>("Secret_Key").Trim() != "" ? ClsEncryption.DecryptString(ds.Tables[0].Rows[i].Field<string>("Secret_Key"), clsCommon.GetEncryptionKey(obJPaymentCard.refDomainID)) : "N/A";
                        obJPaymentCard.createdBy = ds.Tables[0].Rows[i].Field<string?>("CreatedBy");
                        obJPaymentCard.tenantID = ds.Tables[0].Rows[i].Field<string?>("TenantID");
                        obJPaymentCard.division = ds.Tables[0].Rows[i].Field<string?>("division");
                        obJPaymentCard.subDivisionId = ds.Tables[0].Rows[i].Field<string?>("subDivisionId");
                        // SMTPDetails is held as JSON text; after deserialization its Username and
                        // Password are still encrypted and are decrypted in the block below.
                        obJPaymentCard.SMTPDetails = JsonConvert.DeserializeObject<SMTPDetails>(ds.Tables[0].Rows[i].Field<string?>("SMTPDetails"));
                        // JSON text "null" deserializes to a null object, in which case the
                        // credential step is skipped and SMTPDetails stays null.
                        if (obJPaymentCard.SMTPDetails != null)
                        {
                            // Username and Password are handled independently, each decrypted only
                            // when non-null and not blank, so an absent or blank credential passes
                            // through unchanged.
                            if (obJPaymentCard.SMTPDetails.Username != null && obJPaymentCard.SMTPDetails.Username.Trim() != "")
                            {
                                // The same per-domain key that decrypts API_KEY is used here, so
                                // every secret in a row must have been encrypted with that one
                                // domain key.
                                obJPaymentCard.SMTPDetails.Username = ClsEncryption.DecryptString(obJPaymentCard.SMTPDetails.Username,
                                clsCommon.GetEncryptionKey(obJPaymentCard.refDomainID));
                            }
                            if (obJPaymentCard.SMTPDetails.Password != null && obJPaymentCard.SMTPDetails.Password.Trim() != "")
                            {
                                obJPaymentCard.SMTPDetails.Password = ClsEncryption.DecryptString(obJPaymentCard.SMTPDetails.Password,
                                clsCommon.GetEncryptionKey(obJPaymentCard.refDomainID));
                            }
                        }
                        // Timestamps become strings through DateTime.ToString(), whose format
                        // follows the current culture of the executing thread.
                        obJPaymentCard.CreatedDateTime = ds.Tables[0].Rows[i].Field<DateTime>("CreatedDatetime").ToString();
                        obJPaymentCard.modifiedBy = ds.Tables[0].Rows[i].Field<string?>("ModifiedBy");
                        obJPaymentCard.modifiedDateTime = ds.Tables[0].Rows[i].Field<DateTime>("ModifiedDatetime").ToString();
                        obJPaymentCard.isActive = ds.Tables[0].Rows[i].Field<bool>("IsActive");
                        obJPaymentCard.isDeleted = ds.Tables[0].Rows[i].Field<bool>("IsDeleted");

                        rsMM.Add(obJPaymentCard);
                    }
                }
                return rsMM;
            }
            catch (Exception ex) { throw ex; }
        }

         /// <summary>
         /// Sends the whole signature model to one procedure and returns the id and message from
         /// its first result row. The model includes the current and old global flags, the modify
         /// flag, template key codes and JSON template.
         /// </summary>
         public async Task<ResponseModel> CreateUpdateSignatures(SignaturesModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();                
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var parameter = new DataAccessHelper.DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Signature_Code ", mod.signatureCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Identifier ", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Name", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Description", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Is_Default ", mod.isDefault, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@isGlobal", mod.isGlobal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Language_ID", mod.refLanguageID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Signature", mod.signature, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@templateKeyCodes", mod.templateKeyCodes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@isGlobalOld", mod.isGlobalOld, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@modifyFlag", mod.modifyFlag, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@jsonTemplate", mod.jsonTemplate, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                // The same synchronous-call wrapping as in GetAllAPIDetails.
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_Signatures_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                // If the procedure returns no table, res is returned with id and message as the
                // ResponseModel constructor left them.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Scope_Identity and Msg are read from the first row of the first table, and
                    // ToString() turns each value into text whatever its SQL type.
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Calls the signature delete procedure on behalf of a user and returns its message text;
        /// only refUserID, identifier and refDomainID are read from the model.
        /// </summary>
        public async Task<string> DeleteSignatures(SignaturesModel mod)
        {
            // result starts empty, so a call that returns no table yields an empty string rather
            // than null.
            string result=string.Empty;
            try
            {
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var parameter = new DataAccessHelper.DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);                
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Delete_Signatures_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                // Only Msg is read here; unlike the save methods, no id is taken from the result.
                if (ds != null && ds.Tables.Count > 0)
                {                    
                    result = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return result;
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns one SignaturesModel per row of the first result table, each carrying its
        /// per-language versions gathered from the second result table.
        /// </summary>
        public async Task<ResponseList<SignaturesModel>> GetAllSignatures(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<SignaturesModel> rsMM = new ResponseList<SignaturesModel>();
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var Parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetAllRecords_Signatures_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                // As in GetAllAPIDetails, a missing DataSet or no tables yields an empty list.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // The jsonTemplate column is optional in the second table; when it is absent
                    // each detail gets an empty string, because reading a column a DataRow does
                    // not have would throw.
                    bool hasJsonTemplate = ds.Tables.Count > 1 && ds.Tables[1].Columns.Contains("jsonTemplate");
                    // Top-level signature, language and audit fields are set to empty strings or
                    // 0, and per-language content lives only in languageDetails. Each row's
                    // languageDetails are the second-table rows whose Identifier equals the row's
                    // Identifier by string comparison. For example, a signature "A" with English
                    // and French rows in the second table gets two SignatureDetails, and a row
                    // with no match gets an empty list. The second table is scanned once for every
                    // signature row.
                    var entityList = ds.Tables[0].AsEnumerable().Select(Row => new SignaturesModel()
                    {
                        signatureCode = "",
                        signature = "",
                        refLanguageID = 0,
                        languageName = "",
                        refDomainID = Row.Field<long?>("Ref_Domain_ID"),
                        domainName = Row.Field<string?>("DomainName"),
                        identifier = Row.Field<string?>("Identifier"),
                        name = Row.Field<string?>("Name"),
                        description = Row.Field<string?>("Description"),
                        createdBy = "",
                        createdDateTime = "",
                        modifiedBy = "",
                        modifiedDateTime = "",
                        isActive = Row.Field<bool>("IsActive"),
                        isDefault = Row.Field<bool>("Is_Default"),
                        isDeleted = Row.Field<bool>("IsDeleted"),
                        templateKeyCodes = Row.Field<string?>("TemplateKeyCodes"),
                        languageDetails = ds.Tables[1].AsEnumerable()
                            .Where(x => x.Field<string>("Identifier") == Row.Field<string?>("Identifier"))
                            .Select(language => new SignatureDetails()
                            {
                                signatureCode = language.Field<Guid>("Signature_Code").ToString(),
                                identifier = language.Field<string?>("Identifier"),
                                languageCode = language.Field<string?>("Language_Code"),
                                languageName = language.Field<string?>("Language_Name"),
                                refLanguageID = language.Field<long?>("Ref_Language_ID"),
                                signatureContent = language.Field<string?>("Signature"),
                                jsonTemplate = hasJsonTemplate ? language.Field<string?>("jsonTemplate") : ""
                            })
                            .ToList()
                    }).ToList();

                    // AddRange appends the projected models in the row order of the first table.
                    rsMM.AddRange(entityList);
                }
                return rsMM;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Sends a template's recipients, subject and signature together with one language's body
        /// and attachment settings to a single procedure, and returns the id and message from its
        /// first result row.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateTemplates(TemplatesModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var parameter = new DataAccessHelper.DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Template_Code", mod.templateCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@TemplateContent_Code", mod.templateContentCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@To", mod.to, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@CC", mod.cc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@BCC", mod.bcc, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                // The model's signatureCode is passed under the name @Signature_Identifier, so the
                // procedure receives whatever the caller placed in signatureCode.
                parameter = new DataAccessHelper.DBParameter("@Signature_Identifier", mod.signatureCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Subject", mod.subject, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Language_Id ", mod.refLanguageId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Body ", mod.body, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@StaticAttachement ", mod.staticAttachement, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@IsAttachmentAvailable ", mod.isAttachmentAvailable, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_Templates_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                // As in CreateUpdateSignatures, a result with no tables leaves res at its
                // defaults.
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Calls the same procedure as GetAllTemplates, with the caller-supplied flag choosing the
        /// operation. It returns the message from the first result row, or an empty string when no
        /// table comes back.
        /// </summary>
        public async Task<string> DeleteTemplate(Templates_Model mod)
        {
            string result = string.Empty;
            try
            {
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                var parameter = new DataAccessHelper.DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                // The template code is sent as DbType.Guid here, while CreateUpdateTemplates sends
                // its template code as DbType.String.
                parameter = new DataAccessHelper.DBParameter("@TemplateCode", mod.templateCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Flag", mod.flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Create_Update_Templates_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    result = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return result;
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Lists a domain's templates by calling the shared template procedure that DeleteTemplate
        /// also uses, here with a fixed flag.
        /// </summary>
        public async Task<ResponseList<Templates_Model>> GetAllTemplates(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<Templates_Model> rsMM = new ResponseList<Templates_Model>();
                var ObJParameterCOl = new DataAccessHelper.DBParameterCollection();
                // The literal "GETLIST" is what sets this call apart from DeleteTemplate's use of
                // the same procedure, which passes the model's flag instead.
                var parameter = new DataAccessHelper.DBParameter("@Flag", "GETLIST", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DataAccessHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                var objDBHelper = new DataAccessHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Create_Update_Templates_V2]",
                    ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Builds one Templates_Model per row of the first table. Most text columns are
                    // read as nullable strings and then passed through ToString(), while
                    // jsonTemplate, AnnouncementType, Switch_Link_ID, ButtonLabel and isloopable
                    // are assigned as read. ButtonLabel is read only when the column exists in the
                    // table and is otherwise set to an empty string, so result sets without that
                    // column still map.
                    var entityList = ds.Tables[0].AsEnumerable().Select(Row => new Templates_Model()
                    {
                        templateCode = Row.Field<Guid?>("Template_Code"),
                        identifier = Row.Field<string?>("Identifier").ToString(),
                        active_Flag = Row.Field<bool?>("IsActive"),
                        isDeleted = Row.Field<bool?>("IsDeleted"),
                        subject = Row.Field<string?>("Subject").ToString(),
                        to = Row.Field<string?>("To").ToString(),
                        cc = Row.Field<string?>("Cc").ToString(),
                        bcc = Row.Field<string?>("Bcc").ToString(),
                        event_Codes = Row.Field<string?>("Event_Code").ToString(),
                        isGlobal = Row.Field<bool?>("IsGlobal"),
                        domainName = Row.Field<string?>("DomainName").ToString(),
                        mode_names = Row.Field<string?>("Mode_Names").ToString(),
                        event_names = Row.Field<string?>("Event_Names").ToString(),
                        signature_Identifier = Row.Field<string?>("signature_Identifier").ToString(),
                        version = Row.Field<string?>("TEMPLATE_VERSION").ToString(),
                        isAttachmentAvailable = Row.Field<bool?>("IsAttachmentAvailable"),
                        attachmentkey = Row.Field<string?>("AttachmentKey").ToString(),
                        Iscustom = Row.Field<bool?>("IsCustom"),
                        UseGlobal = Row.Field<bool?>("Use_Global"),
                        jsonTemplate = Row.Field<string?>("jsonTemplate"),
                        AnnouncementType = Row.Field<string?>("AnnouncementType"),
                        Switch_Link_ID = Row.Field<string?>("Switch_Link_ID"),
                        ButtonLabel = ds.Tables[0].Columns.Contains("ButtonLabel") ? Row.Field<string?>("ButtonLabel") : "",
                        IsFullWidthTemplates=Row.Field<bool?>("IsFullWidthTemplates"),
                        isloopable = Row.Field<string?>("isloopable")
                    }).ToList();

                    // Templates keep the row order of the first result table; a result with no
                    // tables returns an empty list.
                    rsMM.AddRange(entityList);
                }
                return rsMM;
            }
            catch (Exception ex) { throw ex; }
        }        
    }
}
