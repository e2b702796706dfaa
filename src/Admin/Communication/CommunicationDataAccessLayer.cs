/*
 * Saves and reads notification communication settings (modes, categories and API or provider
 * details) by packing model fields into input parameters and calling one SQL Server stored
 * procedure per operation. Each method builds its own parameter collection and a new MSSqlDBHelper
 * from the stored IConfiguration, so calls share no connection or state beyond that configuration.
 * Create, update and delete methods copy the first row of the first returned table into a
 * ResponseModel id and message. The two list methods project every row of that table into models.
 * Before API details are saved, credential fields are encrypted with a key fetched for the
 * request's domain, and the SMTP settings are stored as one JSON string.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Communication;
using Galravia.API.Security;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    /// <summary>
    /// Data access layer for communication settings operations.
    /// This class handles database operations related to notification communication modes, categories, and API configuration.
    /// </summary>
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        /// <summary>
        /// The only state the instance holds; every method passes it to a new MSSqlDBHelper, and to
        /// ClsCommon when an encryption key is needed.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationDataAccessLayer"/> class.
        /// </summary>
        /// <param name="configuration">Configuration instance for database connections.</param>
        public CommunicationDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>Create/Update Communication Mode</summary>
        /// <param name="mod">Get Parameters from the Mode model.</param>"
        public async Task<ResponseModel> CreateUpdateMode(ModesModel mod)
        {
            try
            {
                // Returned with id and message at their defaults when the procedure yields no
                // DataSet or a DataSet with no tables.
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                // Every value goes in as an input parameter and no output parameter is declared,
                // so the procedure's answer comes back only through the result set read below.
                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Mode_Code ", mod.modeCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Name ", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Description ", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // The four capability flags that follow are stored with the mode and read back
                // unchanged by GetModes.
                obj = new("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@ContentType ", mod.contentType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsSubjectSupported ", mod.isSubjectSupported, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsCcAndBccSupported ", mod.isCcAndBccSupported, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsAttachmentSupported ", mod.isAttachmentSupported, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsSignatureSupported ", mod.isSignatureSupported, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);

                MSSqlDBHelper objDBHelper = new(_configuration);
                // ExecuteDataSet returns its DataSet directly rather than a task, so Task.Run
                // moves that blocking call onto a thread-pool thread to make the method awaitable.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_Modes_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                // The result is read as a single row with Scope_Identity and Msg columns; both
                // checks decide whether that row is looked at at all.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // ToString on a DBNull cell gives an empty string, so a null identity from the
                    // procedure reaches the caller as "" and not as null.
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                // Failures propagate to the caller with their original exception type; nothing
                // here retries or turns them into a ResponseModel message.
                throw ex;
            }
        }

        /// <summary>Delete Communication Mode</summary>
        /// <param name="mod">Get Parameters from the Mode model.</param>"
        public async Task<ResponseModel> DeleteMode(ModesModel mod)
        {
            try
            {
                // Only the user, mode code and domain are sent, so every other field on the model
                // is ignored by the delete.
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Mode_Code ", mod.modeCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new(_configuration);
                // The delete procedure answers in the same Scope_Identity and Msg shape as the
                // create or update call, so callers can handle both responses the same way.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[DeleteExistModeRecord_Modes_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get Communication Mode</summary>
        /// <param name="Ref_Domain_ID">Get Parameters from the Domain Id.</param>"
        public async Task<ResponseList<ModesModel>> GetModes(long Ref_Domain_ID)
        {
            try
            {
                // Starts empty, so a missing DataSet or one with zero tables yields an empty list,
                // not null.
                ResponseList<ModesModel> rsMM = new();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter obj = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Modes are filtered only by domain; there is no paging or active-only filter on
                // this side.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetAllRecords_Modes_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Field<T> throws on a DBNull cell when T is a non-nullable type such as Guid,
                    // DateTime or bool, while Field<string> returns null, so description,
                    // createdBy, modifiedBy and contentType may arrive null. The Guid code becomes
                    // its string form, matching the string Mode_Code parameter that the write
                    // methods send. The dates are formatted with DateTime.ToString under the
                    // current culture, so their text depends on the server's culture settings.
                    IList<ModesModel> M = ds.Tables[0].AsEnumerable().Select(Row => new ModesModel
                    {
                        modeCode = Row.Field<Guid>("Mode_Code").ToString(),
                        name = Row.Field<string>("Name").ToString(),
                        description = Row.Field<string>("Description"),
                        createdBy = Row.Field<string>("CreatedBy"),
                        CreatedDateTime = Row.Field<DateTime>("CreatedDatetime").ToString(),
                        modifiedBy = Row.Field<string>("ModifiedBy"),
                        modifiedDateTime = Row.Field<DateTime>("ModifiedDatetime").ToString(),
                        contentType = Row.Field<string>("ContentType"),
                        isActive = Row.Field<bool>("IsActive"),
                        isDeleted = Row.Field<bool>("IsDeleted"),
                        isSubjectSupported = Row.Field<bool>("IsSubjectSupported"),
                        isCcAndBccSupported = Row.Field<bool>("IsCcAndBccSupported"),
                        isAttachmentSupported = Row.Field<bool>("IsAttachmentSupported"),
                        isSignatureSupported = Row.Field<bool>("IsSignatureSupported")
                    }).ToList();
                    // Rows are appended in the order the procedure returns them; no sorting
                    // happens here.
                    rsMM.AddRange(M);
                }

                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Create/Update Communication Category</summary>
        /// <param name="mod">Get Parameters from the Category model.</param>"
        public async Task<ResponseModel> CreateUpdateCategory(CategoryModel mod)
        {
            try
            {
                // Same response handling as CreateUpdateMode: id and message stay at their
                // defaults when no table comes back.
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // The category code goes in as a string, while GetCategory reads the same column
                // back as a Guid and converts it to text.
                obj = new("@Category_Code ", mod.categoryCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Name ", mod.name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Description ", mod.description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                

                MSSqlDBHelper objDBHelper = new(_configuration);
                // The procedure name decides the insert-or-update behaviour; this method sends the
                // same parameters for both cases.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_Categories_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Delete Communication Category</summary>
        /// <param name="mod">Get Parameters from the Category model.</param>"
        public async Task<ResponseModel> DeleteCategories(CategoryModel mod)
        {
            try
            {
                // Only user, category code and domain are passed; the name, description and flags
                // on the model play no part in the delete.
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Category_Code ", mod.categoryCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new(_configuration);
                // The response is read from the first row of the first table, as in the other
                // write calls.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[DeleteExistModeRecord_Categories_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Get Communication Category</summary>
        /// <param name="Ref_Domain_ID">Get Parameters from the Domain Id.</param>"
        public async Task<ResponseList<CategoryModel>> GetCategory(long Ref_Domain_ID)
        {
            try
            {
                // An empty list is the result when the procedure returns nothing, as in GetModes.
                ResponseList<CategoryModel> rsMM = new();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter obj = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetAllRecords_Categories_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Same projection as GetModes minus the content type and capability flags; the
                    // same DBNull and culture rules apply to the string and date columns.
                    IList<CategoryModel> M = ds.Tables[0].AsEnumerable().Select(Row => new CategoryModel
                    {
                        categoryCode = Row.Field<Guid>("Category_Code").ToString(),
                        name = Row.Field<string>("Name").ToString(),
                        description = Row.Field<string>("Description"),
                        createdBy = Row.Field<string>("CreatedBy"),
                        CreatedDateTime = Row.Field<DateTime>("CreatedDatetime").ToString(),
                        modifiedBy = Row.Field<string>("ModifiedBy"),
                        modifiedDateTime = Row.Field<DateTime>("ModifiedDatetime").ToString(),
                        isActive = Row.Field<bool>("IsActive"),
                        isDeleted = Row.Field<bool>("IsDeleted")
                    }).ToList();
                    // The list keeps the procedure's row order.
                    rsMM.AddRange(M);
                }

                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Create/Update API details</summary>
        /// <param name="mod">Get Parameters from the API details model.</param>"
        public async Task<ResponseModel> CreateUpdateAPIDetails(ApiDetailsModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                // Supplies the domain-specific key for every EncryptString call below, so all
                // encrypted fields of one request use the key for mod.refDomainID.
                ClsCommon clsCommon = new ClsCommon(_configuration);
                // The SMTP username and password are encrypted in place on the incoming model, so
                // after this call the caller's SMTPDetails holds ciphertext. A null, empty or
                // whitespace-only value is left as it is and stored unencrypted.
                if(mod.SMTPDetails != null)
                {
                    if (mod.SMTPDetails.Username != null && mod.SMTPDetails.Username.Trim() != "")
                    {
                        // The key is looked up again for each field rather than cached, so each
                        // EncryptString call triggers its own GetEncryptionKey call.
                        mod.SMTPDetails.Username = ClsEncryption.EncryptString(mod.SMTPDetails.Username, clsCommon.GetEncryptionKey(mod.refDomainID));
                    }
                    if (mod.SMTPDetails.Password != null && mod.SMTPDetails.Password.Trim() != "")
                    {
                        mod.SMTPDetails.Password = ClsEncryption.EncryptString(mod.SMTPDetails.Password, clsCommon.GetEncryptionKey(mod.refDomainID));
                    }
                }
                // Serialized after the encryption above, so the JSON carries the encrypted
                // credentials; Newtonsoft writes a null SMTPDetails as the text "null", which is
                // then stored as-is.
                var strSMTPDetails = JsonConvert.SerializeObject(mod.SMTPDetails);

                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@APIDetails_Code ", mod.apiDetailCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Communication_Mode_Code", mod.modeCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@API", mod.api, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // A blank key such as "   " is sent as "". Any other value is encrypted untrimmed,
                // so " abc" and "abc" produce different ciphertext.
                obj = new("@API_KEY", mod.apiKey.Trim() == "" ? "" : ClsEncryption.EncryptString(mod.apiKey, clsCommon.GetEncryptionKey(mod.refDomainID)), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // Same rule as the API key: whitespace-only becomes an empty string, anything else
                // is encrypted with the domain key including any surrounding spaces.
                obj = new("@Secret_Key", mod.secretKey.Trim() == "" ? "" : ClsEncryption.EncryptString(mod.secretKey, clsCommon.GetEncryptionKey(mod.refDomainID)), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@IsActive", mod.isActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@ServiceProvider", mod.serviceProvider, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // The whole SMTP block travels as one JSON string parameter, not as separate
                // columns.
                obj = new("@SmtpDetails", strSMTPDetails, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@TenantID", mod.tenantID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@division", mod.division, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                // The sub-division id is passed as a string parameter alongside tenant and
                // division.
                obj = new("@subDivisionId", mod.subDivisionId, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new(_configuration);
                // The result is read as one Scope_Identity and Msg row, like the other write
                // methods.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_APIDetails_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>Delete API details</summary>
        /// <param name="mod">Get Parameters from the API details model.</param>"
        public async Task<ResponseModel> DeleteAPIDetails(ApiDetailsModel mod)
        {
            try
            {
                // Only user, API details code and domain reach the procedure; no keys are
                // encrypted or sent when deleting.
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new();
                DBParameter obj = new("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@APIDetails_Code ", mod.apiDetailCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                obj = new("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(obj);
                MSSqlDBHelper objDBHelper = new(_configuration);
                // The returned identity and message are copied to the response exactly as in the
                // create or update path.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Delete_APIDetails_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (ds != null && ds.Tables.Count > 0)
                {
                    res.id = ds.Tables[0].Rows[0]["Scope_Identity"].ToString();
                    res.message = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
