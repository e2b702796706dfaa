/*
 * Reads and writes competency types, competencies, proficiencies, competency–proficiency mappings
 * and per-language names in SQL Server by calling stored procedures through MSSqlDBHelper. The
 * data methods share one pattern: fill a DBParameterCollection, build a new MSSqlDBHelper from the
 * stored IConfiguration, run the procedure on a thread-pool thread with Task.Run, then turn the
 * rows into entity lists or the scalar into a status string. AddModifyObjectLanguageMapping is the
 * one data method that runs synchronously. The three AddModify methods first save the main record,
 * then use the code the procedure returns as the key for each translation, which they write
 * through AddModifyObjectLanguageMapping on a second instance. Besides the configuration, the only
 * state is the public result field, which InsertCompetencyMappingDAL and AddProficiency overwrite
 * on every call.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Competency;
using Galravia.API.Entity.Admin.Shared;
namespace Galravia.API.DataAccessLayer.Admin.Competency
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Keeps no connection or helper between calls, since every method builds its own
    /// MSSqlDBHelper. Dispose is empty, so the using blocks around the nested instances in the
    /// AddModify methods only bound the scope of those instances.
    /// </summary>
    public class CompetencyDataAccessLayer : IDisposable
    {
        #region Private Variable

        /// <summary> 
        /// Property to hold Configuration object. 
        /// </summary> 
        private readonly IConfiguration _configuration;
        #endregion

        #region PublicVariable
        /// <summary>
        /// Public property to access result.
        /// </summary>
        public string result = "";
        #endregion

        #region Public Constructor

        /// <summary> 
        /// Operational constructor. 
        /// </summary> 
        public CompetencyDataAccessLayer(IConfiguration configuration)
        {

            // The configuration is kept exactly as given. This class never reads it itself; it
            // only passes it to each new MSSqlDBHelper and to the nested instances that write
            // translations.
            _configuration = configuration;
        }

        #endregion Public Constructor

        /// <summary>
        /// Description:This method fetches Master user.
        /// </summary>   

        public async Task<List<Competency_Master>> GetUserMasterData(long DomainId, string UserDomainIds, long UserID)
        {
            try
            {
                // The three values go to the procedure unchanged. UserDomainIds is a single
                // string, so a caller with several domain access ids must join them before the
                // call.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", DomainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@UserDomainAccessIDs", UserDomainIds, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Ref_User_Id", UserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                // A fresh helper is built from the stored configuration on every call. Nothing is
                // cached between calls, so the methods of one instance do not depend on each
                // other's order.
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // The procedure name here is a literal string, while most methods below take it
                // from a StoreProcedure member. ExecuteDataTable blocks, so Task.Run moves it onto
                // a thread-pool thread, and the await resumes once it completes.
                DataTable DsResult = await Task.Run(() => objDbHelper.ExecuteDataTable("SP_GetUserMasterForCompetencyMapping", ObJParameterCOl, CommandType.StoredProcedure));

                List<Competency_Master> lstResult = new List<Competency_Master>();

                // A null table or a table with zero rows returns an empty list, never null, so
                // callers can enumerate the result without a check.
                if (DsResult != null && DsResult.Rows.Count > 0)
                {
                    // Field<long> and Field<bool> throw on DBNull, so every row needs non-null
                    // Ref_UserMaster_ID and Selected. The Name column may be null because
                    // Field<string> returns null for DBNull.
                    var result = DsResult.AsEnumerable().Select(UserMasterRow => new Competency_Master
                    {
                        Ref_UserMaster_ID = UserMasterRow.Field<long>("Ref_UserMaster_ID"),
                        UserMaster_Name = UserMasterRow.Field<string>("Name"),
                        Selected = UserMasterRow.Field<bool>("Selected")

                    }).ToList();
                    lstResult.AddRange(result);
                }

                return lstResult;

            }
            catch { throw; }
        }

        #region InsertCompetencyMapping

        /// <summary>
        /// Description:This method Insert CompetencyMapping.
        /// </summary>   

        public async Task<string> InsertCompetencyMappingDAL(long DomainId, long UserID, string CompetencyIds)
        {
            try
            {
                // CompetencyIds is passed as one string under @Mster_Ids. Any list of ids must
                // already be joined by the caller in the form the procedure reads.
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", DomainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Ref_User_Id", UserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Mster_Ids", CompetencyIds, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // ToString is called on the scalar object itself. A null scalar therefore raises
                // inside the task, and the await rethrows it. The other scalar reads in this class
                // use Convert.ToString, which gives an empty string for null.
                string Result = await Task.Run(() => objDbHelper.ExecuteScalar(StoreProcedure.SP_InsertCompetencyMaster.ToString(), ObJParameterCOl, CommandType.StoredProcedure).ToString());
                // The public result field also keeps the value. The next call to this method or to
                // AddProficiency on the same instance replaces it, so the field only ever holds
                // the latest of those two calls.
                result = Result;
                return result;
            }
            catch { throw; }
        }
        #endregion
        #region AddModifyProficiency
        /// <summary>
        /// Description: This Method is used to Add or Modify Proficiency
        /// </summary>

        public async Task<string> AddModifyProficiency(string UserCode, ClsProficiencyDetails objProficiency)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // ProficiencyCode is sent as a string so that an empty value can mark a new
                // proficiency. The status check at the end of this method reads it the same way.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", objProficiency.DomainID, DbType.Int64);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyCode", objProficiency.CompetencyCode, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ProficiencyCode", objProficiency.ProficiencyCode, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ProficiencyName", objProficiency.ProficiencyName, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ProficiencyDescription", objProficiency.ProficiencyDescription, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@AliasName", objProficiency.AliasName, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@Sequence", objProficiency.Sequence, DbType.Int32);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@IsIdeal", objProficiency.IsIdeal, DbType.Boolean);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@IsActive", objProficiency.IsActive, DbType.Boolean);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString turns a null or DBNull scalar into "". ProficiencyCode is
                // therefore empty when the procedure returns nothing. Any non-empty value is
                // treated as the saved proficiency's code and becomes ObjectCodeOrID for each
                // translation.
                string ProficiencyCode = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.AddModifyProficiency.ToString()}]", paramCol, CommandType.StoredProcedure)));

                // Translations are written only after the main record is saved, because they need
                // its returned code. ForEach is called on objProficiency.multilingual directly, so
                // that list must be non-null whenever the returned code is non-empty.
                if (ProficiencyCode != "")
                {
                    // A second instance with the same configuration writes the translations. Its
                    // Dispose does nothing, so the using block only limits where the instance can
                    // be used.
                    using (CompetencyDataAccessLayer objDL = new CompetencyDataAccessLayer(_configuration))
                    {
                        // Entries are written one after another, each by its own synchronous call.
                        // DomainID comes from the proficiency, LanguageID, ObjectType, ObjectName
                        // and Description come from the entry, and ImageUrl is never set. The
                        // string each call returns is discarded. An exception stops the remaining
                        // entries and leaves this method through the catch below.
                        objProficiency.multilingual.ForEach(Objects =>
                        {
                            ClsObjectLanguageMapping objLang = new ClsObjectLanguageMapping();
                            objLang.DomainID = objProficiency.DomainID;
                            objLang.LanguageID = Objects.LanguageID;
                            objLang.ObjectType = Objects.ObjectType;
                            objLang.ObjectCodeOrID = Convert.ToString(ProficiencyCode);
                            objLang.ObjectName = Objects.ObjectName;
                            objLang.Description = Objects.Description;
                            objDL.AddModifyObjectLanguageMapping(UserCode, objLang);
                        });
                    }
                }

                // The status depends on both the returned code and the input code. With a
                // non-empty returned code, an input ProficiencyCode of "" gives PROFICIENCYADDED.
                // A non-empty input gives PROFICIENCYMODIFIED, and so does a null input, since
                // null != "". A returned "" gives PROFICIENCYEXISTS whatever the input.
                if (ProficiencyCode != "" && objProficiency.ProficiencyCode == "")
                {
                    return "PROFICIENCYADDED";
                }
                else if (ProficiencyCode != "" && objProficiency.ProficiencyCode != "")
                {
                    return "PROFICIENCYMODIFIED";
                }
                else { return "PROFICIENCYEXISTS"; }
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region GetProficiencyDetails
        /// <summary>
        /// Description: This Method is used to Fetch Proficiency Details
        /// </summary>

        public async Task<List<ClsProficiencyDetails>> GetProficiencyDetails(long DomainID, string UserCode, Guid? CompetencyCode, Guid? ProficiencyCode)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                // CompetencyCode and ProficiencyCode are nullable. Both are sent even when null,
                // so all filtering is left to the procedure.
                Param = new DataHelper.DBParameter("@CompetencyCode", CompetencyCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@ProficiencyCode", ProficiencyCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is used because two result sets are read. Each row of Tables[0]
                // becomes one ClsProficiencyDetails, and the rows of Tables[1] become the
                // translations attached to those items.
                DataSet Result = await Task.Run(() => objDbHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.GetProficiencyDetails.ToString()}]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsProficiencyDetails> responseData = new List<ClsProficiencyDetails>();

                // Only Tables.Count > 0 is tested, but the projection also reads Tables[1].
                // Whenever Tables[0] has rows, the procedure has to return the second result set
                // too.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // Sequence (int), IsIdeal and IsActive must be non-null, while the string
                    // columns may be null. Translations are matched by ordinal string equality
                    // between ObjectCodeOrID and the row's ProficiencyCode. All of Tables[1] is
                    // scanned for every row, so 20 proficiency rows and 60 translation rows mean
                    // 1,200 comparisons. Translation DomainID is left unset.
                    var proficiency = Result.Tables[0].AsEnumerable().Select(row => new ClsProficiencyDetails
                    {
                        CompetencyMappingCode = row.Field<string>("CompetencyMappingCode"),
                        CompetencyCode = row.Field<string>("Competency_Code"),
                        CompetencyName = row.Field<string>("Competency_Name"),
                        ProficiencyCode = row.Field<string>("ProficiencyCode"),
                        ProficiencyName = row.Field<string>("ProficiencyName"),
                        ProficiencyDescription = row.Field<string>("ProficiencyDescription"),
                        AliasName = row.Field<string>("AliasName"),
                        Sequence = row.Field<int>("Sequence"),
                        IsIdeal = row.Field<bool>("IsIdeal"),
                        IsActive = row.Field<bool>("IsActive"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == row.Field<string>("ProficiencyCode")).Select(Objects => new ClsObjectLanguageMapping
                        {
                            LanguageID = Objects.Field<long>("Ref_Language_ID"),
                            ObjectType = Objects.Field<string>("ObjectType"),
                            ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                            ObjectName = Objects.Field<string>("ObjectName"),
                            Description = Objects.Field<string>("Description")
                        }).ToList()
                    }).ToList();
                    responseData.AddRange(proficiency);
                }
                // With no rows, the method returns an empty list rather than null.
                return responseData;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region AddModifyObjectLanguageMapping
        /// <summary>
        /// Description: This Method is used to Add or Modify Object Language Mappings
        /// </summary>

        public string AddModifyObjectLanguageMapping(string UserCode, ClsObjectLanguageMapping ObjObjectLanguage)
        {
            try
            {
                // This method runs synchronously, with no Task.Run. The three AddModify methods
                // call it from inside their ForEach lambdas and ignore what it returns. It can
                // also be called on its own.
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", ObjObjectLanguage.DomainID, DbType.Int64);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Language_ID", ObjObjectLanguage.LanguageID, DbType.Int64);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ObjectType", ObjObjectLanguage.ObjectType, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ObjectCodeOrID", ObjObjectLanguage.ObjectCodeOrID, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@ObjectName", ObjObjectLanguage.ObjectName, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@Description", ObjObjectLanguage.Description, DbType.String);
                paramCol.Add(Param);
                // ImageUrl is sent from the mapping object. The three AddModify callers never
                // assign it, so their translations carry whatever a new ClsObjectLanguageMapping
                // holds.
                Param = new DataHelper.DBParameter("@ImageUrl", ObjObjectLanguage.ImageUrl, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Convert.ToString maps a null or DBNull scalar to "", so a caller never gets null
                // from this method.
                return Convert.ToString(objDBHelper.ExecuteScalar($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.AddModifyObjectLanguageMapping.ToString()}]", paramCol, CommandType.StoredProcedure));
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion

        #region GetCompetencyAndType
        /// <summary>
        /// Description: This Method is used to get Competency and Competency Type
        /// </summary>

        public async Task<ClsCompetencyAndType> GetCompetencyAndType(long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The result sets are read by position: Tables[0] holds competency types,
                // Tables[1] competencies and Tables[2] proficiencies. Reordering them in the
                // procedure would put the wrong columns into every mapping below.
                DataSet ResultData = await Task.Run(() => objDBHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.GetCompetencyAndType.ToString()}]", paramCol, CommandType.StoredProcedure));

                List<ClsCompetencies> responseList = new List<ClsCompetencies>();
                List<ClsCompetencyType> responseList2 = new List<ClsCompetencyType>();
                // When ResultData is null, responseData is returned without either list assigned.
                // Otherwise both lists are assigned, and either may be empty.
                ClsCompetencyAndType responseData = new ClsCompetencyAndType();
                if (ResultData != null)
                {
                    // With zero or one table, both lists are assigned empty. Past this test,
                    // Tables[2] is indexed directly, so the procedure has to return a third result
                    // set whenever it returns a second.
                    if (ResultData.Tables.Count > 1)
                    {
                        DataTable dtCompetencyTypes = ResultData.Tables[0];
                        DataTable dtCompetencies = ResultData.Tables[1];
                        DataTable dtProficiencies = ResultData.Tables[2];

                        // The competency list is built when either competencies or proficiencies
                        // have rows. Proficiencies appear only nested under a competency. If only
                        // the proficiency table has rows, the Select runs over zero competencies
                        // and adds nothing.
                        if (dtCompetencies.Rows.Count > 0 || dtProficiencies.Rows.Count > 0)
                        {
                            // A proficiency attaches to each competency whose CompetencyCode
                            // string equals its own. Example: competencies A and B with
                            // proficiency rows (A,p1), (A,p2) and (C,p3) give A the list p1,p2 and
                            // B an empty list, and p3 appears nowhere. The proficiency fields come
                            // from Proficiency_Code and Proficiency_Name.
                            var competencies = dtCompetencies.AsEnumerable().Select(competency => new ClsCompetencies
                            {
                                competencyCode = competency.Field<string>("CompetencyCode"),
                                competencyName = competency.Field<string>("Competency_Name"),
                                competencyTypeCode = competency.Field<string>("CompetencyTypeCode"),
                                proficiency = dtProficiencies.AsEnumerable().Where(x => x.Field<string>("CompetencyCode") == competency.Field<string>("CompetencyCode")).Select(proficiency => new ClsProficiencies
                                {
                                    proficiencyCode = proficiency.Field<string>("Proficiency_Code"),
                                    proficiencyName = proficiency.Field<string>("Proficiency_Name"),
                                }).ToList()
                            }).ToList();
                            responseList.AddRange(competencies);
                        }
                        // Competency types are filled from their own table whatever the competency
                        // table holds.
                        if (dtCompetencyTypes.Rows.Count > 0)
                        {
                            var competencyTypes = dtCompetencyTypes.AsEnumerable().Select(competency => new ClsCompetencyType
                            {
                                competencyTypeCode = competency.Field<string>("CompetencyTypeCode"),
                                competencyTypeName = competency.Field<string>("Competency_Type"),
                            }).ToList();
                            responseList2.AddRange(competencyTypes);

                        }
                    }
                    responseData.competency = responseList;
                    responseData.competencyType = responseList2;
                }
                return responseData;
            }
            catch { throw; }
        }
        #endregion
        #region AddModifyCompetencyType
        /// <summary>
        /// Description: This Method is used to Add or Modify Competency Type
        /// </summary>

        public async Task<string> AddModifyCompetencyType(string UserCode, ClsCompetencyTypeDetails objCompetency)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", objCompetency.DomainID, DbType.Int64);
                paramCol.Add(Param);
                // An empty CompetencyTypeCode marks a new type. The status check at the end of the
                // method relies on that.
                Param = new DataHelper.DBParameter("@CompetencyTypeCode", objCompetency.CompetencyTypeCode, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyType", objCompetency.CompetencyType, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyTypeColor", objCompetency.CompetencyTypeColor, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyTypeDescription", objCompetency.CompetencyTypeDescription, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@IsActive", objCompetency.IsActive, DbType.Boolean);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // This procedure signals a duplicate by returning the literal "EXISTS". Any other
                // value, including "" from a null scalar, is taken as the type's code.
                string CompetencyCode = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.AddModifyCompetencyType.ToString()}]", paramCol, CommandType.StoredProcedure)));

                // Translations are skipped only when multilingual is null or the result is
                // "EXISTS". An empty result is not tested here, unlike in AddModifyProficiency.
                if (objCompetency.multilingual != null && CompetencyCode != "EXISTS")
                {
                    using (CompetencyDataAccessLayer objDL = new CompetencyDataAccessLayer(_configuration))
                    {
                        objCompetency.multilingual.ForEach(Objects =>
                        {
                            ClsObjectLanguageMapping objLang = new ClsObjectLanguageMapping();
                            objLang.DomainID = objCompetency.DomainID;
                            objLang.LanguageID = Objects.LanguageID;
                            objLang.ObjectType = Objects.ObjectType;
                            objLang.ObjectCodeOrID = Convert.ToString(CompetencyCode);
                            objLang.ObjectName = Objects.ObjectName;
                            objLang.Description = Objects.Description;
                            objDL.AddModifyObjectLanguageMapping(UserCode, objLang);
                        });
                    }
                }

                // An input code of "" with any result but "EXISTS" gives COMPETENCYTYPEADDED. A
                // non-empty or null input code gives COMPETENCYTYPEMODIFIED. A result of "EXISTS"
                // gives COMPETENCYTYPEEXISTS. A result of "" still reaches one of the first two
                // branches.
                if (CompetencyCode != "EXISTS" && objCompetency.CompetencyTypeCode == "")
                {
                    return "COMPETENCYTYPEADDED";
                }
                else if (CompetencyCode != "EXISTS" && objCompetency.CompetencyTypeCode != "")
                {
                    return "COMPETENCYTYPEMODIFIED";
                }
                else { return "COMPETENCYTYPEEXISTS"; }
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region GetCompetencyTypeDetails
        /// <summary>
        /// Description: This Method is used to Fetch Competency Type Details
        /// </summary>

        public async Task<List<ClsCompetencyTypeDetails>> GetCompetencyTypeDetails(long DomainID, string UserCode, Guid? CompetencyTypeCode)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyTypeCode", CompetencyTypeCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // Two result sets, shaped as in GetProficiencyDetails: Tables[0] holds the type
                // rows and Tables[1] holds translation rows keyed by ObjectCodeOrID.
                DataSet Result = await Task.Run(() => objDbHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.GetCompetencyTypeDetails.ToString()}]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsCompetencyTypeDetails> responseData = new List<ClsCompetencyTypeDetails>();

                // As in GetProficiencyDetails, a non-empty Tables[0] requires Tables[1] to exist,
                // because the projection reads it for every row.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // The Description and Color columns fill CompetencyTypeDescription and
                    // CompetencyTypeColor, and IsActive must be non-null. Translations are the
                    // Tables[1] rows whose ObjectCodeOrID equals the row's CompetencyTypeCode,
                    // found by a full scan per row.
                    var competencyType = Result.Tables[0].AsEnumerable().Select(row => new ClsCompetencyTypeDetails
                    {
                        CompetencyTypeCode = row.Field<string>("CompetencyTypeCode"),
                        CompetencyType = row.Field<string>("Competency_Type"),
                        CompetencyTypeDescription = row.Field<string>("Description"),
                        CompetencyTypeColor = row.Field<string>("Color"),
                        IsActive = row.Field<bool>("IsActive"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == row.Field<string>("CompetencyTypeCode")).Select(Objects => new ClsObjectLanguageMapping
                        {
                            LanguageID = Objects.Field<long>("Ref_Language_ID"),
                            ObjectType = Objects.Field<string>("ObjectType"),
                            ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                            ObjectName = Objects.Field<string>("ObjectName"),
                            Description = Objects.Field<string>("Description")
                        }).ToList()
                    }).ToList();
                    responseData.AddRange(competencyType);
                }
                return responseData;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region AddModifyCompetency
        /// <summary>
        /// Description: This Method is used to Add or Modify Competency
        /// </summary>

        public async Task<string> AddModifyCompetency(string UserCode, ClsCompetencyDetails objCompetency)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", objCompetency.DomainID, DbType.Int64);
                paramCol.Add(Param);
                // CompetencyTypeCode is sent as DbType.Guid, while CompetencyCode is sent as a
                // string. An empty CompetencyCode can then mark a new competency, which the status
                // check below relies on.
                Param = new DataHelper.DBParameter("@CompetencyTypeCode", objCompetency.CompetencyTypeCode, DbType.Guid);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyCode", objCompetency.CompetencyCode, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyName", objCompetency.CompetencyName, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyDescription", objCompetency.CompetencyDescription, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@IsActive", objCompetency.IsActive, DbType.Boolean);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Same "EXISTS" convention as AddModifyCompetencyType. Convert.ToString turns a
                // null or DBNull scalar into "", which the condition below then excludes.
                string CompetencyCode = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.AddModifyCompetency.ToString()}]", paramCol, CommandType.StoredProcedure)));

                // Translations are written whenever the returned code is non-empty and is not
                // "EXISTS".
                // multilingual must not be null.
                if (CompetencyCode != "" && CompetencyCode != "EXISTS")
                {
                    // A second instance with the same configuration writes each translation
                    // synchronously, using the returned code as ObjectCodeOrID. The returned
                    // strings are ignored.
                    using (CompetencyDataAccessLayer objDL = new CompetencyDataAccessLayer(_configuration))
                    {
                        objCompetency.multilingual.ForEach(Objects =>
                        {
                            ClsObjectLanguageMapping objLang = new ClsObjectLanguageMapping();
                            objLang.DomainID = objCompetency.DomainID;
                            objLang.LanguageID = Objects.LanguageID;
                            objLang.ObjectType = Objects.ObjectType;
                            objLang.ObjectCodeOrID = Convert.ToString(CompetencyCode);
                            objLang.ObjectName = Objects.ObjectName;
                            objLang.Description = Objects.Description;
                            objDL.AddModifyObjectLanguageMapping(UserCode, objLang);
                        });
                    }
                }

                // Only the literal "EXISTS" yields COMPETENCYEXISTS. For example, a result of ""
                // with an input code of "" reaches the first branch and returns COMPETENCYADDED. A
                // non-empty or null input code returns COMPETENCYMODIFIED.
                if (CompetencyCode != "EXISTS" && objCompetency.CompetencyCode == "")
                {
                    return "COMPETENCYADDED";
                }
                else if (CompetencyCode != "EXISTS" && objCompetency.CompetencyCode != "")
                {
                    return "COMPETENCYMODIFIED";
                }
                else { return "COMPETENCYEXISTS"; }
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region GetCompetencyDetails
        /// <summary>
        /// Description: This Method is used to Fetch Competency Details
        /// </summary>

        public async Task<List<ClsCompetencyDetails>> GetCompetencyDetails(long DomainID, string UserCode, Guid? CompetencyCode)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@CompetencyCode", CompetencyCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);
                // Tables[0] holds competency rows and Tables[1] holds translation rows. The second
                // set is needed whenever the first has rows.
                DataSet Result = await Task.Run(() => objDbHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.GetCompetencyDetails.ToString()}]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsCompetencyDetails> responseData = new List<ClsCompetencyDetails>();

                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // Competency_Type_Code is read as a non-nullable Guid, so it must be non-null
                    // in every row, as must IsActive. Translations are the Tables[1] rows whose
                    // ObjectCodeOrID equals the row's CompetencyCode string.
                    var competency = Result.Tables[0].AsEnumerable().Select(row => new ClsCompetencyDetails
                    {
                        CompetencyTypeCode = row.Field<Guid>("Competency_Type_Code"),
                        CompetencyType = row.Field<string>("Competency_Type"),
                        CompetencyCode = row.Field<string>("CompetencyCode"),
                        CompetencyName = row.Field<string>("CompetencyName"),
                        CompetencyDescription = row.Field<string>("CompetencyDescription"),
                        IsActive = row.Field<bool>("IsActive"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == row.Field<string>("CompetencyCode")).Select(Objects => new ClsObjectLanguageMapping
                        {
                            LanguageID = Objects.Field<long>("Ref_Language_ID"),
                            ObjectType = Objects.Field<string>("ObjectType"),
                            ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                            ObjectName = Objects.Field<string>("ObjectName"),
                            Description = Objects.Field<string>("Description")
                        }).ToList()
                    }).ToList();
                    responseData.AddRange(competency);
                }
                return responseData;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region ManageProficiency
        /// <summary>
        /// Description: This Method is used to Manage Proficiency
        /// </summary>

        public async Task<List<ClsManageCompetency>> ManageProficiency(string UserCode, ClsManageCompetency ObjProficiency)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", ObjProficiency.DomainID, DbType.Int64);
                paramCol.Add(Param);
                // CPCodes carries all the target codes as one string and Action names the
                // operation. Both are passed through unchanged, so the caller must use the form
                // the procedure reads.
                Param = new DataHelper.DBParameter("@CPCodes", ObjProficiency.CPCodes, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@Action", ObjProficiency.Action, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Each result row reports one item. Its Name column goes into CPCodes and its
                // Response column into Response, so the returned ClsManageCompetency objects reuse
                // the request type as per-item status records.
                DataSet ResultData = await Task.Run(() => objDBHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.ManageProficiency.ToString()}]", paramCol, CommandType.StoredProcedure));
                List<ClsManageCompetency> responseData = new List<ClsManageCompetency>();

                if (ResultData != null)
                {
                    // A null data set, a data set with no tables, or an empty first table all
                    // return an empty list.
                    if (ResultData.Tables.Count > 0 && ResultData.Tables[0].Rows.Count > 0)
                    {
                        var lisResult = ResultData.Tables[0].AsEnumerable().Select(row => new ClsManageCompetency
                        {
                            CPCodes = row.Field<string>("Name"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                        responseData.AddRange(lisResult);
                    }
                }
                return responseData;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region ManageCompetency
        /// <summary>
        /// Description: This Method is used to Manage Competency
        /// </summary>

        public async Task<List<ClsManageCompetency>> ManageCompetency(string UserCode, ClsManageCompetency objCompetency)
        {
            try
            {
                // Uses the same parameters and result shape as ManageProficiency; only the
                // procedure differs. C# picks this overload when a ClsManageCompetency is passed
                // and the Hashtable overload when a char action is passed.
                DBParameterCollection paramCol = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@DomainID", objCompetency.DomainID, DbType.Int64);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@CPCodes", objCompetency.CPCodes, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@Action", objCompetency.Action, DbType.String);
                paramCol.Add(Param);
                Param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet ResultData = await Task.Run(() => objDBHelper.ExecuteDataSet($"[{StoreProcedure.API.ToString()}].[{StoreProcedure.ManageCompetency.ToString()}]", paramCol, CommandType.StoredProcedure));
                List<ClsManageCompetency> responseData = new List<ClsManageCompetency>();

                if (ResultData != null)
                {
                    if (ResultData.Tables.Count > 0 && ResultData.Tables[0].Rows.Count > 0)
                    {
                        var lisResult = ResultData.Tables[0].AsEnumerable().Select(row => new ClsManageCompetency
                        {
                            CPCodes = row.Field<string>("Name"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                        responseData.AddRange(lisResult);
                    }
                }
                return responseData;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion

        #region AddProficiency
        /// <summary>
        /// This method adds a new proficiency
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<string> AddProficiency(ProficiencyMaster obj)
        {
            try
            {

                DBParameterCollection ObJParameterCOl = new DBParameterCollection();

                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", Convert.ToInt64(obj.Ref_Domain_ID), DbType.Int64);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Proficiency_Name", obj.Proficiency_Name, DbType.String);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Alias_Name", obj.Alias_Name, DbType.String);
                ObJParameterCOl.Add(Param);


                Param = new DataHelper.DBParameter("@Description", obj.Proficiency_Description, DbType.String);
                ObJParameterCOl.Add(Param);

                // Sequence is sent as Int64 here to USP_GEN_PROFICIENCY_CRUD. AddModifyProficiency
                // sends its Sequence as Int32 to a different procedure.
                Param = new DataHelper.DBParameter("@Sequence", obj.Sequence, DbType.Int64);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@Is_Active", obj.Is_Active, DbType.Boolean);
                ObJParameterCOl.Add(Param);

                Param = new DataHelper.DBParameter("@User_Name", obj.User_Name, DbType.String);
                ObJParameterCOl.Add(Param);


                // This method always sends the task code "I". GetProficiencies calls the same
                // procedure with "S", so the task code is what separates the two paths.
                Param = new DataHelper.DBParameter("@Task", "I", DbType.String);
                ObJParameterCOl.Add(Param);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                object proficiencyResult = await Task.Run(() => objDBHelper.ExecuteScalar(StoreProcedure.USP_GEN_PROFICIENCY_CRUD.ToString(), ObJParameterCOl, CommandType.StoredProcedure));
                // Convert.ToString gives "" for a null scalar. The text is also stored in the
                // public result field, which InsertCompetencyMappingDAL writes as well.
                result = Convert.ToString(proficiencyResult);
                return result;
            }

            catch (Exception )
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the helper's failure unchanged.
                throw;
            }
        }
        #endregion
        #region Retrieve Competencies
        /// <summary>
        /// Description: This Method is used to get Competencies
        /// </summary>
        public async Task<List<CompetencyMaster>> getCompetencies(long Ref_Domain_ID, Guid? competencyCode = null, bool? GetList = false)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // The char 'S' is passed under DbType.String. ManageCompetency sends its own
                // action char, 'I', 'U' or 'D', to the same USP_GEN_COMPETENCY_CRUD procedure.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Action", 'S', DbType.String);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Competency_Code", competencyCode, DbType.Guid);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                ObJParameterCOl.Add(Param);
                // GetList defaults to false but is nullable, so a caller may also send null.
                // competencyCode defaults to null, so the plain call getCompetencies(domain) sends
                // no code and GetList false.
                Param = new DataHelper.DBParameter("@GetList", GetList, DbType.Boolean);
                ObJParameterCOl.Add(Param);

                
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable DsResult = await Task.Run(() => objDBHelper.ExecuteDataTable(StoreProcedure.USP_GEN_COMPETENCY_CRUD.ToString(), ObJParameterCOl, CommandType.StoredProcedure));

                List<CompetencyMaster> lstResult = new List<CompetencyMaster>();
                
                if (DsResult != null && DsResult.Rows.Count > 0)
                {
                       // The Competency_Type column holds a Guid and fills Competency_Type_Code,
                       // while the Type column fills the readable Competency_Type. Code,
                       // Competency_Type and Is_Active must be non-null in every row.
                       var result = DsResult.AsEnumerable().Select(row => new CompetencyMaster
                       {
                           Competency_Name = row.Field<string>("Name"),
                           Competency_Code = row.Field<Guid>("Code"),
                           Competency_Type = row.Field<string>("Type"),
                           Competency_Type_Code = row.Field<Guid>("Competency_Type"),
                           Competency_Description = row.Field<string>("Description"),
                           Is_Active = row.Field<bool>("Is_Active")
                       }).ToList();
                    lstResult.AddRange(result);
                }
                return lstResult;
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region GetCompetencyProficiencyMappingDataDAL
        /// <summary>
        /// Description: This Method is used to fetch CompetencyProficiencyMappingData
        /// </summary>
        public async Task<IList<CompetencyProficiencyMapping>> GetCompetencyProficiencyMappingDataDAL(CompetencyProficiencyMapping objDTO)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // Only Ref_Domain_ID is read from objDTO; its other fields have no effect on this
                // call.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", objDTO.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                // SP_CompetencyProficiencyMapping serves five methods, each with a fixed @TASK:
                // "S" here, "I" for Save, "D" for Delete, "U" for Update and "F" for Fetch.
                Param = new DataHelper.DBParameter("@TASK", "S", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable DsResult = await Task.Run(() => objDBHelper.ExecuteDataTable(StoreProcedure.SP_CompetencyProficiencyMapping.ToString(), ObJParameterCOl, CommandType.StoredProcedure));

                List<CompetencyProficiencyMapping> lstResult = new List<CompetencyProficiencyMapping>();

                if (DsResult != null && DsResult.Rows.Count > 0)
                {
                    // These rows carry competency and proficiency names rather than their codes.
                    // Only CP_Mapping_Code identifies each mapping, and it, Is_Ideal and Is_Active
                    // must be non-null.
                    var result = DsResult.AsEnumerable().Select(row => new CompetencyProficiencyMapping
                    {

                        CP_Mapping_Code = row.Field<System.Guid>("CP_Mapping_Code"),
                        Competency_Name = row.Field<string>("Competency_Name"),
                        Proficiency_Name = row.Field<string>("Proficiency_Name"),
                        Proficiency_Description = row.Field<string>("Description"),
                        Is_Ideal = row.Field<bool>("Is_Ideal"),
                        Is_Active = row.Field<bool>("Is_Active"),
                    }).ToList();
                    lstResult.AddRange(result);
                }
                return lstResult;

            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Description: This Method is used to get Proficiencies
        /// </summary>
        public async Task<IList<ProficiencyMaster>> GetProficiencies(ProficiencyMaster obj)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", obj.Ref_Domain_ID, DbType.Int64);
                ObJParameterCOl.Add(Param);
                // Proficiency_Code and GetList from obj are sent as given, along with the fixed
                // task "S". The other fields of obj are not sent.
                Param = new DataHelper.DBParameter("@Proficiency_Code", obj.Proficiency_Code, DbType.Guid);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Task", "S", DbType.String);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@GetList", obj.GetList, DbType.Boolean);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable DsResult = await Task.Run(() => objDBHelper.ExecuteDataTable(StoreProcedure.USP_GEN_PROFICIENCY_CRUD.ToString(), ObJParameterCOl, CommandType.StoredProcedure));

                List<ProficiencyMaster> lstResult = new List<ProficiencyMaster>();

                if (DsResult != null && DsResult.Rows.Count > 0)
                {
                    // Sequence is read as Int64?, so a DBNull column becomes null instead of
                    // throwing. Proficiency_Code and Is_Active must still be non-null.
                    var result = DsResult.AsEnumerable().Select(row => new ProficiencyMaster
                    {
                        Proficiency_Code = row.Field<System.Guid>("Proficiency_Code"),
                        Proficiency_Name = row.Field<string>("Proficiency_Name"),
                        Proficiency_Description = row.Field<string>("Description"),
                        Alias_Name = row.Field<string>("Alias_Name"),
                        Is_Active = row.Field<bool>("Is_Active"),
                        Sequence = row.Field<System.Int64?>("Sequence")
                    }).ToList();
                    lstResult.AddRange(result);
                }
                return lstResult;
            }
            catch (Exception )
            {
                throw;
            }
        }

        #region SaveCompetencyProficiencyMappingDataDAL
        /// <summary>
        /// Description: This Method is used to save CompetencyProficiencyMappingData
        /// </summary>
        public async Task<string> SaveCompetencyProficiencyMappingDataDAL(CompetencyProficiencyMapping objDTO)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // The two codes are sent together with description, ideal flag, domain, user name
                // and active flag. No mapping code is sent;
                // UpdateCompetencyProficiencyMappingDataDAL is the method that identifies a row by
                // @CP_Mapping_Code.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Competency_Code", objDTO.Competency_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Proficiency_Code", objDTO.Proficiency_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Proficiency_Description", objDTO.Proficiency_Description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@IsIdeal", objDTO.Is_Ideal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Domain_ID", objDTO.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@User_Name", objDTO.User_Name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Is_Active", objDTO.Is_Active, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@TASK", "I", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                object obj = await Task.Run(() => objDBHelper.ExecuteScalar(StoreProcedure.SP_CompetencyProficiencyMapping.ToString(), ObJParameterCOl, CommandType.StoredProcedure));
                // The scalar comes back as text, and Convert.ToString gives "" when the procedure
                // returns nothing.
                return Convert.ToString(obj);
            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion

        #region DeleteCompetencyProficiencyMappingDataDAL
        /// <summary>
        /// Description: This Method is used to delete CompetencyProficiencyMappingData
        /// </summary>
        public async Task<string> DeleteCompetencyProficiencyMappingDataDAL(CompetencyProficiencyMapping objDTO)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Ref_Domain_ID", objDTO.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                // CP_Mapping_Codes is sent as one string, passed through unchanged, next to the
                // domain and user name.
                Param = new DataHelper.DBParameter("@CP_Mapping_Codes", objDTO.CP_Mapping_Codes, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@User_Name", objDTO.User_Name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@TASK", "D", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                object obj = await Task.Run(() => objDBHelper.ExecuteScalar(StoreProcedure.SP_CompetencyProficiencyMapping.ToString(), ObJParameterCOl, CommandType.StoredProcedure));
                // The delete result comes back as text, "" when the scalar is null or DBNull.
                return Convert.ToString(obj);
            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion

        #region UpdateCompetencyProficiencyMappingDataDAL
        /// <summary>
        /// Description: This Method is used to update CompetencyProficiencyMappingData
        /// </summary>
        public async Task<string> UpdateCompetencyProficiencyMappingDataDAL(CompetencyProficiencyMapping objDTO)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Competency_Code", objDTO.Competency_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Proficiency_Code", objDTO.Proficiency_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Proficiency_Description", objDTO.Proficiency_Description, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@IsIdeal", objDTO.Is_Ideal, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Domain_ID", objDTO.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Is_Active", objDTO.Is_Active, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@User_Name", objDTO.User_Name, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                // The update sends every field that Save sends, plus @CP_Mapping_Code to name the
                // row, under task "U".
                Param = new DataHelper.DBParameter("@CP_Mapping_Code", objDTO.CP_Mapping_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@TASK", "U", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                object obj = await Task.Run(() => objDBHelper.ExecuteScalar(StoreProcedure.SP_CompetencyProficiencyMapping.ToString(), ObJParameterCOl, CommandType.StoredProcedure));
                return Convert.ToString(obj);
            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion

       
        #region FetchCompetencyProficiencyMappingDataDAL
        /// <summary>
        /// Description: This Method is used to fetch by Primary Key CompetencyProficiencyMappingData
        /// </summary>
        public async Task<IList<CompetencyProficiencyMapping>> FetchCompetencyProficiencyMappingDataDAL(CompetencyProficiencyMapping objDTO)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // Looks up one mapping by CP_Mapping_Code within the domain under task "F". The
                // result is still a list, and it is empty when no row comes back.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@CP_Mapping_Code", objDTO.CP_Mapping_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Domain_ID", objDTO.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);
                Param = new DataHelper.DBParameter("@TASK", "F", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(Param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable DsResult = await Task.Run(() => objDBHelper.ExecuteDataTable(StoreProcedure.SP_CompetencyProficiencyMapping.ToString(), ObJParameterCOl, CommandType.StoredProcedure));

                List<CompetencyProficiencyMapping> lstResult = new List<CompetencyProficiencyMapping>();

                if (DsResult != null && DsResult.Rows.Count > 0)
                {
                    // Unlike the "S" read, this maps Competency_Code and Proficiency_Code rather
                    // than names. All three Guid columns and both bool columns must be non-null.
                    var result = DsResult.AsEnumerable().Select(row => new CompetencyProficiencyMapping
                    {

                        CP_Mapping_Code = row.Field<Guid>("CP_Mapping_Code"),
                        Competency_Code = row.Field<Guid>("Competency_Code"),
                        Proficiency_Code = row.Field<Guid>("Proficiency_Code"),
                        Proficiency_Description = row.Field<string>("Description"),
                        Is_Ideal = row.Field<bool>("Is_Ideal"),
                        Is_Active = row.Field<bool>("Is_Active"),
                    }).ToList();
                    lstResult.AddRange(result);
                }
                return lstResult;
            }
            catch (Exception )
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Description: This Method is used to Create Update and Delete Competency
        /// </summary>
        public async Task<Hashtable> ManageCompetency(string userName, char sqlAction, long Ref_Domain_ID, string competencyName = null, System.Guid? competencyTypeCode = null, string description = null, bool? Is_Active = null, Guid? competencyCode = null, string DeleteCompetency = null)
        {
            try
            {
                // The Hashtable starts empty and stays empty unless the first result row reports
                // SUCCESS, so callers must check for the Message key before reading it.
                Hashtable ht = new Hashtable();
                
                DBParameterCollection lstParameters = new DBParameterCollection();
                // Action, domain and user name are sent for every action letter. The switch below
                // adds only the parameters specific to each action.
                DataHelper.DBParameter Param = new DataHelper.DBParameter("@Action", sqlAction, DbType.String);
                lstParameters.Add(Param);
                Param = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                lstParameters.Add(Param);
                Param = new DataHelper.DBParameter("@UserName", userName, DbType.String);
                lstParameters.Add(Param);

                // Any letter other than 'I', 'U' or 'D', such as 'S', adds nothing more. The
                // procedure is then called with only the three common parameters.
                switch (sqlAction)
                {
                    // 'I' sends the type code, name, description and active flag, with no
                    // competency code.
                    case 'I':
                        Param = new DataHelper.DBParameter("@Competency_Type_Code", competencyTypeCode, DbType.Guid);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Competency_Name", competencyName, DbType.String);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Description", description, DbType.String);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Is_Active", Is_Active, DbType.Boolean);
                        lstParameters.Add(Param);
                        break;
                    // 'U' sends the same fields as 'I' plus the competency code that names the row
                    // being changed.
                    case 'U':
                        Param = new DataHelper.DBParameter("@Competency_Code", competencyCode, DbType.Guid);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Competency_Type_Code", competencyTypeCode, DbType.Guid);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Competency_Name", competencyName, DbType.String);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Description", description, DbType.String);
                        lstParameters.Add(Param);
                        Param = new DataHelper.DBParameter("@Is_Active", Is_Active, DbType.Boolean);
                        lstParameters.Add(Param);
                        break;
                    // 'D' sends only DeleteCompetency, a string passed through unchanged.
                    case 'D':
                        Param = new DataHelper.DBParameter("@DeleteCompetency", DeleteCompetency, DbType.String);
                        lstParameters.Add(Param);
                        break;

                }
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // This is the same procedure getCompetencies reads with action 'S'. A DataTable is
                // requested so the Response, Message and Code columns of the first row can be
                // read.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable(StoreProcedure.USP_GEN_COMPETENCY_CRUD.ToString(), lstParameters, CommandType.StoredProcedure));

                if (dt != null)
                {
                    // A non-null table must have at least one row here, because row 0 is indexed
                    // directly. Response must equal "SUCCESS" exactly, compared ordinally and
                    // case-sensitively. The Code column is stored under the key
                    // "CompetencyTyeCode", and callers must use that exact spelling.
                    if (Convert.ToString(dt.Rows[0]["Response"]) == "SUCCESS")
                    {
                        ht.Add("Message", Convert.ToString(dt.Rows[0]["Message"]));
                        ht.Add("CompetencyTyeCode", Convert.ToString(dt.Rows[0]["Code"]));
                    }
                }
                // The same empty-or-two-key table is returned for every action letter. Only the
                // procedure's response decides whether the two keys are present.
                return ht;
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Holds nothing that needs releasing. Implementing IDisposable lets the AddModify methods
        /// wrap their nested instances in using blocks.
        /// </summary>
        public void Dispose() { }
    }
}
