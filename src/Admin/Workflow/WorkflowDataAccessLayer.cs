/*
 * Reads and writes workflow administration data by calling SQL Server stored procedures through
 * one MSSqlDBHelper built from configuration in the constructor. Every method takes the same path:
 * fill a DBParameterCollection from the request object, run the helper's synchronous call on a
 * thread-pool thread with Task.Run, then turn the returned rows into entity objects by column
 * name. When no rows come back, some read methods return an empty list and others return null.
 * Write methods return the helper's non-query integer, a scalar string, or a ResponseInfo taken
 * from the first result row. The shared helper is the only stored state, so calls need no set
 * order.
 */
using System.Data;
using System.Data.SqlTypes;
using Galravia.API.DataHelper;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Newtonsoft.Json;
using Galravia.API.Entity.Admin.Workflow;

namespace Galravia.API.DataAccessLayer.Admin.Workflow
{
    /// <summary>
    /// The class keeps no per-call state. Each method builds its own parameter collection, so
    /// concurrent calls on one instance share only objDBHelper.
    /// </summary>
    public class WorkflowDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Only the constructor reads this, to pass it to the helper. No method uses it afterwards.
        /// </summary>
        private readonly Microsoft.Extensions.Configuration.IConfiguration _configuration;
        /// <summary>
        /// This field is public and not readonly, so outside code can replace the helper. Each
        /// method's Task.Run lambda reads the field when it runs, so a replacement takes effect on
        /// the next call.
        /// </summary>
        public DataHelper.DataHelper.MSSqlDBHelper objDBHelper;

        #region Constructors

