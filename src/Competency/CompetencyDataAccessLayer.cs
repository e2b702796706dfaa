/*
 * Saves and loads a user's competency proficiency ratings through SQL Server stored procedures run
 * by MSSqlDBHelper, which is built from the stored configuration on each call. The save path runs
 * one procedure call per competency that has a self rating, mixing values shared by the whole
 * assessment with values for that competency. The load path runs one procedure that returns two
 * tables, competency rows paired with proficiency levels and competency types, and reshapes them
 * into one ClsUserCompetencies with nested lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Competency;

namespace Galravia.API.DataAccessLayer.Competency
{
    public class CompetencyDataAccessLayer : IDisposable
    {
        private IConfiguration? _configuration;
        public CompetencyDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        /// <summary>
        /// There is no await, so the whole loop runs synchronously before the returned task
        /// completes. Competencies without Self_Proficiency_Code are skipped. Result is overwritten
        /// by each call, so it holds the scalar from the last saved competency, or stays empty when
        /// none has a self rating. For example, with three competencies where the second is
        /// unrated, there are two calls and the third one's result is returned.
        /// </summary>
        public async Task<string> AddModifyUserCompetencyProficiency(string UserCode, ClsUserCompetencies ObjCompetencies)
        {
            try
            {
                string Result = string.Empty;
                ObjCompetencies.Competencies.ForEach(Competency =>
                {
                    if (Competency.Self_Proficiency_Code.HasValue)
                    {
                        DBParameterCollection ObjParameterCol = new();
                        // Domain, UCMM, MCMM, stage, comments and user code come from the shared
                        // object and repeat unchanged in every call; the other six parameters come
                        // from the current competency.
                        DBParameter objPar = new("@Ref_Domain_ID", ObjCompetencies.Ref_Domain_ID, DbType.Int64);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@UCMMCode", ObjCompetencies.UCMM_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@MCMMCode", ObjCompetencies.MCMM_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@StageCode", ObjCompetencies.StageCode, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@CompetencyCode", Competency.Competency_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@SelfProficiencyCode", Competency.Self_Proficiency_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@ManagerProficiencyCode", Competency.Manager_Proficiency_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@ExpectedProficiencyCode", Competency.Expected_Proficiency_Code, DbType.Guid);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@ManagerFeedback", Competency.Manager_Feedback, DbType.String);
                        ObjParameterCol.Add(objPar);
                        // IsAgreed is sent as a string; the load path fills it with
                        // Convert.ToString of a bool, so it round-trips as "True" or "False".
                        objPar = new("@IsAgreed", Competency.IsAgreed, DbType.String);
                        ObjParameterCol.Add(objPar);

                        objPar = new("@Comments", ObjCompetencies.Comments, DbType.String);
                        ObjParameterCol.Add(objPar);
                        objPar = new("@UserCode", UserCode, DbType.String);
                        ObjParameterCol.Add(objPar);

                        // A new helper is built for every saved competency. An exception from any
                        // call ends the loop and reaches the caller through the rethrow below.
                        var objDbHelper = new MSSqlDBHelper(_configuration);
                        Result = Convert.ToString(objDbHelper.ExecuteScalar("[API].[AddModifyUserCompetencyProficiency]", ObjParameterCol, CommandType.StoredProcedure));

                    }
                });

                return Result;
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        public async Task<ClsUserCompetencies> GetUserCompetencyProficiencyList(long DomainID, string UserCode, Guid UCMMCode)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new();
                DBParameter objPar = new("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objPar);
                objPar = new("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objPar);
                objPar = new("@UCMMCode", UCMMCode, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(objPar);

                var objDbHelper = new MSSqlDBHelper(_configuration);
                // The blocking data set call runs on a thread-pool thread, so awaiting callers are
                // not held up while the database works.
                var Result = await Task.Run(() => objDbHelper.ExecuteDataSet("[API].[GetUserCompetencyProficiencyList]", ObJParameterCOl, CommandType.StoredProcedure));

                ClsUserCompetencies objCompetencies = new ClsUserCompetencies();
                List<ClsUserCompetency> objCompList = new List<ClsUserCompetency>();
                List<ClsUserCompetencyType> objtypeList = new List<ClsUserCompetencyType>();
                ClsUserCompetency objcompetency = new();
                if (Result != null && Result.Tables.Count > 0)
                {
                    // Field reads of non-nullable Guid, long, int and bool throw when the column
                    // holds DBNull, so only the self and manager proficiency codes may be null in
                    // table 0.
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        // Table 0 has one row per competency and proficiency level pair. For each
                        // row, every table 0 row with the same Competency_Code becomes that
                        // competency's Proficiencies; then only rows with a nonzero IsBreak are
                        // kept, and each kept row yields one competency. For example, rows A/P1
                        // with IsBreak 1 and A/P2, A/P3 with IsBreak 0 give a single competency A
                        // that holds P1, P2 and P3. The inner scan repeats for every row, so the
                        // work grows with the square of the row count.
                        var Competency = Result.Tables[0].AsEnumerable().Select(row => new ClsUserCompetency
                        {
                            Competency_Code = row.Field<Guid>("Competency_Code"),
                            Type_Code = row.Field<Guid>("Type_Code"),
                            Color = row.Field<string>("Color")!,
                            Name = row.Field<string>("Name")!,
                            Self_Proficiency_Code = row.Field<Guid?>("Self_Proficiency_Code"),
                            Manager_Proficiency_Code = row.Field<Guid?>("Manager_Proficiency_Code"),
                            Expected_Proficiency_Code = row.Field<Guid>("Expected_Proficiency_Code"),
                            Manager_Feedback = row.Field<string>("Feedback")!,
                            IsBreak = row.Field<long>("IsBreak"),
                            IsAgreed = Convert.ToString(row.Field<bool>("IsAgreed")),
                            Is_Rejected = row.Field<bool>("Is_Rejected"),
                            TotalObjects = row.Field<int>("TotalObjects"),
                            Proficiencies = Result.Tables[0].AsEnumerable().Select(t1 => new ClsUserProficiency
                            {
                                Competency_Code = t1.Field<Guid>("Competency_Code"),
                                Proficiency_Code = t1.Field<Guid>("Proficiency_Code"),
                                Name = t1.Field<string>("Proficiency_Name")!,
                                Definition = t1.Field<string>("Definition")!,
                                Image = t1.Field<string>("Image")!,
                                Sequence = t1.Field<long>("Sequence"),
                            })
                         .Where(x => x.Competency_Code == (row.Field<Guid>("Competency_Code")))
                         .ToList()


                        })
                        .Where(x => x.IsBreak != 0)
                        .ToList();

                        objCompList.AddRange(Competency);
                    }
                    // Reading Tables[1] requires the data set to contain a second table whenever
                    // the first check passed.
                    if (Result.Tables[1].Rows.Count > 0)
                    {
                        var types = Result.Tables[1].AsEnumerable().Select(t2 => new ClsUserCompetencyType
                        {
                            Competency_Type_Code = t2.Field<Guid?>("Competency_Type_Code"),
                            Type = t2.Field<string>("Competency_Type"),
                            color = t2.Field<string>("color"),
                        }).ToList();
                        objtypeList.AddRange(types);

                    }

                }

                if (Result.Tables[0].Rows.Count > 0)
                {
                    // Assessment-level flags, comments and the manager's overall feedback come
                    // from the first row of table 0 only, and this replaces the instance created
                    // above with a new one.
                    objCompetencies = Result.Tables[0].AsEnumerable().Select(row => new ClsUserCompetencies
                    {
                        Comments = row.Field<string>("Comment"),
                        Is_User_Submit = row.Field<bool>("Is_User_Submit"),
                        Is_Manager_Submit = row.Field<bool>("Is_Manager_Submit"),
                        Is_Attempt_All_User = row.Field<bool>("Is_Attempt_All_User"),
                        Is_Attempt_All_Manager = row.Field<bool>("Is_Attempt_All_Manager"),
                        Is_Rejected = row.Field<bool>("Is_Rejected"),
                        Is_Current_Role = row.Field<bool>("Is_Current_Role"),
                        Is_Most_Suited_Role = row.Field<bool>("Is_Most_Suited_Role"),
                        ManagerOverAllFeedback = row.Field<string>("ManagerFeedback")
                    })
                   .FirstOrDefault()!;

                }

                // The lists are attached only after the header step, because that step swaps in a
                // new object and would drop lists assigned earlier. When table 0 is empty, the
                // default object is returned carrying just these lists.
                objCompetencies.Competency_Types = objtypeList;
                objCompetencies.Competencies = objCompList;
                return objCompetencies;
            }
            catch
            {
                throw;
            }
        }

        public void Dispose()
        {
        }
    }
}
