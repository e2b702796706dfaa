/*
 * Runs stored procedures for the communication admin area and maps their results into entity
 * models. Each method builds a DBParameterCollection, creates a new MSSqlDBHelper from the shared
 * _configuration field, runs the helper's synchronous call inside Task.Run, and reads the first
 * result table. Read methods fill a ResponseList that stays empty when no DataSet or table comes
 * back. Write and delete methods copy an id and a message from the first row into a ResponseModel.
 * In this file the methods share no state beyond _configuration, and no call order is required
 * between them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Communication;
using Version = Galravia.API.Entity.Admin.Communication.Version;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    public partial class CommunicationDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Lists every service with its mode and active flag, using the "SELECT" flag on the shared
        /// Manage_Services procedure. Only Tables[0] is read, so any further result sets the
        /// procedure returns are ignored.
        /// </summary>
        public async Task<ResponseList<ServiceDetailsModel>> GetServiceDetails()
        {
            try
            {
                ResponseList<ServiceDetailsModel> rsTLD = new ResponseList<ServiceDetailsModel>();
                // The procedure uses @Flag to choose its operation, and this method only sends
                // "SELECT". Changing the value would run a different branch of the procedure.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {
                    new DBParameter("@Flag", "SELECT", DbType.String, ParameterDirection.Input),

                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Task.Run moves the blocking ADO call onto a thread-pool thread, so the awaiting
                // caller is not held while the query runs.
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Manage_Services]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // Field<Guid> and Field<bool> throw on a DBNull value, so ServiceCode and
                        // IsActive must never be null in the result. ModeCode is read as Guid?
                        // because a service may have no mode. The mode's display name comes from
                        // the column "Name".
                        IList<ServiceDetailsModel> lSTModel = dataTable.Tables[0].AsEnumerable().Select(Row => new ServiceDetailsModel
                        {
                            ServiceCode = Row.Field<Guid>("ServiceCode"),
                            ServiceIdentifier=Row.Field<string>("ServiceIdentifier"),
                            ServiceName = Row.Field<string>("ServiceName"),
                            Description = Row.Field<string>("Description"),
                            Mode = Row.Field<Guid?>("ModeCode"),
                            ModeName = Row.Field<string>("Name"),
                            IsActive = Row.Field<bool>("IsActive")
                        }).ToList();
                        rsTLD.AddRange(lSTModel);
                    }
                }
                return rsTLD;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the service manager rows for one domain. The procedure receives the domain id
        /// and the flag "S", and Tables[0] is mapped one row per ServiceManagerModel.
        /// </summary>
        public async Task<ResponseList<ServiceManagerModel>> GetServiceManagerList(long Ref_Domain_Id)
        {
            try
            {
                ResponseList<ServiceManagerModel> lstservicemgr = new ResponseList<ServiceManagerModel>();
                // Both parameters are required by MANAGE_SERVICEMANAGER here. @Flag "S" selects
                // the read branch, and @Ref_Domain_Id limits the rows to that domain.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {
                     new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64, ParameterDirection.Input),
                     new DBParameter("@Flag", "S", DbType.String, ParameterDirection.Input)
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[MANAGE_SERVICEMANAGER]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // ServiceCode and Ref_Domain_ID are non-nullable reads and throw if the
                        // column is DBNull. Every flag is read as bool?, so a missing status or
                        // list setting comes through as null rather than false. The STATUS column
                        // fills the Start property.
                        IList<ServiceManagerModel> templist = dataTable.Tables[0].AsEnumerable().Select(Row => new ServiceManagerModel
                        {
                            ServiceManagerCode = Row.Field<Guid?>("ServiceManagerCode"),
                            ServiceCode = Row.Field<Guid>("ServiceCode"),
                            ServiceName = Row.Field<string>("ServiceName"),
                            Ref_Domain_ID = Row.Field<Int64>("Ref_Domain_ID"),
                            DomainName = Row.Field<string>("DomainName"),
                            Start = Row.Field<bool?>("STATUS"),
                            IsWhiteListActive = Row.Field<bool?>("WhiteListActive"),
                            IsBlackListActive = Row.Field<bool?>("BlackListActive"),
                            IsActive = Row.Field<bool?>("IsActive")
                        }).ToList();
                        lstservicemgr.AddRange(templist);
                    }
                }
                return lstservicemgr;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns all version entries from SP_GetVersionList, which takes no parameters. Each
        /// Version holds a major and a minor version code and a display string.
        /// </summary>
        public async Task<ResponseList<Version>> GetAllVersions()
        {
            ResponseList<Version> lstVersions = new ResponseList<Version>();
            try
            {                
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // This overload of ExecuteDataTable is called without a parameter collection, so
                // the procedure must accept no arguments.
                DataTable dtVersionDetails = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[SP_GetVersionList]", CommandType.StoredProcedure));
                // A null table and an empty table both lead to the same result: an empty
                // ResponseList rather than null.
                if (dtVersionDetails != null && dtVersionDetails.Rows.Count > 0)
                {
                    var lstversions = dtVersionDetails.AsEnumerable().Select(Row =>
                    new Version
                    {
                        MajorVersionCode = Row.Field<Guid?>("MajorVersionCode"),
                        MinorVersionCode = Row.Field<Guid?>("MinorVersionCode"),
                        Versions = Row.Field<string>("Versions"),
                    }).ToList();
                    lstVersions.AddRange(lstversions);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return lstVersions;
        }
        public async Task<ResponseList<Version>> GetAllTemplatesVersions(long Ref_Domain_ID)
        {
            ResponseList<Version> lstVersions = new ResponseList<Version>();
            try
            {
                DBParameterCollection obJParameterCOl = new DBParameterCollection()
                {
                     new DBParameter("@Ref_Domain_Id", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input)
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dtVersionDetails = await Task.Run(() => objDBHelper.ExecuteDataTable("[Communication].[Get_AllTemplates_Version]", obJParameterCOl, CommandType.StoredProcedure));
                if (dtVersionDetails != null && dtVersionDetails.Rows.Count > 0)
                {
                    var lstversions = dtVersionDetails.AsEnumerable().Select(Row =>
                    new Version
                    {
                        MajorVersionCode = Row.Field<Guid?>("MajorVersionCode"),
                        MinorVersionCode = Row.Field<Guid?>("MinorVersionCode"),
                        Versions = Row.Field<string>("Versions"),
                    }).ToList();
                    lstVersions.AddRange(lstversions);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return lstVersions;
        }
        /// <summary>
        /// Returns a single string taken from the ServiceProvoder column of the first row. It
        /// returns string.Empty when no DataSet or table comes back.
        /// </summary>
        public async Task<string> GetServiceProviders()
        {
            string result = string.Empty;
            try
            {
                // The collection is empty but is still passed, so the DataSet overload used by the
                // other methods can be called for a procedure that takes no arguments.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {

                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[ApiDetails_ServiceProviders]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // The procedure must return at least one row whenever it returns a table,
                        // because Rows[0] throws on an empty table. A DBNull value becomes
                        // string.Empty through ToString.
                        result = dataTable.Tables[0].Rows[0]["ServiceProvoder"].ToString();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the raw DataTable without mapping. The columns are whatever
        /// Get_StaticKeys_For_ExcelExport returns for the domain, and the caller writes them to the
        /// spreadsheet as they are.
        /// </summary>
        public async Task<DataTable> GetStaticKeysForExcelExport(long refdomainId)
        {
            try
            {
                var domainId = new DBParameter("@Ref_Domain_ID", refdomainId, DbType.Int64, ParameterDirection.Input);
                var parameterCollection = new DBParameterCollection();
                parameterCollection.Add(domainId);
                var objDbHelper = new MSSqlDBHelper(_configuration);
                // The task result is returned directly, so a null from the helper reaches the
                // caller unchanged.
                return await Task.Run(() =>
                 objDbHelper.ExecuteDataTable("[Communication].[Get_StaticKeys_For_ExcelExport]", parameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Does the same as GetStaticKeysForExcelExport, but for template keys. Only the procedure
        /// name differs, so the two methods must be kept in step if the parameter changes.
        /// </summary>
        public async Task<DataTable> GetTemplateKeysForExcelExport(long refdomainId)
        {
            try
            {
                var domainId = new DBParameter("@Ref_Domain_ID", refdomainId, DbType.Int64, ParameterDirection.Input);
                var parameterCollection = new DBParameterCollection();
                parameterCollection.Add(domainId);
                var objDbHelper = new MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                 objDbHelper.ExecuteDataTable("[Communication].[Get_TemplateKeys_For_ExcelExport]", parameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts or updates one template-to-category mapping. The procedure reports the affected
        /// key and a status text in Scope_Identity and Msg on the first row.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateTemplateCategoryMapping(TemplateCategoryMappingModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                // The mapping code and the category code are sent as strings, even though the read
                // method gets them back as Guids. They must therefore be valid Guid text, or empty
                // where the procedure treats that as an insert.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {
                    new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@TemplatesCategoryMapping_Code", mod.templatesCategoryMappingCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Communication_Template_Identifier", mod.templateIdentifier, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Category_Code", mod.categoryCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input),
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[CreateUpdate_TemplateCategoryMapping_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // ToString turns whatever identity type the procedure returns into text.
                        // For a DBNull value it gives an empty id. An empty first table makes
                        // Rows[0] throw.
                        res.id = dataTable.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = dataTable.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes a mapping identified by its code within the given domain and user context. The
        /// result is read the same way as in the create/update call: id from Scope_Identity and
        /// text from Msg.
        /// </summary>
        public async Task<ResponseModel> DeletelTemplateCategoryMapping(TemplateCategoryMappingModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection
                {
                    new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@TemplatesCategoryMapping_Code", mod.templatesCategoryMappingCode, DbType.String, ParameterDirection.Input)
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[Delete_TemplateCategoryMapping_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        res.id = dataTable.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = dataTable.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists all template-category mappings of a domain. Guid keys and audit timestamps are
        /// turned into strings for the model.
        /// </summary>
        public async Task<ResponseList<TemplateCategoryMappingModel>> GetAllRecordTemplateCategoryMapping(long Ref_Domain_ID)
        {
            try
            {
                ResponseList<TemplateCategoryMappingModel> rsMM = new ResponseList<TemplateCategoryMappingModel>();
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {
                    new DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input),
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[Communication].[GetAllRecord_TemplateCategoryMapping_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // Guid.ToString gives the hyphenated 36-character form. DateTime.ToString
                        // uses the current thread culture, so the same timestamp can produce
                        // different text on differently configured servers. All Guid, DateTime and
                        // bool columns here are non-nullable reads, so each one needs a value in
                        // every row.
                        IList<TemplateCategoryMappingModel> lSTModel = dataTable.Tables[0].AsEnumerable().Select(Row => new TemplateCategoryMappingModel
                        {
                            templatesCategoryMappingCode = Row.Field<Guid>("TemplatesCategoryMapping_Code").ToString(),
                            categoryCode = Row.Field<Guid>("Category_Code").ToString(),
                            templateIdentifier = Row.Field<string>("Communication_Template_Identifier"),
                            refDomainID = Row.Field<long?>("Ref_Domain_ID"),
                            domainName = Row.Field<string>("DomainName"),
                            categoryName = Row.Field<string>("CategoryName"),
                            createdBy = Row.Field<string>("CreatedBy"),
                            CreatedDateTime = Row.Field<DateTime>("CreatedDatetime").ToString(),
                            modifiedBy = Row.Field<string>("ModifiedBy"),
                            modifiedDateTime = Row.Field<DateTime>("ModifiedDatetime").ToString(),
                            isActive = Row.Field<bool>("IsActive"),
                            isDeleted = Row.Field<bool>("IsDeleted"),
                        }).ToList();
                        rsMM.AddRange(lSTModel);
                    }
                }
                return rsMM;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Creates or updates one general event with its metadata, support contacts and unsubscribe
        /// setting. The procedure returns the event key in Scope_Identity and a status message in
        /// Msg.
        /// </summary>
        public async Task<ResponseModel> CreateUpdateGenEvents(GenEventModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                // Priority is sent as a string, whatever type mod.priority has. Extras and the
                // support fields pass through unchanged as text, so the procedure must accept them
                // as strings.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                {
                    new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Event_Code", mod.eventCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Name", mod.name, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Description", mod.description, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Identifier", mod.identifier, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Module_Code", mod.moduleCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Priority", mod.priority, DbType.String, ParameterDirection.Input),
                    new DBParameter("@IsAvailableForUnsubscribe", mod.IsAvailableForUnsubscribe, DbType.Boolean, ParameterDirection.Input),
                    new DBParameter("@Extras", mod.extras, DbType.String, ParameterDirection.Input),
                    new DBParameter("@IsActive ", mod.isActive, DbType.Boolean, ParameterDirection.Input),
                    new DBParameter("@ResponsibleDeveloper", mod.responsibledeveloper, DbType.String, ParameterDirection.Input),
                    new DBParameter("@SupportEmailID", mod.supportemailid, DbType.String, ParameterDirection.Input),
                    new DBParameter("@SupportManager", mod.supportmanager, DbType.String, ParameterDirection.Input),
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[CreateUpdate_GenEvents_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        // The first row of the first table carries the outcome. If the procedure
                        // returns a table with no rows, the indexer throws and the exception
                        // propagates to the caller.
                        res.id = dataTable.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = dataTable.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes a general event by its code, scoped by domain and by the acting user. The
        /// outcome is read from the same two columns as in CreateUpdateGenEvents.
        /// </summary>
        public async Task<ResponseModel> DeleteGenEvents(GenEventModel mod)
        {
            try
            {
                ResponseModel res = new ResponseModel();
                // Unlike the create call, only the key, the domain and the user are sent. No other
                // event fields are needed to identify the row.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection
                {
                    new DBParameter("@Ref_User_ID", mod.refUserID, DbType.Int64, ParameterDirection.Input),
                    new DBParameter("@Event_Code ", mod.eventCode, DbType.String, ParameterDirection.Input),
                    new DBParameter("@Ref_Domain_ID ", mod.refDomainID, DbType.Int64, ParameterDirection.Input)
                };
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet dataTable = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[Delete_GenEvents_V2]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null)
                {
                    if (dataTable.Tables.Count > 0)
                    {
                        res.id = dataTable.Tables[0].Rows[0]["Scope_Identity"].ToString();
                        res.message = dataTable.Tables[0].Rows[0]["Msg"].ToString();
                    }
                }
                // If no table is returned, res still has its default id and message, and the
                // caller cannot tell that case from an empty reply.
                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