        /// <summary>
        /// Creates one helper per instance from the given configuration. Every stored-procedure
        /// call made through this object then reuses that helper.
        /// </summary>
        public WorkflowDataAccessLayer(Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            _configuration = configuration;
            this.objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this._configuration);
        }

        #endregion

        #region WORKFLOW API

        /// <summary>
        /// Returns the workflow types for a domain. The result is an empty list, not null, when the
        /// procedure returns no table or no rows.
        /// </summary>
        public async Task<List<WorkflowTypeInfo>> WorkflowTypeList(RequestInfo objRequestInfo)
        {
            var objWorkflowTypeInfoList = new List<WorkflowTypeInfo>();

            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                // Ref_Domain_ID limits the query to one domain. Every call in this class sends a
                // domain parameter taken from the request.
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                // Task.Run moves the blocking ExecuteDataTable call onto a thread-pool thread.
                // This frees the awaiting caller's thread, but a pool thread stays busy until the
                // query finishes.
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[WorkflowTypeList]", DBParameters, CommandType.StoredProcedure));

                // Checking for null and for zero rows keeps the empty list from the start as the
                // result, so the projection runs only when real rows exist.
                if (dtr != null && dtr.Rows.Count > 0)
                {
                    // Field<T> unboxes by exact type, so each named column must exist and hold the
                    // matching CLR type. A DBNull in the Guid column throws InvalidCastException
                    // and fails the whole list, while the two string columns may be null.
                    objWorkflowTypeInfoList = dtr.AsEnumerable().Select(row => new WorkflowTypeInfo
                    {
                        WorkflowTypeCode = row.Field<Guid>("WorkflowTypeCode"),
                        WorkflowTypeIdentifer = row.Field<string>("WorkflowTypeIdentifer"),
                        WorkflowTypeName = row.Field<string>("WorkflowTypeName"),                       
                    }).ToList();
                }
            }
            catch
            {
                // A bare throw rethrows with the original stack trace. Callers see the helper's or
                // the mapping's exception exactly as if there were no try block, and the same
                // holds for every catch in this class.
                throw;
            }            
            return objWorkflowTypeInfoList;
        }

        /// <summary>
        /// Loads roles together with their form types in one round trip. The procedure's first
        /// table holds the roles and its second holds rows linking roles to form types.
        /// </summary>
        public async Task<List<Role>> GetRoles(RequestInfo objRequestInfo)
        {
            List<Role> objRoleList = new List<Role>();
            try
            {
                DataSet dataSet;
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // ExecuteDataSet is used instead of ExecuteDataTable because two result tables are
                // needed.
                dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[DBO].[GetRoles]", DBParameters, CommandType.StoredProcedure));
                if (dataSet != null)
                {
                    // Only a table count above zero is checked, yet Tables[1] is read for each
                    // role. So whenever the first table has rows, the procedure must also return a
                    // second table.
                    if (dataSet.Tables.Count > 0)
                    {
                        // For each role row, the whole second table is scanned for rows with the
                        // same RoleCode. For example, role rows A and B with form rows (A,F1),
                        // (B,F2), (A,F3) give A the list F1, F3 and B the list F2, in table order.
                        // A role with no matching rows gets an empty list, not null. The scan
                        // repeats for every role, so cost grows as roles times form rows.
                        objRoleList = dataSet.Tables[0].AsEnumerable().Select(row => new Role
                        {
                            userType_Id = row.Field<int>("userType_Id"),
                            RoleName = row.Field<string>("RoleName"),
                            RoleCode = row.Field<Guid>("RoleCode"),                            
                            Description = row.Field<string>("Description"),                            
                            AllowNewRequest = row.Field<bool>("AllowNewRequest"),
                            Alias_Name = row.Field<string>("Alias_Name"),
                            IsActive = row.Field<bool>("IsActive"),
                            objFormTypeList = dataSet.Tables[1].AsEnumerable().Where(field =>  field.Field<Guid>("RoleCode") == row.Field<Guid>("RoleCode"))
                                .Select(field => new FormType
                                {
                                    FormTypeCode = field.Field<Guid>("FormTypeCode"),                                    
                                    FormTypeName = field.Field<string>("FormTypeName")
                                }).ToList()
                        }).ToList();
                    }
                }
            }
            catch
            {
                throw;
            }
            // The result is an empty list when the DataSet is null or has no tables, and also when
            // the first table has no rows.
            return objRoleList;
        }

        public async Task<List<WorkflowUserSetting>> GetWorkflowUserSetting(WorkflowUserSettingRequestInfo workflowUserSettingRequestInfo)
        {
            List<WorkflowUserSetting> objWorkflowUserSettingList = new List<WorkflowUserSetting>();
            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@Role", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.UserType_Id });
                // StatusUserMappingCode is sent alongside the role. How it narrows the result is
                // decided inside the procedure.
                DBParameters.Add(new DBParameter { Name = "@StatusUserMappingCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.StatusUserMappingCode });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = workflowUserSettingRequestInfo.Ref_Domain_ID });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[WorkflowUserSettingList]", DBParameters, CommandType.StoredProcedure));

                // No table or no rows leaves the empty list as the result.
                if(dtr != null && dtr.Rows.Count > 0)
                {
                    // ActionNavigateURL and Status are read as strings and may be null. The Guid,
                    // int and bool columns must be non-null on every row, or Field<T> throws and
                    // no list is returned.
                    objWorkflowUserSettingList = dtr.AsEnumerable().Select(row => new WorkflowUserSetting
                    {
                        StatusUserMappingCode = row.Field<Guid>("StatusUserMappingCode"),
                        UserType_Id = row.Field<int>("UserType_Id"),
                        EnquiryStatus_Code = row.Field<Guid>("EnquiryStatus_Code"),
                        IsCloseStatus = row.Field<bool>("IsCloseStatus"),
                        DefaultFilter = row.Field<bool>("DefaultFilter"),                        
                        IsActionable = row.Field<bool>("IsActionable"),
                        ActionNavigateURL = row.Field<string>("ActionNavigateURL"),
                        IsReviewMode = row.Field<bool>("IsReviewMode"),
                        IsEditable = row.Field<bool>("IsEditable"),
                        Status = row.Field<string>("Status"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return objWorkflowUserSettingList;
        }
        public async Task<int> DeleteRole(RoleRequest objRequest)
        {
            int iResult = 0;
            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                // selectedRoles is passed unchanged as a single string value.
                DBParameters.Add(new DBParameter { Name = "@selectedRoles", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.selectedRoles });
                DBParameters.Add(new DBParameter { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.actionKey });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequest.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                // Returns the integer from ExecuteNonQuery as it is. This method adds no meaning
                // of its own to that value.
                iResult = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageRole]", DBParameters, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return iResult;
        }

        public async Task<string> AddModifyWorkflowUserSetting(WorkflowUserSettingRequestInfo workflowUserSettingRequestInfo, string dbOperation)
        {
            string sResponse = "";
            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                // Every editable field of objWorkflowUserSetting is sent as an input, along with
                // the domain and the acting UserCode.
                DBParameters.Add(new DBParameter { Name = "@StatusUserMappingCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.StatusUserMappingCode });
                DBParameters.Add(new DBParameter { Name = "@UserType_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.UserType_Id });
                DBParameters.Add(new DBParameter { Name = "@EnquiryStatus_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.EnquiryStatus_Code });
                DBParameters.Add(new DBParameter { Name = "@IsCloseStatus", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.IsCloseStatus });
                DBParameters.Add(new DBParameter { Name = "@DefaultFilter", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.DefaultFilter});
                DBParameters.Add(new DBParameter { Name = "@IsActionable", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.IsActionable});
                DBParameters.Add(new DBParameter { Name = "@ActionNavigateURL", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.ActionNavigateURL });
                DBParameters.Add(new DBParameter { Name = "@IsReviewMode", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.IsReviewMode });
                DBParameters.Add(new DBParameter { Name = "@IsEditable", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = workflowUserSettingRequestInfo.objWorkflowUserSetting.IsEditable });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = workflowUserSettingRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = workflowUserSettingRequestInfo.UserCode });
                DBParameters.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = dbOperation });
                // The scalar is cast straight to string. A null result comes back as null, while
                // any non-string value, including DBNull, throws InvalidCastException.
                sResponse = (string)await Task.Run(() => objDBHelper.ExecuteScalar("[dbo].[AddModifyWorkflowUserSetting]", DBParameters, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            // This starts as an empty string but the cast always overwrites it. On success the
            // caller never sees the initial value.
            return sResponse;
        }

        /// <summary>
        /// Lists the workflows of one workflow group, taken from objWorkflow.WorkflowGroupCode.
        /// </summary>
        public async Task<List<WorkflowInfo>> WorkflowList(WorkflowRequestInfo objRequestInfo)
        {
            var workflowList = new List<WorkflowInfo>();

            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@WorkflowGroupCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflow.WorkflowGroupCode });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[WorkflowList]", DBParameters, CommandType.StoredProcedure));

                // The result is an empty list when there is no table or no rows.
                if (dtr != null && dtr.Rows.Count > 0)
                {
                    // CreatedOn is read with Field<string>, so the procedure must return it as
                    // text; a datetime column would throw InvalidCastException. RoleCode and
                    // WorkflowTypeCode must be non-null on every row, or Field<Guid> throws.
                    workflowList = dtr.AsEnumerable().Select(row => new WorkflowInfo
                    {
                        WorkflowCode = row.Field<Guid>("WorkflowCode"),
                        WorkflowTypeCode = row.Field<Guid>("WorkflowTypeCode"),
                        WorkflowIdentifier = row.Field<string>("WorkflowIdentifier"),
                        RoleName = row.Field<string>("RoleName"),
                        WorkflowName = row.Field<string>("WorkflowName"),
                        RoleCode = row.Field<Guid>("RoleCode"),
                        IsActive = row.Field<bool>("IsActive"),
                        ShowSection = row.Field<bool>("ShowSection"),
                        IsRoleBased = row.Field<bool>("IsRoleBased"),
                        InUse = row.Field<bool>("InUse"),
                        CreatedOn = row.Field<string>("CreatedOn")
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return workflowList;
        }

        /// <summary>
        /// Returns the workflow mappings for one form version in a domain.
        /// </summary>
        public async Task<List<WorkflowMappingInfo>> WorkflowMappingList(WorkflowMappingRequestInfo objRequestInfo)
        {
            var workflowMappingList = new List<WorkflowMappingInfo>();

            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                // @FormCode is filled from WorkflowOn, and the WorkflowOn column is read back into
                // the same property. That property therefore carries the form code in both
                // directions.
                DBParameters.Add(new DBParameter { Name = "@FormCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflowMappingInfo.WorkflowOn});
                DBParameters.Add(new DBParameter { Name = "@FormVersionCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflowMappingInfo.FormVersionCode });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.IsTest });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[WorkflowMappingList]", DBParameters, CommandType.StoredProcedure));

                if (dtr != null && dtr.Rows.Count > 0)
                {
                    // The result is an empty list when there are no rows. Each row needs all four
                    // Guid columns to be non-null, or the projection throws.
                    workflowMappingList = dtr.AsEnumerable().Select(row => new WorkflowMappingInfo
                    {
                        WorkflowMappingCode = row.Field<Guid>("WorkflowMappingCode"),
                        WorkflowCode = row.Field<Guid>("WorkflowCode"),                        
                        WorkflowOn = row.Field<Guid>("WorkflowOn"),                        
                        FormVersionCode = row.Field<Guid>("FormVersionCode"),
                     }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return workflowMappingList;
        }


        /// <summary>
        /// Creates a workflow group for the given form, form version, domain and user. It returns
        /// the helper's ExecuteNonQuery integer unchanged.
        /// </summary>
        public async Task<int> CreateNewWorkflowGroup(WorkflowGroupRequestInfo objRequestInfo)
        {
            int result = 0;
            try
            {
                var DBParameters = new DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@FormCode", Value = objRequestInfo.FormCode, Type = DbType.Guid, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@FormVersionCode", Value = objRequestInfo.FormVersionCode, Type = DbType.Guid, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", Value = objRequestInfo.Ref_Domain_ID, Type = DbType.Int64, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@UserCode", Value = objRequestInfo.UserCode, Type = DbType.String, ParamDirection = ParameterDirection.Input });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[CreateNewWorkflowGroup]", DBParameters, CommandType.StoredProcedure)); 
            }
            catch
            {
                throw;
            }
            return result;
        }

        public async Task<long> SaveRole(RoleRequest objRequest, string Flag)
        {
            long iResult = 0;
            try
            {

                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@RoleCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequest.objRole.RoleCode });
                DBParameters.Add(new DBParameter { Name = "@RoleName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objRole.RoleName });
                DBParameters.Add(new DBParameter { Name = "@Description", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objRole.Description });
                DBParameters.Add(new DBParameter { Name = "@Alias_Name", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.objRole.Alias_Name });
                DBParameters.Add(new DBParameter { Name = "@AllowNewRequest", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objRole.AllowNewRequest });
                // selectedFormTypes is passed unchanged as one string value, just as DeleteRole
                // passes selectedRoles.
                DBParameters.Add(new DBParameter { Name = "@selectedFormTypes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.selectedFormTypes });
                // The == comparison is ordinal and case-sensitive, so the role's userType_Id is
                // sent only when Flag is exactly "U". For any other flag, including "u" or null,
                // the parameter is left out, so the procedure's other paths must work without it.
                if (Flag == "U")
                {
                    DBParameters.Add(new DBParameter { Name = "@userType_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequest.objRole.userType_Id });
                }
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequest.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequest.UserCode });
                DBParameters.Add(new DBParameter { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequest.objRole.IsActive });
                DBParameters.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // The int from ExecuteNonQuery widens to long on assignment, so the caller gets
                // the helper's value unchanged.
                iResult = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageRole]", DBParameters, CommandType.StoredProcedure));
            }
            catch (Exception)
            {

                throw;
            }
            return iResult;
        }

        /// <summary>
        /// Applies an action to a status-user mapping and returns the procedure's response rows. It
        /// returns null when there are none.
        /// </summary>
        public async Task<List<WorkflowUserSettingManageData>> ManageWorkflowUsersetting(WorkflowUserSettingManageData workflowUserSettingManageData)
        {
            List<WorkflowUserSettingManageData> workflowUserSettingManageDatas = null;
            try
            {
                DataTable dtResult = null;
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", Value = workflowUserSettingManageData.Ref_Domain_ID, Type = DbType.Int64, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@Action", Value = workflowUserSettingManageData.Action, Type = DbType.String, ParamDirection = ParameterDirection.Input });
                // The value is sent as DbType.String, which matches the string form in which this
                // entity holds it.
                DBParameters.Add(new DBParameter { Name = "@StatusUserMappingCode", Value = workflowUserSettingManageData.StatusUserMappingCode, Type = DbType.String, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@UserCode", Value = workflowUserSettingManageData.UserCode, Type = DbType.String, ParamDirection = ParameterDirection.Input });                
                dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[ManageWorkflowUsersetting]", DBParameters, CommandType.StoredProcedure));
                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        workflowUserSettingManageDatas = new List<WorkflowUserSettingManageData>();
                        // The result's Name column is stored in StatusUserMappingCode and its
                        // Response column in Response. Both are read as strings and may be null.
                        workflowUserSettingManageDatas = dtResult.AsEnumerable().Select(row => new WorkflowUserSettingManageData()
                        {                            
                            StatusUserMappingCode = row.Field<string>("Name"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                    }
                }
            }
            catch
            {
                throw;
            }
            // The result is null, not an empty list, when the table is missing or has no rows.
            // Callers must check for null before iterating.
            return workflowUserSettingManageDatas;
        }

        /// <summary>
        /// Lists the workflow groups of one form version in a domain. It returns null, not an empty
        /// list, when there are none.
        /// </summary>
        public async Task<List<WorkflowGroupInfo>> GetWorkflowGroups(WorkflowGroupRequestInfo objRequestInfo)
        {
            List<WorkflowGroupInfo> objWorkflowGroupInfoList = null;
            try
            {
                DataTable dtResult = null;
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@FormCode", Value = objRequestInfo.FormCode, Type = DbType.Guid, ParamDirection = ParameterDirection.Input});
                DBParameters.Add(new DBParameter { Name = "@FormVersionCode", Value = objRequestInfo.FormVersionCode, Type = DbType.Guid, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", Value = objRequestInfo.Ref_Domain_ID, Type = DbType.Int64, ParamDirection = ParameterDirection.Input });
                DBParameters.Add(new DBParameter { Name = "@UserCode", Value = objRequestInfo.UserCode, Type = DbType.String, ParamDirection = ParameterDirection.Input });
                dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetWorkflowGroups]", DBParameters, CommandType.StoredProcedure));
                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        objWorkflowGroupInfoList = new List<WorkflowGroupInfo>();
                        // WorkflowGroupNo is read with Field<double>, which needs the column to
                        // arrive as System.Double, that is, SQL float. A decimal or int column
                        // would throw InvalidCastException. PublishedOn is read as text, not as a
                        // date.
                        objWorkflowGroupInfoList = dtResult.AsEnumerable().Select(row => new WorkflowGroupInfo()
                        {
                            WorkflowGroupCode = row.Field<Guid>("WorkflowGroupCode"),
                            FormCode = row.Field<Guid>("FormCode"),
                            FormVersionCode = row.Field<Guid>("FormVersionCode"),
                            WorkflowGroupName = row.Field<string>("WorkflowGroupName"),
                            WorkflowGroupNo = row.Field<double>("WorkflowGroupNo"),
                            IsPublished = row.Field<bool>("IsPublished"),
                            PublishedOn = row.Field<string>("PublishedOn"),
                            IsAttached = row.Field<bool>("IsAttached"),
                            InUse = row.Field<bool>("InUse")                            
                        }).ToList();
                    }
                }
            }
            catch
            {
                throw;
            }
            return objWorkflowGroupInfoList;
        }

        /// <summary>
        /// Returns the workflow condition types. The result is an empty list, not null, when there
        /// are no rows.
        /// </summary>
        public async Task<List<WorkflowConditionTypeInfo>> WorkflowConditionTypeList(RequestInfo objRequestInfo)
        {
            var objWorkflowConditionTypeInfoList = new List<WorkflowConditionTypeInfo>();

            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[WorkflowConditionTypeList]", DBParameters, CommandType.StoredProcedure));

                if (dtr != null && dtr.Rows.Count > 0)
                {
                    // Each row needs a non-null WorkflowConditionTypeCode. The identifier and name
                    // columns may be null.
                    objWorkflowConditionTypeInfoList = dtr.AsEnumerable().Select(row => new WorkflowConditionTypeInfo
                    {
                        WorkflowConditionTypeCode = row.Field<Guid>("WorkflowConditionTypeCode"),
                        WorkflowConditionTypeIdentifer = row.Field<string>("WorkflowConditionTypeIdentifer"),
                        WorkflowConditionTypeName = row.Field<string>("WorkflowConditionTypeName"),
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return objWorkflowConditionTypeInfoList;
        }

        /// <summary>
        /// Returns the actions of one workflow, taken from objWorkflowAction.WorkflowCode. It
        /// returns null when there are none.
        /// </summary>
        public async Task<List<WorkflowAction>> GetWorkflowActions(WorkflowActionRequest objRequestInfo)
        {
            List<WorkflowAction> objWorkflowActionList = null;
            try
            {
                DataTable dtResult = null;
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@WorkflowCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflowAction.WorkflowCode });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.IsTest });
                dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[GetWorkflowActions]", DBParameters, CommandType.StoredProcedure));
                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        // CopiedWorkflowActionCode is read as a non-nullable Guid like the other
                        // codes, so every action row must carry a value there. A DBNull throws and
                        // the whole call fails. The four string columns may come back null.
                        objWorkflowActionList = dtResult.AsEnumerable().Select(row => new WorkflowAction()
                        {
                            WorkflowActionCode = row.Field<Guid>("WorkflowActionCode"),
                            WorkflowCode = row.Field<Guid>("WorkflowCode"),
                            WorkflowActionTypeCode = row.Field<Guid>("WorkflowActionTypeCode"),
                            ActionOn = row.Field<string>("ActionOn"),
                            StatusIdentifier = row.Field<string>("StatusIdentifier"),
                            EventIdentifer = row.Field<string>("EventIdentifer"),
                            IsConditionBased = row.Field<bool>("IsConditionBased"),
                            CopiedWorkflowActionCode = row.Field<Guid>("CopiedWorkflowActionCode"),
                            ConditionIdentifier = row.Field<string>("ConditionIdentifier"),
                        }).ToList();
                    }
                }
            }
            catch
            {
                throw;
            }
            return objWorkflowActionList;
        }

        /// <summary>
        /// Returns the workflow action types. The result is an empty list, not null, when there are
        /// no rows.
        /// </summary>
        public async Task<List<WorkflowActionTypeInfo>> WorkflowActionTypeList(RequestInfo objRequestInfo)
        {
            var objWorkflowActionTypeInfoList = new List<WorkflowActionTypeInfo>();

            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[WorkflowActionTypeList]", DBParameters, CommandType.StoredProcedure));

                if (dtr != null && dtr.Rows.Count > 0)
                {
                    objWorkflowActionTypeInfoList = dtr.AsEnumerable().Select(row => new WorkflowActionTypeInfo
                    {
                        WorkflowActionTypeCode = row.Field<Guid>("WorkflowActionTypeCode"),
                        ActionTypeIdentifier = row.Field<string>("ActionTypeIdentifier"),
                        WorkflowActionTypeName = row.Field<string>("WorkflowActionTypeName"),
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return objWorkflowActionTypeInfoList;
        }

        /// <summary>
        /// Runs CopyFormModuleStatus for one module, from the source domain to the target domain,
        /// and turns the first result row into a ResponseInfo.
        /// </summary>
        public async Task<ResponseInfo> CopyFormModuleStatus(Entity.Admin.VForm.CopyRequestInfo objRequestInfo)
        {
            // This default object is replaced on every path that ends without an exception.
            var objResponseInfo = new ResponseInfo();
            try
            {
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@From_Ref_Domain_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.From_Ref_Domain_Id });
                DBParameters.Add(new DBParameter { Name = "@To_Ref_Domain_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.To_Ref_Domain_Id });
                DBParameters.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                DBParameters.Add(new DBParameter { Name = "@ModuleCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.ModuleCode });
                DataTable dtr = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[CopyFormModuleStatus]", DBParameters, CommandType.StoredProcedure));

                if (dtr != null)
                {
                    if (dtr.Rows.Count > 0)
                    {
                        // Only the first two columns of the first row are read, by position:
                        // column 0 through Convert.ToInt32 and column 1 through Convert.ToString.
                        // For example, a row (1, "OK") gives Status 1 and Message "OK". Further
                        // rows and columns are ignored. A DBNull in column 0 makes Convert.ToInt32
                        // throw, while a DBNull in column 1 gives an empty Message.
                        objResponseInfo = new ResponseInfo { Status = Convert.ToInt32(dtr.Rows[0][0]), Message = Convert.ToString(dtr.Rows[0][1]) };
                    }
                    else
                    {
                        // A table with no rows gives Status 0 and the fixed Message
                        // SOMETHINGWENTWRONG.
                        objResponseInfo = new ResponseInfo { Status = 0, Message = "SOMETHINGWENTWRONG" };
                    } 
                }
                else
                {
                    // A null table gets the same Status 0 response as an empty one, so the caller
                    // always receives a ResponseInfo unless an exception is thrown.
                    objResponseInfo = new ResponseInfo { Status = 0, Message = "SOMETHINGWENTWRONG" };
                }
            }
            catch
            {
                throw;
            }
            return objResponseInfo;
        }

        #endregion

        #region WORKFLOW CONDITION APIs

        /// <summary>
        /// Returns the conditions of one workflow action, filtered by WorkflowCode,
        /// WorkflowActionCode, ConditionOf and domain. It returns null when there are none.
        /// </summary>
        public async Task<List<Entity.Admin.VForm.WorkflowCondition>> GetWorkflowConditions(Entity.Admin.VForm.WorkflowConditionRequest objRequestInfo)
        {
            List<Entity.Admin.VForm.WorkflowCondition>? objWorkflowConditionList = null;
            try
            {
                DataTable dtResult = null;
                DBParameterCollection DBParameters = new DataHelper.DataHelper.DBParameterCollection();
                DBParameters.Add(new DBParameter { Name = "@WorkflowCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflowCondition.WorkflowCode });
                DBParameters.Add(new DBParameter { Name = "@WorkflowActionCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objWorkflowCondition.WorkflowActionCode });
                DBParameters.Add(new DBParameter { Name = "@Ref_Domain_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                DBParameters.Add(new DBParameter { Name = "@ConditionOf", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objWorkflowCondition.ConditionOf });
                dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[DBO].[GetWorkflowConditions]", DBParameters, CommandType.StoredProcedure));
                if (dtResult != null)
                {
                    if (dtResult.Rows.Count > 0)
                    {
                        // All ten Guid columns must be non-null on every row, since Field<Guid>
                        // throws on DBNull; these include the IfTrue and IfFalse links and
                        // CompareWithFormFieldCode. The two bool columns must be non-null too. The
                        // four string columns, among them LogicalOperator and
                        // FormFieldValueToCompare, may be null.
                        objWorkflowConditionList = dtResult.AsEnumerable().Select(row => new Entity.Admin.VForm.WorkflowCondition()
                        {
                            WorkflowConditionCode = row.Field<Guid>("WorkflowConditionCode"),                            
                            WorkflowActionCode = row.Field<Guid>("WorkflowActionCode"),
                            WorkflowActionOn = row.Field<string>("WorkflowActionOn"),
                            ConditionIdentifier = row.Field<string>("ConditionIdentifier"),
                            WorkflowConditionTypeCode = row.Field<Guid>("WorkflowConditionTypeCode"),
                            FormFieldCode = row.Field<Guid>("FormFieldCode"),
                            FormFieldOptionCode = row.Field<Guid>("FormFieldOptionCode"),
                            FormFieldVersionCode = row.Field<Guid>("FormFieldVersionCode"),
                            FieldOptionVersionCode = row.Field<Guid>("FieldOptionVersionCode"),
                            FormFieldValueToCompare = row.Field<string>("FormFieldValueToCompare"),
                            ActionWhenCondiion = row.Field<bool>("ActionWhenCondiion"),
                            WorkflowConditionCodeIfTrue = row.Field<Guid>("WorkflowConditionCodeIfTrue"),
                            WorkflowConditionCodeIfFalse = row.Field<Guid>("WorkflowConditionCodeIfFalse"),
                            CompareWithValue = row.Field<bool>("CompareWithValue"),
                            CompareWithFormFieldCode = row.Field<Guid>("CompareWithFormFieldCode"),
                            LogicalOperator = row.Field<string>("LogicalOperator"),
                        }).ToList();
                    }
                }
            }
            catch
            {
                throw;
            }
            // The result is null when the table is missing or has no rows.
            return objWorkflowConditionList;
        }

        #endregion

        /// <summary>
        /// Dispose has an empty body. A using block around this class releases nothing, and
        /// objDBHelper is left as it was.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
