/*
 * Reads and writes attribute categories, attribute masters, attribute data values and
 * attribute-to-object mappings through SQL Server stored procedures. Categories, masters and data
 * each have a Save, a Get and a Manage method, and each trio calls one procedure and picks the
 * branch through @dbOperation. Save passes the caller's Flag, Get passes "S", and Manage passes
 * "A" or "D" for bulk actions on a list of selected codes. Every call wraps a synchronous helper
 * method in Task.Run and maps the returned rows to entity objects by column name. The two
 * object-mapping methods use their own procedures in the API schema and build a new helper for
 * each call instead of using the shared field.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.Attribute
{
    /// <summary>
    /// Owns one MSSqlDBHelper, created in the constructor and reused by every category, master and
    /// data call on the same instance. It also keeps the configuration so the mapping methods can
    /// build their own helpers.
    /// </summary>
    public class AttributeDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Kept after construction because GetAttributeObjectMapping and
        /// AddModifyAttributeObjectMapping each build a fresh MSSqlDBHelper from it.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Built once per instance. The six Save/Get/Manage methods use it. The mapping methods
        /// declare a local variable of the same name, which hides this field.
        /// </summary>
        public MSSqlDBHelper objDBHelper;
        private long[] treeStructure;
        /// <summary>
        /// Builds the shared helper eagerly, so it exists before the first database call. The
        /// configuration must carry whatever connection settings MSSqlDBHelper reads.
        /// </summary>
        public AttributeDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
            objDBHelper = new MSSqlDBHelper(_configuration);
        }

        /// <summary>
        /// Inserts or updates one category, depending on Flag. The result is the integer that
        /// ExecuteNonQuery returns. The initial 0 is only returned if the call never completes, and
        /// in that case the exception propagates instead.
        /// </summary>
        public async Task<int> SaveAttributeCategory(AttributeCategoryRequest objRequestInfo, string Flag)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                // objAttributeCategory is dereferenced for every field value, so a request without
                // it throws NullReferenceException, which the bare rethrow passes to the caller.
                dBParameterCollection.Add(new DBParameter() { Name = "@Category_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeCategory.category_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@Identifier", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.identifier });
                dBParameterCollection.Add(new DBParameter() { Name = "@Name", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.name });
                dBParameterCollection.Add(new DBParameter() { Name = "@Description", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.description });
                dBParameterCollection.Add(new DBParameter() { Name = "@Extras", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.extras });
                dBParameterCollection.Add(new DBParameter() { Name = "@Is_Active", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.isActive });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsCompulsory", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeCategory.isCompulsory });
                // Domain, user and test flag come from the request wrapper, not from the nested
                // category object.
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.IsTest });
                // Flag is forwarded unchanged. It shares a procedure with GetAttributeCategory
                // ("S") and ManageAttributeCategory ("A"/"D"), so the value Flag carries decides
                // what the procedure does with the fields above.
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // Task.Run moves the blocking helper call onto a thread-pool thread so the
                // awaiting caller's thread is freed. The database work itself stays synchronous.
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeCategory]", dBParameterCollection, CommandType.StoredProcedure));                
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Lists the categories for one domain and test flag. Only those two values and "S" are
        /// sent, so no filter by code or name happens here. The result is never null: a null table
        /// or one with no rows yields an empty list.
        /// </summary>
        public async Task<List<AttributeCategory>> GetAttributeCategory(RequestInfo objRequestInfo)
        {
            List<AttributeCategory> lstObjAttributeCategories = new List<AttributeCategory>();

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID});
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[Attribute].[ManageAttributeCategory]", dBParameterCollection, CommandType.StoredProcedure));
                // Both a missing table and an empty one fall through to the empty list created
                // above.
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    // Field<Guid> and Field<bool> throw InvalidCastException on DBNull, so
                    // Category_Code, IsActive and IsCompulsory must be non-null in every row.
                    // String columns become null on DBNull. The active flag is read from a column
                    // named IsActive, while the save sends it as @Is_Active.
                    lstObjAttributeCategories = dtResult.AsEnumerable().Select(row => new AttributeCategory
                    {
                        category_Code = row.Field<Guid>("Category_Code"),
                        identifier = row.Field<string>("Identifier"),
                        name = row.Field<string>("Name"),
                        description = row.Field<string>("Description"),
                        extras = row.Field<string>("Extras") ??null,
                        isActive = row.Field<bool>("IsActive"),
                        isCompulsory = row.Field<bool>("IsCompulsory")
                    }).ToList();
                }
            }
            catch { throw; }

            return lstObjAttributeCategories;
        }

        /// <summary>
        /// Applies one action to many categories at once. selectedCodes is sent as a single string,
        /// so any splitting of the codes happens inside the procedure. Returns the ExecuteNonQuery
        /// result.
        /// </summary>
        public async Task<int> ManageAttributeCategory(ManageActionRequest objRequestInfo)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                // actionKey is sent as well as the derived @dbOperation, so the procedure can tell
                // apart the non-delete actions that all share "A".
                dBParameterCollection.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });

                // This is an exact, case-sensitive comparison. "DELETE" maps to "D". Any other
                // value, including "delete", "Delete", an empty string or null, maps to "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }

                // This uses the same procedure as SaveAttributeCategory and GetAttributeCategory.
                // Only @dbOperation and the parameters present select the bulk branch.
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeCategory]", dBParameterCollection, CommandType.StoredProcedure));
                
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Inserts or updates one attribute master with its full set of validation, layout and
        /// hierarchy settings, sent as 36 parameters. Flag picks the branch of
        /// ManageAttributeMaster, the same procedure that GetAttributeMaster calls with "S".
        /// </summary>
        public async Task<int> SaveAttributeMaster(AttributeMasterRequest objRequestInfo, string Flag)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                // objAttributeMaster must be non-null. Every value below is read from it except
                // domain, user code and test flag.
                dBParameterCollection.Add(new DBParameter() { Name = "@Attribute_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeMaster.attribute_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@Identifier", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.identifier });
                dBParameterCollection.Add(new DBParameter() { Name = "@AttributeName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.attributeName });
                dBParameterCollection.Add(new DBParameter() { Name = "@Description", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.description });
                // The Allow_* switches, together with SpecialCharacters, MinLength, MaxLength and
                // IsRange, are stored exactly as given. No consistency check between them is made
                // here; for example, MinLength may be greater than MaxLength.
                dBParameterCollection.Add(new DBParameter() { Name = "@IsField", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.isField });
                dBParameterCollection.Add(new DBParameter() { Name = "@Allow_Numeric", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.allow_Numeric });
                dBParameterCollection.Add(new DBParameter() { Name = "@Allow_Characters", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.allow_Characters });
                dBParameterCollection.Add(new DBParameter() { Name = "@Allow_Negative_Numbers", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.allow_Negative_Numbers });
                dBParameterCollection.Add(new DBParameter() { Name = "@Allow_Special_Characters", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.allow_Special_Characters });
                dBParameterCollection.Add(new DBParameter() { Name = "@SpecialCharacters", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.specialCharacters });
                dBParameterCollection.Add(new DBParameter() { Name = "@MinLength", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAttributeMaster.minLength });
                dBParameterCollection.Add(new DBParameter() { Name = "@MaxLength", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAttributeMaster.maxLength });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsRange", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.isRange });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsEncrypted", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.isEncrypted });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsMultiSelectionAllowed", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.isMultiSelectionAllowed });
                dBParameterCollection.Add(new DBParameter() { Name = "@ValidationMessage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.validationMessage });
                dBParameterCollection.Add(new DBParameter() { Name = "@IconClassName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.iconClassName });
                dBParameterCollection.Add(new DBParameter() { Name = "@Sequence", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objAttributeMaster.sequence });
                dBParameterCollection.Add(new DBParameter() { Name = "@Placeholder", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.placeholder });
                // The control type is sent only as its Guid. GetAttributeMaster reads back a
                // ControlType text column that this method never sends.
                dBParameterCollection.Add(new DBParameter() { Name = "@ControlType_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeMaster.controlType_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@Extras", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.extras });
                dBParameterCollection.Add(new DBParameter() { Name = "@TypeOfView", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.typeOfView });
                dBParameterCollection.Add(new DBParameter() { Name = "@HasParent", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.hasParent });
                // Mandatory and non-mandatory masters go as plain strings. GetAttributeMaster
                // returns parent links as a separate table of rows instead.
                dBParameterCollection.Add(new DBParameter() { Name = "@MandatoryMaster", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.mandatoryMaster });
                dBParameterCollection.Add(new DBParameter() { Name = "@NonMandatoryMaster", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.nonMandatoryMaster });
                dBParameterCollection.Add(new DBParameter() { Name = "@Is_Active", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.is_Active });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsCompulsory", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objAttributeMaster.isCompulsory });
                dBParameterCollection.Add(new DBParameter() { Name = "@sequenceType", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objAttributeMaster.sequenceType });                
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                // Both the request's UserCode and the entity's addedBy are passed, so the
                // procedure receives the acting user and the recorded creator separately.
                dBParameterCollection.Add(new DBParameter() { Name = "@AddedBy", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.addedBy });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.IsTest });
                dBParameterCollection.Add(new DBParameter() { Name = "@DisplayType", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.displayType });
                dBParameterCollection.Add(new DBParameter() { Name = "@ContainerWidth", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.containerWidth });
                dBParameterCollection.Add(new DBParameter() { Name = "@AttributeWidth", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.attributeWidth});
                // The caller-chosen operation code is forwarded unchanged, as in
                // SaveAttributeCategory.
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });

                // Returns ExecuteNonQuery's integer. Exceptions reach the caller unchanged.
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeMaster]", dBParameterCollection, CommandType.StoredProcedure));                
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Fetches attribute masters and their parent links in one call. objAttributeMaster must be
        /// non-null even for this read, because its Attribute_Code and Identifier are sent as
        /// filters next to domain, test flag and "S".
        /// </summary>
        public async Task<AttributeMasterResponse> GetAttributeMaster(AttributeMasterRequest objRequestInfo)
        {
            AttributeMasterResponse objAttributeMasterResponse = null;

            try
            {
                List<AttributeMaster> lstObjAttributeMasters = new List<AttributeMaster>();
                List<AttributeMasterParent> lstObjAttributeMasterParents = new List<AttributeMasterParent>();
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new DBParameter() { Name = "@Attribute_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeMaster.attribute_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@Identifier", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeMaster.identifier });
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });
                // ExecuteDataSet is used because the procedure is expected to return two result
                // sets: the masters, then the parent links.
                DataSet dsResult = await Task.Run(() => objDBHelper.ExecuteDataSet("[Attribute].[ManageAttributeMaster]", dBParameterCollection, CommandType.StoredProcedure));                
                // The lists are filled only when exactly two tables come back. For example, a
                // result with one table, or with three, takes the else branch and returns a
                // response whose lists this method never sets.
                if (dsResult != null && dsResult.Tables.Count == 2)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // Attribute_Code, ControlType_Code, every Boolean flag, MinLength,
                        // MaxLength, Sequence and DataCount are read as non-nullable types, so a
                        // DBNull in any of them throws InvalidCastException. controlType and
                        // DataCount come only from this read and are not part of the save
                        // parameters.
                        lstObjAttributeMasters = dsResult.Tables[0].AsEnumerable().Select(row => new AttributeMaster
                        {
                            attribute_Code = row.Field<Guid>("Attribute_Code"),
                            identifier = row.Field<string>("identifier"),
                            attributeName = row.Field<string>("attributeName"),
                            description = row.Field<string>("description"),
                            isField = row.Field<Boolean>("IsField"),
                            allow_Numeric = row.Field<Boolean>("Allow_Numeric"),
                            allow_Characters = row.Field<Boolean>("Allow_Characters"),
                            allow_Negative_Numbers = row.Field<Boolean>("Allow_Negative_Numbers"),
                            allow_Special_Characters = row.Field<Boolean>("Allow_Special_Characters"),
                            specialCharacters = row.Field<string>("SpecialCharacters") ?? null,
                            minLength = row.Field<int>("MinLength"),
                            maxLength = row.Field<int>("MaxLength"),
                            isRange = row.Field<Boolean>("IsRange"),
                            isEncrypted = row.Field<Boolean>("IsEncrypted"),
                            isMultiSelectionAllowed = row.Field<Boolean>("IsMultiSelectionAllowed"),
                            validationMessage = row.Field<string>("ValidationMessage") ?? null,
                            iconClassName = row.Field<string>("IconClassName") ?? null,
                            sequence = row.Field<int>("Sequence"),
                            placeholder = row.Field<string>("Placeholder") ?? null,
                            controlType_Code = row.Field<Guid>("ControlType_Code"),
                            hasParent = row.Field<Boolean>("HasParent"),
                            isCompulsory = row.Field<Boolean>("IsCompulsory"),
                            is_Active = row.Field<Boolean>("Is_Active"),
                            extras = row.Field<string>("Extras"),
                            displayType = row.Field<string>("DisplayType"),
                            controlType = row.Field<string>("ControlType"),
                            containerWidth = row.Field<string>("ContainerWidth") ?? null,
                            attributeWidth = row.Field<string>("AttributeWidth") ?? null,
                            addedBy = row.Field<string>("AddedBy"),
                            DataCount = row.Field<int>("DataCount")
                        }).ToList();
                    }
                    // Each row in the second table links one attribute to one parent attribute and
                    // marks whether that link is mandatory. With no rows, the list stays empty.
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        lstObjAttributeMasterParents = dsResult.Tables[1].AsEnumerable().Select(row => new AttributeMasterParent
                        {
                            parentAttribute_Code = row.Field<Guid>("ParentAttribute_Code"),
                            attribute_Code = row.Field<Guid>("Attribute_Code"),
                            isMandatory = row.Field<Boolean>("isMandatory")
                        }).ToList();
                    }

                    // When both tables are present, the response always carries two lists, either
                    // of which may be empty.
                    objAttributeMasterResponse = new AttributeMasterResponse();

                    objAttributeMasterResponse.objAttributeMasterList = lstObjAttributeMasters;
                    objAttributeMasterResponse.objAttributeMasterParentList = lstObjAttributeMasterParents;
                }
                else
                {
                    objAttributeMasterResponse = new AttributeMasterResponse();
                }               
            }
            catch { throw; }

            return objAttributeMasterResponse;
        }

        /// <summary>
        /// Bulk action over several attribute masters. It follows the same rules as
        /// ManageAttributeCategory but targets ManageAttributeMaster.
        /// </summary>
        public async Task<int> ManageAttributeMaster(ManageActionRequest objRequestInfo)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                dBParameterCollection.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });

                // Only the exact uppercase string "DELETE" sends "D". Any other actionKey, null
                // included, sends "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }

                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeMaster]", dBParameterCollection, CommandType.StoredProcedure));                
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Inserts or updates one attribute data value, the selectable entry that belongs to an
        /// attribute master. Flag picks the branch of ManageAttributeData.
        /// </summary>
        public async Task<int> SaveAttributeData(AttributeDataRequest objRequestInfo, string Flag)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                // Both the owning master's code and the value's own code are sent. The procedure
                // needs the first to know which attribute the value belongs to.
                dBParameterCollection.Add(new DBParameter() { Name = "@attribute_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeData.attribute_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@attributeData_Code", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objAttributeData.attributeData_Code });
                dBParameterCollection.Add(new DBParameter() { Name = "@Identifier", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.identifier });
                dBParameterCollection.Add(new DBParameter() { Name = "@Name", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.name });
                dBParameterCollection.Add(new DBParameter() { Name = "@Description", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.description });
                // Parent data values are passed as one string, while GetAttributeData returns them
                // as one Guid pair per row.
                dBParameterCollection.Add(new DBParameter() { Name = "@ParentAttributeData", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.parentAttributeData });
                dBParameterCollection.Add(new DBParameter() { Name = "@Extras", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.extras });
                dBParameterCollection.Add(new DBParameter() { Name = "@Is_Active", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.is_Active });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsCompulsory", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objAttributeData.isCompulsory });                
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });               
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.IsTest });
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });

                // Returns ExecuteNonQuery's integer. The catch block below only rethrows, so
                // failures reach the caller unchanged.
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeData]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Returns every data value and parent link for a domain and test flag. The response is
        /// created before the query, so it is never null, even when the helper returns no data set.
        /// </summary>
        public async Task<AttributeDataResponse> GetAttributeData(RequestInfo objRequestInfo)
        {
            AttributeDataResponse objAttributeDataResponse = new AttributeDataResponse();

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                List<AttributeData> lstObjAttributeDatas = new List<AttributeData>();
                List<AttributeDataParent> lstObjAttributeDataParents = new List<AttributeDataParent>();
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });
                dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });
                var dsResult = await Task.Run(() => objDBHelper.ExecuteDataSet("[Attribute].[ManageAttributeData]", dBParameterCollection, CommandType.StoredProcedure));
                // Only a null data set is checked. Tables[0] and Tables[1] are indexed directly,
                // so a non-null result must contain at least two tables, or an
                // IndexOutOfRangeException escapes.
                if (dsResult != null)
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        // AttributeData_Code, Attribute_Code, Is_Active and IsCompulsory must be
                        // non-null in every row. AttributeName and Placeholder are read here but
                        // never sent by SaveAttributeData.
                        lstObjAttributeDatas = dsResult.Tables[0].AsEnumerable().Select(row => new AttributeData
                        {
                            attributeData_Code = row.Field<Guid>("AttributeData_Code"),
                            attribute_Code = row.Field<Guid>("Attribute_Code"),
                            attributeName = row.Field<string>("AttributeName"),
                            identifier = row.Field<string>("Identifier"),
                            name = row.Field<string>("Name"),
                            description = row.Field<string>("Description") ?? null,
                            extras = row.Field<string>("Extras") ?? null,
                            is_Active = row.Field<bool>("Is_Active"),
                            isCompulsory = row.Field<bool>("IsCompulsory"),
                            placeholder = row.Field<string>("Placeholder") ?? null,
                        }).ToList();
                    }
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        // Each row pairs one data value with one parent data value, both read as
                        // non-null Guids.
                        lstObjAttributeDataParents = dsResult.Tables[1].AsEnumerable().Select(row => new AttributeDataParent
                        {
                            attributeData_code = row.Field<Guid>("attributeData_code"),
                            parentAttributeData_Code = row.Field<Guid>("parentAttributeData_Code")
                        }).ToList();
                    }
                }

                // The lists are assigned on every path that does not throw, so callers get two
                // lists, empty when nothing was found.
                objAttributeDataResponse.objAttributeDataList = lstObjAttributeDatas;
                objAttributeDataResponse.objAttributeDataParentList = lstObjAttributeDataParents;
            }
            catch { throw; }

            return objAttributeDataResponse;
        }

        /// <summary>
        /// Bulk action over several attribute data values. It follows the same rules as
        /// ManageAttributeCategory but targets ManageAttributeData.
        /// </summary>
        public async Task<int> ManageAttributeData(ManageActionRequest objRequestInfo)
        {
            int result = 0;

            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();

                dBParameterCollection.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                dBParameterCollection.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                dBParameterCollection.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dBParameterCollection.Add(new DBParameter() { Name = "@IsTest", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.IsTest });

                // The comparison is case-sensitive, so only "DELETE" sends "D" and every other
                // actionKey sends "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    dBParameterCollection.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }

                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[Attribute].[ManageAttributeData]", dBParameterCollection, CommandType.StoredProcedure));           
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Lists which attribute values are assigned to one object of a given type in a domain.
        /// ObjectCodeOrId is sent as text, so numeric ids and codes share one parameter. Returns an
        /// empty list, never null, when nothing matches.
        /// </summary>
        public async Task<List<ClsAttributeObjectMappingList>> GetAttributeObjectMapping(long DomainID, string ObjectType, string ObjectCodeOrId)
        {            
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // The three-argument DBParameter constructor (name, value, type) is used here
                // instead of the object initialiser used above.
                DBParameter paraDBParameter = new DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(paraDBParameter);
                paraDBParameter = new DBParameter("@ObjectType", ObjectType, DbType.String); paramCol.Add(paraDBParameter);
                paraDBParameter = new DBParameter("@ObjectCodeOrID", ObjectCodeOrId, DbType.String); paramCol.Add(paraDBParameter);
                // A new helper is built from the stored configuration on every call. This local
                // variable hides the objDBHelper field.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAttributeObjectMapping]", paramCol, CommandType.StoredProcedure));                
                List<ClsAttributeObjectMappingList> objList = new List<ClsAttributeObjectMappingList>();
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    // AttributeDataCode is a Guid column converted with ToString, which gives the
                    // 36-character hyphenated form. AttributeCode is read directly as a string.
                    // The ACTIVE_FLAG column fills IsActive. Both bool columns must be non-null.
                    IList<ClsAttributeObjectMappingList> tempList = (from row in dtResult.AsEnumerable()
                                                                     select new ClsAttributeObjectMappingList()
                                                                     {
                                                                         AttributeCode = row.Field<string>("AttributeCode"),
                                                                         AttributeDataCode = row.Field<Guid>("AttributeDataCode").ToString(),
                                                                         AttributeName = row.Field<string>("AttributeName"),
                                                                         AttributeDataName = row.Field<string>("AttributeDataName"),
                                                                         ObjectCodeOrID = row.Field<string>("ObjectCodeOrID"),
                                                                         ObjectName = row.Field<string>("ObjectName"),
                                                                         ObjectType = row.Field<string>("ObjectType"),
                                                                         IsActive = row.Field<bool>("ACTIVE_FLAG"),
                                                                         isConsider = row.Field<bool>("IsConsider")
                                                                     }).ToList();
                    // Copying into objList keeps the return type a List and leaves objList empty
                    // when the query finds no rows.
                    objList.AddRange(tempList);
                }
                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the mapping procedure once for each entry in objectMapping, one at a time in list
        /// order. Each call gets its own helper and its own per-entry action. Returns only the text
        /// of the last call's scalar result.
        /// </summary>
        public async Task<string> AddModifyAttributeObjectMapping(string UserCode, ClsAttributeObjectMapping objObjectMapping, bool isExcute)
        {        
            // This is returned unchanged when objectMapping is empty, so no procedure call is made
            // and the caller gets an empty string.
            string Result = "";
            try
            {                
                // objectMapping must be non-null. The awaits run inside the loop, so each call
                // finishes before the next entry starts.
                foreach (var ObjectList in objObjectMapping.objectMapping)
                {
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter paraDBParameter = new DBParameter("@DomainID", ObjectList.DomainID, DbType.Int64); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@AttributeCode", ObjectList.AttributeCode, DbType.String); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@AttributeDataCode", ObjectList.AttributeDataCode, DbType.String); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@ObjectCodeOrID", ObjectList.ObjectCodeOrID, DbType.String); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@ObjectType", ObjectList.ObjectType, DbType.String); paramCol.Add(paraDBParameter);
                    // Action comes from each entry, so one batch can mix different operations on
                    // different mappings.
                    paraDBParameter = new DBParameter("@Action", ObjectList.Action, DbType.String); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(paraDBParameter);
                    paraDBParameter = new DBParameter("@isConsider", ObjectList.isConsider, DbType.Boolean); paramCol.Add(paraDBParameter);
                    // Only the first pass carries the caller's isExcute. Every later pass sends
                    // false because of the reset at the end of the loop body.
                    paraDBParameter = new DBParameter("@IsExcute", isExcute, DbType.String); paramCol.Add(paraDBParameter);
                    // A fresh helper is created for each entry instead of reusing one across the
                    // loop.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // Convert.ToString turns a null or DBNull scalar into an empty string, and any
                    // other value into its text form.
                    var result = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyAttributeObjectMapping]", paramCol, CommandType.StoredProcedure)));
                    // Each pass overwrites Result, so the values returned by earlier entries are
                    // discarded.
                    Result = result;
                    // For example, three entries called with isExcute true send true, false,
                    // false. With one entry, only true is sent.
                    isExcute = false;
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Dispose()
        {
        }
    }
}
