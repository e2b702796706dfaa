/*
 * Reads and writes communication templates, template layouts, services and service managers in SQL
 * Server through stored procedures in the Communication schema. Every method follows one pattern:
 * it builds a DBParameterCollection from its arguments, creates an MSSqlDBHelper from the class's
 * _configuration, and runs the procedure on a thread-pool thread with Task.Run. Read methods map
 * the first result table into a ResponseList, which is empty when no table or no rows come back.
 * Write methods return the Msg column of the first row, or an empty string when no table comes
 * back. The three layout methods share one procedure, ManageTemplateLayout, and tell it what to do
 * through the @Flag value.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Communication;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        #region TemplateDAL
        #region  <<<<<<<<<--------------------- Template related data access ---------------------->>>>>>>
        /// <summary>
        /// Sends seven filter values from the model to GetTemplatesList_UsingFilter. The
        /// multi-valued filters (module codes, template keys, versions) go as single strings, so
        /// any splitting is left to the procedure. Nothing is checked or defaulted here, so a null
        /// in the model reaches the helper unchanged.
        /// </summary>
        public async Task<ResponseList<Templates>> GetAllTemplatesUsingFilter(Templates_Model_ForFilters objTemplates_Model)
        {
            try
            {
                // Created before the query so that a null or empty table still gives an empty list
                // rather than null. A table with 3 rows gives 3 Templates.
                ResponseList<Templates> rsMM = new ResponseList<Templates>();
                DBParameterCollection obJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", objTemplates_Model.refDomainID, DbType.Int64, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                parameter = new DBParameter("@ModeCode", objTemplates_Model.mode_Code, DbType.String, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                parameter = new DBParameter("@ModuleCode", objTemplates_Model.module_Codes, DbType.String, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                parameter = new DBParameter("@TemplateKeys", objTemplates_Model.templateKeys, DbType.String, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                parameter = new DBParameter("@SearchKeyword", objTemplates_Model.searchInBody, DbType.String, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Version", objTemplates_Model.versions, DbType.String, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                // The only boolean filter. It goes with the search keyword, which is taken from
                // the model's searchInBody.
                parameter = new DBParameter("@IsKeywordCompulsory", objTemplates_Model.isCompulsory, DbType.Boolean, ParameterDirection.Input);
                obJParameterCOl.Add(parameter);
                // A new helper is built on every call from the class's configuration, so no helper
                // is reused between calls.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataTable is synchronous. Task.Run moves it to a thread-pool thread, and
                // the await frees the calling thread while the query runs.
                DataTable dt = (await Task.Run(() => objDBHelper.ExecuteDataTable("[Communication].[GetTemplatesList_UsingFilter]", obJParameterCOl, CommandType.StoredProcedure)));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Every column read with Field<string>(...).ToString() must be non-null in
                    // every row, because ToString on a null string throws NullReferenceException.
                    // The bool? and Guid? columns accept nulls. Column names must match the result
                    // exactly, including the lower-case signature_Identifier.
                    var ls = dt.AsEnumerable().Select(Row => new Templates
                    {
                        templateCode = Row.Field<Guid?>("Template_Code"),
                        identifier = Row.Field<string>("Identifier").ToString(),
                        active_Flag = Row.Field<bool?>("IsActive"),
                        isDeleted = Row.Field<bool?>("IsDeleted"),
                        subject = Row.Field<string>("Subject").ToString(),
                        to = Row.Field<string>("To").ToString(),
                        cc = Row.Field<string>("Cc").ToString(),
                        bcc = Row.Field<string>("Bcc").ToString(),
                        isGlobal = Row.Field<bool?>("IsGlobal"),
                        domainName = Row.Field<string>("DomainName").ToString(),
                        mode_names = Row.Field<string>("Modes").ToString(),
                        event_names = Row.Field<string>("Events").ToString(),
                        signature_Identifier = Row.Field<string>("signature_Identifier").ToString(),
                        version = Row.Field<string>("Template_Version").ToString(),
                        attachmentkey = Row.Field<string>("AttachmentKey").ToString(),
                        Iscustom = Row.Field<bool?>("IsCustom"),


                    }).ToList();
                    rsMM.AddRange(ls);
                }
                return rsMM;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; the catch adds no handling of its own.
                throw;
            }
        }

        /// <summary>
        /// Fetches a template's full editing data by calling Create_Update_Templates_V2 with the
        /// domain, template code, identifier and Flag given by the caller. Which of these values
        /// the procedure uses depends on the Flag it receives. Each row of the first table becomes
        /// one Templates_Model.
        /// </summary>
        public async Task<ResponseList<Templates_Model>> GetTemplate(long Ref_Domain_ID, Guid TemplateCode, string Identifier, string Flag)
        {
            try
            {
                ResponseList<Templates_Model> rsMM = new ResponseList<Templates_Model>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@TemplateCode", TemplateCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Identifier", Identifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Flag", Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Uses ExecuteDataSet, but only Tables[0] is mapped; any further tables in the
                // result are ignored.
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Create_Update_Templates_V2]", ObJParameterCOl, CommandType.StoredProcedure)));

                // Only the table count is checked, so an empty first table maps to an empty list.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // String columns passed through ToString must be non-null. jsonTemplate,
                    // AnnouncementType and Switch_Link_ID are assigned directly and may be null.
                    // Ref_Language_Id is read as a string, so the procedure must return it as
                    // text, because Field<T> casts and does not convert. ButtonLabel is the one
                    // optional column: if the result lacks it, the property gets an empty string
                    // instead of Field throwing. The procedure must return the exact spellings
                    // used here, such as StaticAttachement, CC and BCC.
                    var ls = ds.Tables[0].AsEnumerable().Select(Row => new Templates_Model
                    {
                        templateCode = Row.Field<Guid?>("Template_Code"),
                        identifier = Row.Field<string>("Identifier").ToString(),
                        to = Row.Field<string>("To").ToString(),
                        cc = Row.Field<string>("CC").ToString(),
                        bcc = Row.Field<string>("BCC").ToString(),
                        signature_Identifier = Row.Field<string>("Signature_Identifier").ToString(),
                        subject = Row.Field<string>("Subject").ToString(),
                        language_ID = Row.Field<string>("Ref_Language_Id").ToString(),
                        body = Row.Field<string>("Body").ToString(),
                        isAttachmentAvailable = Row.Field<bool?>("IsAttachmentAvailable"),
                        static_Attachment = Row.Field<string>("StaticAttachement").ToString(),
                        category_Codes = Row.Field<string>("Category_Code").ToString(),
                        event_Codes = Row.Field<string>("Event_Code").ToString(),
                        mode_Code = Row.Field<string>("Communication_Mode_Code").ToString(),
                        template_Keys_Codes = Row.Field<string>("TemplateKey_Code").ToString(),
                        active_Flag = Row.Field<bool?>("IsActive"),
                        isGlobal = Row.Field<bool?>("IsGlobal"),
                        attachmentkey = Row.Field<string>("AttachmentKey").ToString(),
                        jsonTemplate = Row.Field<string>("jsonTemplate"),
                        AnnouncementType = Row.Field<string>("AnnouncementType"),
                        Switch_Link_ID = Row.Field<string>("Switch_Link_ID"),
                        ButtonLabel = ds.Tables[0].Columns.Contains("ButtonLabel")? Row.Field<string>("ButtonLabel"):"",
                        IsFullWidthTemplates = Row.Field<bool?>("IsFullWidthTemplates"),
                        isloopable = Row.Field<string>("isloopable").ToString(),
                    }).ToList();
                    rsMM.AddRange(ls);
                }
                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Returns a single string, the StaticKeys value of the first row from
        /// Template_GetStaticToCcBccKeys. The procedure takes no parameters, but an empty
        /// collection is still passed to the helper.
        /// </summary>
        public async Task<string> GetStaticToCcBccKeys()
        {
            // Stays empty when the procedure returns no table.
            var result = string.Empty;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Template_GetStaticToCcBccKeys]", ObJParameterCOl, CommandType.StoredProcedure)));
                // Guards only against a missing table. If the procedure returns a table with no
                // rows, Rows[0] throws IndexOutOfRangeException, so it must return at least one
                // row. A DBNull in StaticKeys becomes an empty string through ToString.
                if (ds != null && ds.Tables.Count > 0)
                {
                    result = ds.Tables[0].Rows[0]["StaticKeys"].ToString();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion TemplateDAL

        #region TemplateLayoutDAL
        #region <<<<<<<<<--------------------- Template Layouts data access ---------------------->>>>>>>
        public async Task<string> ManageTemplateLayout(Templates_Model mod)
        {
            var result = string.Empty;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@TemplateLayoutCode", mod.templateLayoutCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@TemplateIdentifier", mod.TemplateIdentifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Language_Id", mod.language_ID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Layout", mod.body, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Active_Flag", mod.active_Flag, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@IsGlobal", mod.isGlobal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_Domain_Id", mod.refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_User_Id", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Flag", mod.flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[ManageTemplateLayout]", ObJParameterCOl, CommandType.StoredProcedure)));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // The caller receives only the procedure's Msg text from the first row, with
                    // no row count or code. As above, a table with no rows throws at Rows[0].
                    result = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the layouts for a domain by calling ManageTemplateLayout with the fixed flag
        /// GETLIST. No layout code is sent in this call.
        /// </summary>
        public async Task<ResponseList<TemplateLayoutListModel>> GetTemplateLayoutList(long refDomainID, long refUserID)
        {
            try
            {
                ResponseList<TemplateLayoutListModel> rsTL = new ResponseList<TemplateLayoutListModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_Id", refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_User_Id", refUserID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                // The flag is hard-coded, so this method can only ever run the list branch of the
                // procedure.
                parameter = new DBParameter("@Flag", "GETLIST", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[ManageTemplateLayout]", ObJParameterCOl, CommandType.StoredProcedure)));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // IsActive and IsGlobal are read as non-nullable bool, so a DBNull in either
                    // column throws InvalidCastException. Identifier is assigned without ToString
                    // and may be null.
                    var ls = ds.Tables[0].AsEnumerable().Select(Row => new TemplateLayoutListModel
                    {
                        templateLayoutCode = Row.Field<Guid?>("TemplateLayout_Code"),
                        identifier = Row.Field<string>("Identifier"),
                        isActive = Row.Field<bool>("IsActive"),
                        isGlobal = Row.Field<bool>("IsGlobal"),
                    }).ToList();
                    rsTL.AddRange(ls);
                }
                return rsTL;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one layout by code with the fixed flag SELECT. Every row of the first table
        /// becomes one entry, each with its own TemplateLayoutContent_Code and Ref_Language_Id
        /// values.
        /// </summary>
        public async Task<ResponseList<TemplateLayoutDetailsModel>> GetTemplateLayoutDetails(long refDomainID, long refUserID, Guid code)
        {
            try
            {
                ResponseList<TemplateLayoutDetailsModel> rsTLD = new ResponseList<TemplateLayoutDetailsModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@TemplateLayoutCode", code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Ref_Domain_Id", refDomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_User_Id", refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                // Tells the shared procedure to take its detail branch; passing GETLIST here
                // instead would return rows that lack the columns mapped below.
                parameter = new DBParameter("@Flag", "SELECT", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[ManageTemplateLayout]", ObJParameterCOl, CommandType.StoredProcedure)));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Ref_Language_Id is read as a non-null long here, unlike the string read in
                    // GetTemplate. This branch must therefore return it as bigint and never null.
                    // Ref_Domain_ID is nullable, so a null domain maps to null, while IsActive and
                    // IsGlobal must not be null.
                    var ls = ds.Tables[0].AsEnumerable().Select(Row => new TemplateLayoutDetailsModel
                    {
                        templateLayoutCode = Row.Field<Guid?>("TemplateLayout_Code"),
                        identifier = Row.Field<string>("Identifier"),
                        templateLayoutContentCode = Row.Field<Guid?>("TemplateLayoutContent_Code"),
                        language_ID = Row.Field<long>("Ref_Language_Id"),
                        layout = Row.Field<string>("Layout"),
                        isActive = Row.Field<bool>("IsActive"),
                        refDomainID = Row.Field<long?>("Ref_Domain_ID"),
                        isGlobal = Row.Field<bool>("IsGlobal"),
                    }).ToList();
                    rsTLD.AddRange(ls);
                }
                return rsTLD;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion TemplateLayoutDAL

        #region ServiceDAL
        #region Manage Service
        /// <summary>
        /// Creates or changes a service through Manage_Services, with mod.Flag passed through to
        /// choose the action. Returns the Msg of the first result row.
        /// </summary>
        public async Task<string> Manage_Service(ServiceModel mod)
        {
            var result = string.Empty;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // ServiceCode is sent as a string here, while Manage_ServiceManager sends its
                // ServiceCode as a Guid.
                DBParameter parameter = new DBParameter("@ServiceCode", mod.ServiceCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@ServiceIdentifier", mod.ServiceIdentifier, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@ServiceName", mod.ServiceName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Description", mod.Description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@IsActive", mod.IsActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                // The model's Mode property fills @ModeCode and is sent as a Guid.
                parameter = new DBParameter("@ModeCode", mod.Mode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Flag", mod.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Manage_Services]", ObJParameterCOl, CommandType.StoredProcedure)));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Empty string when no table comes back; a table without rows throws at
                    // Rows[0].
                    result = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Manage Service
        #region Manage Service Manager 
        /// <summary>
        /// Sends a service manager's settings for one service and domain to MANAGE_SERVICEMANAGER,
        /// with mod.Flag passed through. The settings are the start and stop switches, the
        /// white-list and black-list switches and the active state. Start and Stop go as two
        /// separate boolean parameters, exactly as given. Returns the Msg of the first result row.
        /// </summary>
        public async Task<string> Manage_ServiceManager(ServiceManager mod)
        {
            var result = string.Empty;
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // The service manager's own code and the code of the service it belongs to are
                // both sent as Guids.
                DBParameter parameter = new DBParameter("@ServiceManagerCode", mod.ServiceManagerCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@ServiceCode", mod.ServiceCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_Domain_ID", mod.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Start", mod.Start, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Ref_User_Id", mod.Ref_User_Id, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Stop", mod.Stop, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@IsWhiteListActive", mod.IsWhiteListActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@IsBlackListActive", mod.IsBlackListActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@IsActive", mod.IsActive, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                parameter = new DBParameter("@Flag", mod.Flag, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ds = (await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[MANAGE_SERVICEMANAGER]", ObJParameterCOl, CommandType.StoredProcedure)));
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Same rule as the other write methods: the procedure must return at least one
                    // row with a Msg column whenever it returns a table.
                    result = ds.Tables[0].Rows[0]["Msg"].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Manage Service Manager 
        #endregion    

    }

}
