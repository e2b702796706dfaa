/*
 * Reads and writes company setup data in SQL Server by calling stored procedures in the API schema
 * and shaping their replies into entity objects. Most methods follow the same path: build a
 * DBParameterCollection from the caller's arguments, create an MSSqlDBHelper from the injected
 * configuration, run one procedure, then project DataTable rows into entities with LINQ or return
 * the scalar reply as text. Several reads get back more than one table and attach rows of the
 * later tables to rows of the first. AddModifyCompany saves a company and then sends one mapping
 * call per company field, encrypting the values of fields flagged as encrypted. The only state the
 * methods share is the configuration given to the constructor.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Company;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.Admin.Company
{
    /// <summary>
    /// Data access for company masters, master data, company fields and companies. The instance
    /// holds nothing but the configuration, and each method builds its own helper, so calls do not
    /// depend on one another or on the order they are made in.
    /// </summary>
    public class CompanyDataAccessLayer : IDisposable
    {
        /// <summary>
        /// The source every MSSqlDBHelper in this class is built from. It is readonly, so it stays
        /// the value passed to the constructor for the life of the instance.
        /// </summary>
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Stores the configuration as given, with no check here; it is first used when a method
        /// builds a helper from it.
        /// </summary>
        public CompanyDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Returns the masters used for report filters, each with its FilterCol list. Table 0 of
        /// the reply gives one master per row and Table 1 gives the filter entries. The inner query
        /// over Table 1 has no Where clause, so every master receives all Table 1 rows, built
        /// afresh for each master; for example 3 master rows and 10 data rows give three FilterCol
        /// lists of 10 entries each. A null reply or one with no tables yields an empty list.
        /// </summary>
        public async Task<List<ClsCompanyMasterForReports>> GetCompanyMasterDataForReports(string UserCode, long DomainID, string CompanyMasterName)
        {
            try
            {
                // Parameter names must match the procedure's declared parameter names exactly; the
                // whole collection is handed to the helper in one piece.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterName", CompanyMasterName, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Task.Run moves the synchronous ExecuteDataSet call onto a thread-pool thread, so
                // the awaiting caller's thread is not held during the database round trip.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyMasterDataForReports]", paramCol, CommandType.StoredProcedure));
                // Starting from an empty list means callers get an empty list rather than null
                // when the reply has no usable tables.
                var lstMasters = new List<ClsCompanyMasterForReports>();

                if (Result != null && Result.Tables.Count > 0)
                {
                    lstMasters = (from Master in Result.Tables[0].AsEnumerable()
                                  select new ClsCompanyMasterForReports
                                  {
                                      // Field<T> throws when the column holds DBNull and T is a
                                      // non-nullable value type, so CompanyMasterCode, HasParent
                                      // and the inner CompanyMasterDataCode must always be filled
                                      // in the reply; string columns such as Name, TypeOfView and
                                      // ParentID turn DBNull into null.
                                      KeyCode = Master.Field<Guid>("CompanyMasterCode"),
                                      KeyName = Master.Field<string>("Name"),
                                      TypeOfView = Master.Field<string>("TypeOfView"),
                                      HasParent = Master.Field<bool>("HasParent"),
                                      FilterCol = (from MasterData in Result.Tables[1].AsEnumerable()
                                                   select new ClsCompanyMasterDataForReports
                                                   {
                                                       MasterDataCode = MasterData.Field<Guid>("CompanyMasterDataCode"),
                                                       MasterDataName = MasterData.Field<string>("Name"),
                                                       ParentMasters = MasterData.Field<string>("ParentMasters"),
                                                       ParentID = MasterData.Field<string>("ParentID"),
                                                   }).ToList()
                                  }).ToList();
                }
                return lstMasters;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception object, so a helper failure or a failed column
                // cast reaches the caller; nothing is logged or wrapped here.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the field configuration rows for one domain, configuration type and master type,
        /// one entity per row of the first table. MasterTypeCode goes over as a string parameter
        /// here, while the add and modify methods send master type codes as Guid.
        /// </summary>
        public async Task<List<ClsCompanyFieldConfiguration>> GetCompanyFieldConfiguration(string UserCode, long DomainID, string ConfigurationType, string MasterTypeCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@ConfigurationType", ConfigurationType, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@MasterTypeCode", MasterTypeCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The reply is read only from Table 0; any further tables are ignored.
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyFieldConfiguration]", paramCol, CommandType.StoredProcedure));
                var listFields = new List<ClsCompanyFieldConfiguration>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstFields = (from row in ds.Tables[0].AsEnumerable()
                                     select new ClsCompanyFieldConfiguration
                                     {
                                         // CompanyMasterFieldCode is read as a Guid and must be
                                         // non-null, while ParentCompanyFieldCode is read as a
                                         // string and may be null. The FieldIdentifier column
                                         // lands in the CompanyFieldIdentifier property, so the
                                         // column and property names differ. MinLength, MaxLength
                                         // and Sequence are read as int and must be non-null in
                                         // every row.
                                         CompanyMasterFieldCode = row.Field<Guid>("CompanyMasterFieldCode"),
                                         ParentCompanyFieldCode = row.Field<string>("ParentCompanyFieldCode"),
                                         CompanyMasterOrField = row.Field<string>("CompanyMasterOrField"),
                                         CompanyFieldIdentifier = row.Field<string>("FieldIdentifier"),
                                         CompanyMasterAndFieldName = row.Field<string>("CompanyMasterAndFieldName"),
                                         Description = row.Field<string>("Description"),
                                         ControlName = row.Field<string>("ControlName"),
                                         IsCompulsory = row.Field<bool>("IsCompulsory"),
                                         IsEncrypted = row.Field<bool>("IsEncrypted"),
                                         IsDuplicateAllowed = row.Field<bool>("IsDuplicateAllowed"),
                                         Allow_Characters = row.Field<bool>("Allow_Characters"),
                                         Allow_Negative_Numbers = row.Field<bool>("Allow_Negative_Numbers"),
                                         Allow_Numeric = row.Field<bool>("Allow_Numeric"),
                                         Allow_Special_Characters = row.Field<bool>("Allow_Special_Characters"),
                                         SpecialCharacters = row.Field<string>("SpecialCharacters"),
                                         IconClassName = row.Field<string>("IconClassName"),
                                         Placeholder = row.Field<string>("Placeholder"),
                                         ValidationMessage = row.Field<string>("ValidationMessage"),
                                         IsRange = row.Field<bool>("IsRange"),
                                         AllowSearch = row.Field<bool>("AllowSearch"),
                                         MinLength = row.Field<int>("MinLength"),
                                         MaxLength = row.Field<int>("MaxLength"),
                                         Sequence = row.Field<int>("Sequence")
                                     }).ToList();
                    // Copies the projected rows into the list created before the guard, so the
                    // returned list is never null.
                    listFields.AddRange(lstFields);
                }
                return listFields;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends every property of the master entity as a parameter and returns the procedure's
        /// scalar reply as text. The procedure alone decides what the text means; this method
        /// passes it through unchanged. A null or DBNull reply becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        public async Task<string> AddModifyCompanyMaster(string UserCode, ClsCompanyMaster ObjCompanyMaster)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                // The domain ID comes from the entity itself rather than from a separate argument,
                // as the read methods use.
                param = new DBParameter("@Ref_Domain_ID", ObjCompanyMaster.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);
                // The three type codes are sent as DbType.Guid, while companyMasterCode below is
                // sent as a string, so the master code needs no GUID conversion in this method.
                param = new DBParameter("@MasterTypeCode", ObjCompanyMaster.masterTypeCode, System.Data.DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@MasterCategoryCode", ObjCompanyMaster.masterCategoryCode, System.Data.DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@ControlTypeCode", ObjCompanyMaster.controlTypeCode, System.Data.DbType.Guid);
                paramCol.Add(param);

                param = new DBParameter("@CompanyMasterCode", ObjCompanyMaster.companyMasterCode, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterIdentifier", ObjCompanyMaster.companyMasterIdentifier, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterName", ObjCompanyMaster.companyMasterName, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Description", ObjCompanyMaster.description, System.Data.DbType.String);
                paramCol.Add(param);
                // The boolean flags are sent in the same form the details read returns them, so a
                // value read by GetCompanyMasterDetails can be sent back here.
                param = new DBParameter("@IsReferenceMaster", ObjCompanyMaster.isReferenceMaster, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsCompulsory", ObjCompanyMaster.isCompulsory, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@ViewOnRegisterPage", ObjCompanyMaster.viewOnRegisterPage, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@AllowSearch", ObjCompanyMaster.allowSearch, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@HasParent", ObjCompanyMaster.hasParent, System.Data.DbType.Boolean);
                paramCol.Add(param);
                // Sequence is passed as an Int32 exactly as held in the entity.
                param = new DBParameter("@Sequence", ObjCompanyMaster.sequence, System.Data.DbType.Int32);
                paramCol.Add(param);
                // The mandatory and non-mandatory master selections each travel as a single string
                // parameter; this method does no splitting or checking of their contents.
                param = new DBParameter("@MandatoryMaster", ObjCompanyMaster.mandatoryCompanyMaster, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@NonMandatoryMaster", ObjCompanyMaster.nonMandatoryCompanyMaster, System.Data.DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString maps a null or DBNull reply to an empty string, so the returned
                // value is never null.
                var Result = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyCompanyMaster]", paramCol, CommandType.StoredProcedure)));
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists the masters of one master type within a domain, one entity per row of the first
        /// table, including the ACTIVE_FLAG column so inactive masters appear alongside active ones
        /// when the procedure returns them.
        /// </summary>
        public async Task<List<ClsCompanyMaster>> GetCompanyMasterList(string UserCode, long DomainID, string MasterTypeCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@MasterTypeCode", MasterTypeCode, DbType.String);
                paramCol.Add(param);

                // A fresh helper is built for this call from the shared configuration.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyMasterList]", paramCol, CommandType.StoredProcedure));
                var listMaster = new List<ClsCompanyMaster>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstMaster = (from row in ds.Tables[0].AsEnumerable()
                                     select new ClsCompanyMaster
                                     {
                                         // CompanyMasterCode is read as a string here, though
                                         // GetCompanyMasterDetails reads a column of the same name
                                         // as Guid; Field<string> throws InvalidCastException on a
                                         // GUID value, so this procedure must return the code as
                                         // text.
                                         companyMasterCode = row.Field<string>("CompanyMasterCode"),
                                         companyMasterOrField = row.Field<string>("CompanyMasterOrField"),
                                         companyMasterIdentifier = row.Field<string>("CompanyMasterIdentifier"),
                                         companyMasterName = row.Field<string>("Name"),
                                         description = row.Field<string>("Description"),
                                         isReferenceMaster = row.Field<bool>("IsReferenceMaster"),
                                         isCompulsory = row.Field<bool>("IsCompulsory"),
                                         sequence = row.Field<int>("Sequence"),
                                         active_Flag = row.Field<bool>("ACTIVE_FLAG")
                                     }).ToList();
                    // Copies the projected rows into the pre-created list, which is what makes an
                    // empty reply return an empty list.
                    listMaster.AddRange(lstMaster);
                }
                return listMaster;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one master with its mandatory and non-mandatory master lists. Table 0 holds the
        /// master, Table 1 the mandatory links and Table 2 the non-mandatory links, each child row
        /// carrying the CompanyMasterCode of its parent. Only the first Table 0 row is returned;
        /// when Table 0 has no rows, a new ClsCompanyMasterList with default values is returned
        /// instead of null.
        /// </summary>
        public async Task<ClsCompanyMasterList> GetCompanyMasterDetails(string UserCode, long DomainID, string CompanyMasterCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterCode", CompanyMasterCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyMasterDetails]", paramCol, CommandType.StoredProcedure));
                var lstMaster = new ClsCompanyMasterList();

                // The row count check gates the [0] index at the end of the query, so that index
                // is only reached when Table 0 has at least one row.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    lstMaster = (from row in Result.Tables[0].AsEnumerable()
                                 select new ClsCompanyMasterList
                                 {
                                     // All four code columns are read as Guid here, so each must
                                     // be non-null in the reply.
                                     masterTypeCode = row.Field<Guid>("MasterTypeCode"),
                                     masterCategoryCode = row.Field<Guid>("MasterCategoryCode"),
                                     controlTypeCode = row.Field<Guid>("ControlTypeCode"),
                                     companyMasterCode = row.Field<Guid>("CompanyMasterCode"),
                                     companyMasterIdentifier = row.Field<string>("CompanyMasterIdentifier"),
                                     companyMasterName = row.Field<string>("Name"),
                                     description = row.Field<string>("Description"),
                                     hasParent = row.Field<bool>("HasParent"),
                                     isReferenceMaster = row.Field<bool>("IsReferenceMaster"),
                                     isCompulsory = row.Field<bool>("IsCompulsory"),
                                     viewOnRegisterPage = row.Field<bool>("ViewOnRegisterPage"),
                                     allowSearch = row.Field<bool>("AllowSearch"),
                                     sequence = row.Field<int>("Sequence"),
                                     active_Flag = row.Field<bool>("ACTIVE_FLAG"),
                                     mandatoryMaster = (from Mandatory in Result.Tables[1].AsEnumerable().Where(x => x.Field<Guid>("CompanyMasterCode") == row.Field<Guid>("CompanyMasterCode"))
                                                        select new ClsCompanyMandatoryMaster
                                                        {
                                                            // Each Table 1 row whose CompanyMasterCode equals
                                                            // the parent's becomes one entry holding only its
                                                            // MandatoryMasterCode; for example, Table 1 rows for
                                                            // masters A, A and B under parent A give two
                                                            // entries.
                                                            mandatoryCompanyMasterCode = Mandatory.Field<Guid>("MandatoryMasterCode")
                                                        }).ToList(),
                                     nonMandatoryMaster = (from Nonmandatory in Result.Tables[2].AsEnumerable().Where(x => x.Field<Guid>("CompanyMasterCode") == row.Field<Guid>("CompanyMasterCode"))
                                                           select new ClsCompanyNonMandatoryMaster
                                                           {
                                                               // The same matching as the mandatory list, over
                                                               // Table 2 and its NonMandatoryMasterCode column; a
                                                               // parent with no matching rows gets an empty list,
                                                               // not null.
                                                               nonMandatoryCompanyMasterCode = Nonmandatory.Field<Guid>("NonMandatoryMasterCode")
                                                           }).ToList()
                                 }).ToList()[0];
                }
                // Either the first projected master or the default instance created before the
                // guard.
                return lstMaster;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves one company field definition: its type codes, identifier, name, validation rules,
        /// flags, display text, sequence and active flag. The procedure's scalar reply is returned
        /// as text, empty when it is null or DBNull.
        /// </summary>
        public async Task<string> AddModifyCompanyFields(string UserCode, ClsCompanyField ObjCompanyField)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Domain_ID", ObjCompanyField.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);

                // The field code is sent as a string, while the three type codes that follow are
                // sent as Guid.
                param = new DBParameter("@CompanyFieldCode", ObjCompanyField.companyFieldCode, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@MasterTypeCode", ObjCompanyField.masterTypeCode, System.Data.DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@MasterCategoryCode", ObjCompanyField.masterCategoryCode, System.Data.DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@ControlTypeCode", ObjCompanyField.controlTypeCode, System.Data.DbType.Guid);
                paramCol.Add(param);

                param = new DBParameter("@CompanyFieldIdentifier", ObjCompanyField.companyFieldIdentifier, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyFieldName", ObjCompanyField.companyFieldName, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Description", ObjCompanyField.description, System.Data.DbType.String);
                paramCol.Add(param);

                // The character-class flags and SpecialCharacters describe what input the field
                // accepts; they are passed through unchanged.
                param = new DBParameter("@Allow_Numeric", ObjCompanyField.allow_Numeric, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@Allow_Characters", ObjCompanyField.allow_Characters, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@Allow_Special_Characters", ObjCompanyField.allow_Special_Characters, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@SpecialCharacters", ObjCompanyField.specialCharacters, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Allow_Negative_Numbers", ObjCompanyField.allow_Negative_Numbers, System.Data.DbType.Boolean);
                paramCol.Add(param);
                // MinLength and MaxLength are passed as Int32 values exactly as set on the entity.
                param = new DBParameter("@MinLength", ObjCompanyField.minLength, System.Data.DbType.Int32);
                paramCol.Add(param);
                param = new DBParameter("@MaxLength", ObjCompanyField.maxLength, System.Data.DbType.Int32);
                paramCol.Add(param);


                // The mandatory and non-mandatory master selections travel as single string
                // parameters, the same way AddModifyCompanyMaster sends them.
                param = new DBParameter("@MandatoryMaster", ObjCompanyField.mandatoryMaster, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@NonMandatoryMaster", ObjCompanyField.nonMandatoryMaster, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsCompulsory", ObjCompanyField.isCompulsory, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsEncrypted", ObjCompanyField.isEncrypted, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@ViewOnRegisterPage", ObjCompanyField.viewOnRegisterPage, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@AllowSearch", ObjCompanyField.allowSearch, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsDuplicateAllowed", ObjCompanyField.isDuplicateAllowed, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsLoginBy", ObjCompanyField.isLoginBy, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsRange", ObjCompanyField.isRange, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@IsReference", ObjCompanyField.isReference, System.Data.DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@Placeholder", ObjCompanyField.placeholder, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@ValidationMessage", ObjCompanyField.validationMessage, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@IconClassName", ObjCompanyField.iconClassName, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Sequence", ObjCompanyField.sequence, System.Data.DbType.Int32);
                paramCol.Add(param);
                // Unlike AddModifyCompanyMaster, this call also sends the active flag, so a field
                // can be deactivated through this path.
                param = new DBParameter("@Active_Flag", ObjCompanyField.active_Flag, System.Data.DbType.Boolean);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString turns a null or DBNull reply into an empty string, so the
                // result is never null.
                var Result = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyCompanyFields]", paramCol, CommandType.StoredProcedure)));

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists all company fields of a domain, one entity per row of the first table. Only the
        /// domain ID is sent; there is no user code parameter on this call.
        /// </summary>
        public async Task<List<ClsCompanyField>> GetCompanyFieldList(long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyFieldList]", paramCol, CommandType.StoredProcedure));
                var listfields = new List<ClsCompanyField>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstfields = (from row in ds.Tables[0].AsEnumerable()
                                     select new ClsCompanyField
                                     {
                                         // companyFieldCode is read as a string here, while
                                         // GetCompanyFieldDetails reads the same-named column as
                                         // Guid, so this procedure must return it as text.
                                         companyFieldCode = row.Field<string>("CompanyFieldCode"),
                                         controlName = row.Field<string>("ControlName"),
                                         companyFieldName = row.Field<string>("CompanyFieldName"),
                                         description = row.Field<string>("Description"),
                                         allow_Numeric = row.Field<bool>("Allow_Numeric"),
                                         allow_Characters = row.Field<bool>("Allow_Characters"),
                                         allow_Negative_Numbers = row.Field<bool>("Allow_Negative_Numbers"),
                                         allow_Special_Characters = row.Field<bool>("Allow_Special_Characters"),
                                         specialCharacters = row.Field<string>("SpecialCharacters"),
                                         minLength = row.Field<int>("MinLength"),
                                         maxLength = row.Field<int>("MaxLength"),
                                         isCompulsory = row.Field<bool>("IsCompulsory"),
                                         sequence = row.Field<int>("Sequence"),
                                         active_Flag = row.Field<bool>("ACTIVE_FLAG")
                                     }).ToList();
                    // Copies into the pre-created list so an empty reply still returns an empty
                    // list.
                    listfields.AddRange(lstfields);
                }
                return listfields;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends one field code and an action string and returns the procedure's reply rows, each
        /// pairing a field with a response text. The accepted action values and response texts are
        /// decided by the procedure.
        /// </summary>
        public async Task<List<ClsManageCompanyField>> ManageCompanyFields(string UserCode, ClsManageCompanyField ObjCompanyField)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Domain_ID", ObjCompanyField.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CompanyFieldCode", ObjCompanyField.companyFieldCode, System.Data.DbType.String);
                paramCol.Add(param);

                // The action is passed as free text; this method does not check it against any set
                // of values.
                param = new DBParameter("@Action", ObjCompanyField.action, System.Data.DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageCompanyFields]", paramCol, CommandType.StoredProcedure));
                var listfields = new List<ClsManageCompanyField>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstfields = (from row in ds.Tables[0].AsEnumerable()
                                     select new ClsManageCompanyField
                                     {
                                         // The CompanyField column fills companyFieldCode and
                                         // Response fills response; both are strings, so DBNull
                                         // becomes null rather than throwing.
                                         companyFieldCode = row.Field<string>("CompanyField"),
                                         response = row.Field<string>("Response")
                                     }).ToList();
                    listfields.AddRange(lstfields);
                }
                return listfields;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves one master data entry under a company master and returns the procedure's scalar
        /// reply as text. The master code is sent as a Guid, while the data code itself goes as a
        /// string.
        /// </summary>
        public async Task<string> AddModifyCompanyMasterData(string UserCode, ClsCompanyMasterData ObjCompanyMasterData)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Domain_ID", ObjCompanyMasterData.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CompanyMasterCode", ObjCompanyMasterData.companyMasterCode, System.Data.DbType.Guid);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterDataCode", ObjCompanyMasterData.companyMasterDataCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@CompanyMasterDataName", ObjCompanyMasterData.companyMasterDataName, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Description", ObjCompanyMasterData.description, System.Data.DbType.String);
                paramCol.Add(param);
                // The entity property parentCompanyMasterCode feeds the parameter named
                // @ParentIDs; renaming either side must keep this pairing intact.
                param = new DBParameter("@ParentIDs", ObjCompanyMasterData.parentCompanyMasterCode, System.Data.DbType.String);
                paramCol.Add(param);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // A null or DBNull reply becomes an empty string through Convert.ToString.
                var Result = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyCompanyMasterData]", paramCol, CommandType.StoredProcedure)));

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists master data entries of a domain, one entity per row of the first table, each
        /// carrying the name of the master it belongs to.
        /// </summary>
        public async Task<List<ClsCompanyMasterData>> GetCompanyMasterDataList(string UserCode, long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyMasterDataList]", paramCol, CommandType.StoredProcedure));
                var listMajor = new List<ClsCompanyMasterData>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstMajor = (from row in ds.Tables[0].AsEnumerable()
                                    select new ClsCompanyMasterData
                                    {
                                        // Ref_ReferenceMaster_ID is read as Int64 and
                                        // CompanyMasterCode as Guid, so both must be non-null in
                                        // every row or Field<T> throws.
                                        ref_ReferenceMaster_ID = row.Field<Int64>("Ref_ReferenceMaster_ID"),
                                        companyMasterCode = row.Field<Guid>("CompanyMasterCode"),
                                        companyMasterDataCode = row.Field<string>("CompanyMasterDataCode"),
                                        companyMasterDataName = row.Field<string>("CompanyMasterDataName"),
                                        companyMasterName = row.Field<string>("CompanyMasterName"),
                                        description = row.Field<string>("Description"),
                                        active_Flag = row.Field<bool>("ACTIVE_FLAG")
                                    }).ToList();
                    // Copies into the pre-created list, keeping the return value non-null.
                    listMajor.AddRange(lstMajor);
                }
                return listMajor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns stored start and end values of one field identifier across companies of a
        /// domain. ExecuteDataTable yields a single table, so no Tables index is needed. No
        /// decryption is applied here, so values written encrypted by AddModifyCompany come back
        /// exactly as the procedure returns them.
        /// </summary>
        public async Task<List<ClsCompanyFieldValue>> GetCompanyFieldValue(string UserCode, long DomainID, string CompanyFieldIdentifier)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                // This procedure names its domain parameter @Ref_Domain_ID, while several reads
                // use @DomainID; each name must match its own procedure.
                param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyFieldIdentifier", CompanyFieldIdentifier, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCompanyFieldValue]", paramCol, CommandType.StoredProcedure));
                var listfields = new List<ClsCompanyFieldValue>();

                // An empty table gives an empty list.
                if (ds != null && ds.Rows.Count > 0)
                {
                    var lstfields = (from row in ds.AsEnumerable()
                                     select new ClsCompanyFieldValue
                                     {
                                         // CompanyCode and CompanyFieldCode are read as Guid and
                                         // must be non-null; StartValue and EndValue are strings
                                         // and may be null.
                                         CompanyCode = row.Field<Guid>("CompanyCode"),
                                         FieldCode = row.Field<Guid>("CompanyFieldCode"),
                                         FieldIdentifier = row.Field<string>("CompanyFieldIdentifier"),
                                         FieldName = row.Field<string>("CompanyFieldName"),
                                         FieldStartValue = row.Field<string>("StartValue"),
                                         FieldEndValue = row.Field<string>("EndValue")
                                     }).ToList();
                    listfields.AddRange(lstfields);
                }
                return listfields;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<ClsManageCompanyMaster>> ManageCompanyMaster(string UserCode, ClsManageCompanyMaster ObjCompanyMaster)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Domain_ID", ObjCompanyMaster.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CompanyMasterCode", ObjCompanyMaster.companyCode, System.Data.DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjCompanyMaster.action, System.Data.DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The reply is read only from Table 0.
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageCompanyMaster]", paramCol, CommandType.StoredProcedure));
                var listfields = new List<ClsManageCompanyMaster>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    var lstfields = (from row in ds.Tables[0].AsEnumerable()
                                     select new ClsManageCompanyMaster
                                     {
                                         // On the way back, companyCode is filled from the
                                         // CompanyMasterName column, so the returned entries carry
                                         // the master's name in that property, not the code that
                                         // was sent.
                                         companyCode = row.Field<string>("CompanyMasterName"),
                                         response = row.Field<string>("Response")
                                     }).ToList();
                    listfields.AddRange(lstfields);
                }
                return listfields;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one field definition with its mandatory and non-mandatory master lists. Table 0
        /// holds the field, and Tables 1 and 2 hold link rows keyed by CompanyFieldCode. Only the
        /// first Table 0 row is used; without one, a default ClsCompanyFieldDetails is returned.
        /// </summary>
        public async Task<ClsCompanyFieldDetails> GetCompanyFieldDetails(long DomainID, string CompanyFieldCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CompanyFieldCode", CompanyFieldCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetCompanyFieldDetails]", paramCol, CommandType.StoredProcedure));
                var lstMaster = new ClsCompanyFieldDetails();

                // The guard checks that a reply exists, that it has a table and that Table 0 has a
                // row, so the [0] index at the end of the query only runs on a non-empty list.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    lstMaster = (from row in Result.Tables[0].AsEnumerable()
                                 select new ClsCompanyFieldDetails
                                 {
                                     // The Guid columns here (the three type codes and
                                     // CompanyFieldCode) must be non-null; the int and bool
                                     // columns likewise, since Field<T> throws on DBNull for value
                                     // types.
                                     companyFieldName = row.Field<string>("CompanyFieldName"),
                                     controlName = row.Field<string>("ControlName"),
                                     masterTypeCode = row.Field<Guid>("MasterTypeCode"),
                                     controlTypeCode = row.Field<Guid>("ControlTypeCode"),
                                     masterCategoryCode = row.Field<Guid>("MasterCategoryCode"),
                                     companyFieldIdentifier = row.Field<string>("CompanyFieldIdentifier"),
                                     companyFieldCode = row.Field<Guid>("CompanyFieldCode"),
                                     description = row.Field<string>("Description"),
                                     allow_Numeric = row.Field<bool>("Allow_Numeric"),
                                     allow_Characters = row.Field<bool>("Allow_Characters"),
                                     allow_Negative_Numbers = row.Field<bool>("Allow_Negative_Numbers"),
                                     allow_Special_Characters = row.Field<bool>("Allow_Special_Characters"),
                                     specialCharacters = row.Field<string>("SpecialCharacters"),
                                     minLength = row.Field<int>("MinLength"),
                                     maxLength = row.Field<int>("MaxLength"),
                                     isCompulsory = row.Field<bool>("IsCompulsory"),
                                     isEncrypted = row.Field<bool>("IsEncrypted"),
                                     viewOnRegisterPage = row.Field<bool>("ViewOnRegisterPage"),
                                     isLoginBy = row.Field<bool>("IsLoginBy"),
                                     isDuplicateAllowed = row.Field<bool>("IsDuplicateAllowed"),
                                     isRange = row.Field<bool>("IsRange"),
                                     isReference = row.Field<bool>("IsReference"),
                                     allowSearch = row.Field<bool>("AllowSearch"),
                                     placeholder = row.Field<string>("Placeholder"),
                                     validationMessage = row.Field<string>("ValidationMessage"),
                                     iconClassName = row.Field<string>("IconClassName"),
                                     sequence = row.Field<int>("Sequence"),
                                     active_Flag = row.Field<bool>("ACTIVE_FLAG"),
                                     mandatoryMaster = (from Mandatory in Result.Tables[1].AsEnumerable().Where(x => x.Field<Guid>("CompanyFieldCode") == row.Field<Guid>("CompanyFieldCode"))
                                                        select new ClsCompanyMandatoryMaster
                                                        {
                                                            // Each Table 1 row whose CompanyFieldCode equals
                                                            // this field's becomes one entry with its
                                                            // MandatoryMasterCode; for example, rows for fields
                                                            // F, G and F under field F give two entries.
                                                            mandatoryCompanyMasterCode = Mandatory.Field<Guid>("MandatoryMasterCode")
                                                        }).ToList(),
                                     nonMandatoryMaster = (from Nonmandatory in Result.Tables[2].AsEnumerable().Where(x => x.Field<Guid>("CompanyFieldCode") == row.Field<Guid>("CompanyFieldCode"))
                                                           select new ClsCompanyNonMandatoryMaster
                                                           {
                                                               // The same matching over Table 2 using
                                                               // NonMandatoryMasterCode; no matching rows give an
                                                               // empty list.
                                                               nonMandatoryCompanyMasterCode = Nonmandatory.Field<Guid>("NonMandatoryMasterCode")
                                                           }).ToList()
                                 }).ToList()[0];
                }
                return lstMaster;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves a company and then its field values, synchronously. The first call returns the
        /// company's code as text; that code is then sent with every entry in companyFieldMapping
        /// through a second procedure. The return value reports whether the company was added or
        /// modified, based on the code passed in and the code returned.
        /// </summary>
        public string AddModifyCompany(string UserCode, ClsAddModifyCompany ObjCompany)
        {
            // Stays empty when the procedure returns no code, which is what the caller receives in
            // that case.
            string Result = "";
            try
            {
                // Built from the domain ID to supply EncryptionKey for encrypted field values; it
                // is created before any database call, whether or not any field is encrypted.
                Constants CS = new Constants(ObjCompany.ref_Domain_ID);
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Ref_Domain_ID", ObjCompany.ref_Domain_ID, System.Data.DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CompanyCode", ObjCompany.companyCode, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyID", ObjCompany.companyID, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyName", ObjCompany.companyName, System.Data.DbType.String);
                paramCol.Add(param);
                // The master data IDs and authority IDs each travel as one string parameter; any
                // splitting happens outside this method.
                param = new DBParameter("@CompanyMasterDataIDs", ObjCompany.companyMasterDataIDs, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@AuthorityIDs", ObjCompany.authorityIDs, System.Data.DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@CompanyActive", ObjCompany.companyActive, System.Data.DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@AddedBy", UserCode, System.Data.DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString turns a null or DBNull reply into an empty string, so
                // CompanyCode is never null and the null checks below only matter as written.
                string CompanyCode = Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyCompany]", paramCol, CommandType.StoredProcedure));

                //SAVE COMPANY FIELD MAPPINGS
                ObjCompany.companyFieldMapping.ForEach(CompanyField =>
                {
                    // Mappings are sent only when a company code came back; otherwise every
                    // iteration is skipped. Guid.Parse needs the returned text to be a GUID, or a
                    // FormatException is rethrown through the catch below.
                    if (CompanyCode != null && CompanyCode != "")
                    {
                        // A new collection for each mapping keeps the company parameters and any
                        // earlier mapping's parameters out of this call; the lambda reassigns the
                        // outer paramCol variable.
                        paramCol = new DBParameterCollection();


                        param = new DBParameter("@AddedBy", UserCode, System.Data.DbType.String);
                        paramCol.Add(param);

                        param = new DBParameter("@Ref_Domain_ID", ObjCompany.ref_Domain_ID, System.Data.DbType.Int64);
                        paramCol.Add(param);

                        // The code returned by the company call is used here rather than
                        // ObjCompany.companyCode, so a newly added company, whose input code was
                        // empty, still gets its mappings.
                        param = new DBParameter("@CompanyCode", Guid.Parse(CompanyCode), System.Data.DbType.Guid);
                        paramCol.Add(param);

                        param = new DBParameter("@CompanyFieldCode", CompanyField.companyFieldCode, System.Data.DbType.Guid);
                        paramCol.Add(param);

                        // The isEncrypted flag on each mapping entry decides the path: both start
                        // and end values are encrypted with the domain's key, or both are sent as
                        // plain text.
                        if (CompanyField.isEncrypted)
                        {
                            param = new DBParameter("@CompanyFieldStartValue", ClsEncryption.EncryptString(CompanyField.companyFieldStartValue, CS.EncryptionKey), System.Data.DbType.String);
                            paramCol.Add(param);
                            param = new DBParameter("@CompanyFieldEndValue", ClsEncryption.EncryptString(CompanyField.companyFieldEndValue, CS.EncryptionKey), System.Data.DbType.String);
                            paramCol.Add(param);
                        }
                        else
                        {
                            param = new DBParameter("@CompanyFieldStartValue", CompanyField.companyFieldStartValue, System.Data.DbType.String);
                            paramCol.Add(param);
                            param = new DBParameter("@CompanyFieldEndValue", CompanyField.companyFieldEndValue, System.Data.DbType.String);
                            paramCol.Add(param);
                        }

                        // Each mapping is its own procedure call, issued in list order; its scalar
                        // reply is not read.
                        objDBHelper.ExecuteScalar("[API].[AddModifyCompanyFieldMapping]", paramCol, CommandType.StoredProcedure);
                    }
                });

                // Example: input companyCode "" with a returned code gives "COMPANYADDED"; a
                // non-empty input code with a returned code gives "COMPANYMODIFIED"; an empty
                // returned code leaves Result as "".
                if ((ObjCompany.companyCode == null || ObjCompany.companyCode == "") && CompanyCode != "")
                {
                    Result = "COMPANYADDED";
                }
                else if (ObjCompany.companyCode != null && ObjCompany.companyCode != "" && CompanyCode != "")
                {
                    Result = "COMPANYMODIFIED";
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the domain's company list as JSON text, or an empty string when there are no
        /// rows. Newtonsoft.Json writes a DataTable as an array of objects, one per row, keyed by
        /// column name.
        /// </summary>
        public string GetCompanyList(string UserCode, long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Runs synchronously and reads a single table.
                DataTable dtAnnouncements = objDBHelper.ExecuteDataTable("[API].[GetCompanyList]", paramCol, CommandType.StoredProcedure);
                // An empty result returns "" rather than an empty JSON array, so callers must
                // treat "" as no companies before parsing.
                if (dtAnnouncements.Rows.Count > 0)
                {
                    return (Newtonsoft.Json.JsonConvert.SerializeObject(dtAnnouncements));
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the parent masters available for one master, each with its master data entries.
        /// Table 0 holds the masters and Table 1 holds the data rows, linked by CompanyMasterCode
        /// text. An empty Table 0 gives an empty list.
        /// </summary>
        public async Task<List<ClsParentCompanyMaster>> GetParentCompanyMasterList(string UserCode, long DomainID, string CompanyMasterCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;
                param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CompanyMasterCode", CompanyMasterCode, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetParentCompanyMasterList]", paramCol, CommandType.StoredProcedure));
                var lstMaster = new List<ClsParentCompanyMaster>();

                // A reply whose Table 0 has no rows skips projection and returns the empty list
                // created above.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    lstMaster = (from Master in Result.Tables[0].AsEnumerable()
                                 select new ClsParentCompanyMaster
                                 {
                                     // CompanyMasterCode is read as a string here, and the child
                                     // match below compares those strings.
                                     companyMasterCode = Master.Field<string>("CompanyMasterCode"),
                                     companyMasterName = Master.Field<string>("CompanyMasterName"),
                                     isCompulsory = Master.Field<bool>("IsCompulsory"),
                                     sequence = Master.Field<int>("Sequence"),
                                     typeOfView = Master.Field<string>("TypeOfView"),
                                     companyMasterData = (from MasterData in Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("CompanyMasterCode") == Master.Field<string>("CompanyMasterCode"))
                                                          select new ClsParentCompanyMasterData
                                                          {
                                                              // Child rows are matched with C# string equality,
                                                              // which is ordinal and case-sensitive; a child row's
                                                              // code must match the parent's text exactly, so "ab"
                                                              // and "AB" do not pair.
                                                              companyMasterDataCode = MasterData.Field<string>("CompanyMasterDataCode"),
                                                              companyMasterDataName = MasterData.Field<string>("CompanyMasterDataName")
                                                          }).ToList()
                                 }).ToList();
                }
                // Each master's companyMasterData list is built during projection, so the returned
                // list is complete when handed back.
                return lstMaster;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The class holds only the configuration reference and builds each helper inside the
        /// method that uses it, so Dispose has nothing of its own to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
