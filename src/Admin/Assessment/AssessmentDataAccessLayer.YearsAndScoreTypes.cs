/*
 * Moves assessment-year and score-type data between the admin API and SQL Server stored
 * procedures. Every method follows one pattern: it fills a DataHelper parameter collection from
 * its arguments and fixed codes, builds a fresh MSSqlDBHelper from the class's configuration, and
 * runs the synchronous helper call inside Task.Run so the caller can await it. Year insert and
 * update call the same procedure and differ only in the task code and whether the assessment code
 * is sent. Score-type calls wrap their outcome in an AssessmentScoreTypeResponse, while the year
 * and bulk-assessment calls hand back the raw procedure result. The methods share no state beyond
 * the configuration, so they may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.Assessment;
using Newtonsoft.Json;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    using DataHelper = global::Galravia.API.DataHelper.DataHelper;

    public partial class AssessmentDataAccessLayer : IDisposable
    {

        public async Task<string> UpdateAssessmentYearDAL(AssessmentYear ASS)
        {
            try
            {
                DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", ASS.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Ref_User_ID", ASS.Ref_User_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Assessment_Year", ASS.Assessment_Year, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Assessment_Code", ASS.Assessment_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                // Besides the GUID, the task code is the only thing separating this call from
                // InsertAssessmentYearDAL, which sends "I" to the same procedure.
                paramOne = new DataHelper.DBParameter("@Task", "U", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Is_Active", ASS.Is_Active, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // The helper call is synchronous, so Task.Run moves it onto a thread-pool thread;
                // the scalar it returns is converted with ToString and becomes the method's
                // result.
                return await Task.Run(() => objDbHelper.ExecuteScalar("SP_Gen_Assessment_Year", ObJParameterCOl, CommandType.StoredProcedure).ToString());
            }
            catch
            {
                // A bare throw keeps the original stack trace, so database errors reach the caller
                // unchanged.
                throw;
            }
        }

        /// <summary>
        /// Inserts an assessment year through the same procedure as the update, with task code "I"
        /// and no assessment code, and returns the procedure's scalar as text.
        /// </summary>
        public async Task<string> InsertAssessmentYearDAL(AssessmentYear ASS)
        {
            try
            {
                DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", ASS.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Ref_User_ID", ASS.Ref_User_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Assessment_Year", ASS.Assessment_Year, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Task", "I", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Is_Active", ASS.Is_Active, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(paramOne);
                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                return await Task.Run(() => objDbHelper.ExecuteScalar("SP_Gen_Assessment_Year", ObJParameterCOl, CommandType.StoredProcedure).ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Applies one action to a set of assessments in a domain via
        /// [API].[ActiveDeactiveAssessment] and returns one ClsManageAssessment per result row,
        /// with only the response field filled and the other fields left at their defaults.
        /// </summary>
        public async Task<List<ClsManageAssessment>> ManageAssessment(string UserCode, ClsManageAssessment ObjAssess)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", ObjAssess.domainID, DbType.Int64);
                paramCol.Add(paramOne);
                // All target IDs travel in a single string parameter, so the whole set is handled
                // in one procedure call rather than one call per assessment.
                paramOne = new DataHelper.DBParameter("@AssessmentIDs", ObjAssess.assessmentIDs, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Action", ObjAssess.action, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramOne);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                DataTable dt = await (Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveAssessment]", paramCol, CommandType.StoredProcedure)));

                List<ClsManageAssessment> objspendrequest = new List<ClsManageAssessment>();
                // A null table or one with no rows yields an empty list, not null, so callers can
                // iterate the result without a null check.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Field<string> returns null for a DBNull Response value instead of throwing,
                    // so a row without a response still produces an item.
                    IList<ClsManageAssessment> itemsList = dt.AsEnumerable().Select(row =>
                        new ClsManageAssessment
                        {
                            response = row.Field<string>("Response"),                            
                        }).ToList();
                    objspendrequest.AddRange(itemsList);
                }
                return objspendrequest;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one score type's fields (ID, name, description, marking type, deduction and active
        /// flag) for a domain to [API].[AssessmentScoreType] and reports the procedure's reply in a
        /// response object whose Data stays null.
        /// </summary>
        public async Task<AssessmentScoreTypeResponse> AssessmentScoreType(string UserCode, ClsAssessmentScoreType ObjAssess)
        {
            AssessmentScoreTypeResponse response = new AssessmentScoreTypeResponse();
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", ObjAssess.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@UserCode", UserCode, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@ID", ObjAssess.ID, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Name", ObjAssess.Name, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Description", ObjAssess.Description, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Marking_Type", ObjAssess.Marking_Type, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Deduction", ObjAssess.Deduction, DbType.Decimal);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@IsActive", ObjAssess.IsActive, DbType.Boolean);
                paramCol.Add(paramOne);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // The null-conditional ToString turns a null scalar into a null string instead of
                // an exception, which is what lets the else branch report failure.
                string val = await (Task.Run(() => objDBHelper.ExecuteScalar("[API].[AssessmentScoreType]", paramCol, CommandType.StoredProcedure)?.ToString()));

                // Any non-null reply counts as success: Status 1 with the reply text itself as
                // Message, so the caller reads the outcome from the procedure's wording.
                if (val != null) 
                {
                   response.Status = 1;
                    response.Message = val;
                    response.Exception = null;
                    response.Error = null;
                    response.Data = null;
                }
                else
                {
                    // A null reply gives Status 2 with the fixed message code; Exception and Error
                    // are still left null, so the code is the only sign of what went wrong.
                    response.Status = 2;
                    response.Message = "SOMETHINGWENTWORONG";
                    response.Exception = null;
                    response.Error = null;
                    response.Data = null;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }  
        }

        /// <summary>
        /// Reads the score types of a domain, optionally narrowed by id, which is passed to the
        /// procedure as given even when null, and returns them as JSON text in Data.
        /// </summary>
        public async Task<AssessmentScoreTypeResponse> GetAssessmentScoreType(long dominID, long? id)
        {
            AssessmentScoreTypeResponse response = new AssessmentScoreTypeResponse();
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", dominID, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@ID", id, DbType.Int64);
                paramCol.Add(paramOne);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                DataTable dt = await (Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAssessmentScoreType]", paramCol, CommandType.StoredProcedure)));

                if (dt != null && dt.Rows.Count>0)
                {
                    // Field<long>, Field<decimal> and Field<bool> throw on DBNull, so those
                    // columns must hold a value in every returned row, while Name, Description and
                    // Marking_Type may be null.
                    List<ClsAssessmentScoreType> lstassessmentScoreType = dt.AsEnumerable().Select(row =>
                    new ClsAssessmentScoreType
                    {
                        Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                        ID = row.Field<long>("ID"),
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        Marking_Type = row.Field<string>("Marking_Type"),
                        Deduction = row.Field<decimal>("Deduction"),
                        IsActive = row.Field<bool>("IsActive"),
                    }).ToList();

                    // Found rows and an empty result both give Status 1, so callers must check the
                    // message code or Data, not Status, to tell them apart.
                    response.Status = 1;
                    response.Message = "DATAFOUND";
                    response.Exception = null;
                    response.Error = null;
                    // Data holds serialized JSON rather than objects, so the caller must
                    // deserialize it back into a ClsAssessmentScoreType list.
                    response.Data = JsonConvert.SerializeObject(lstassessmentScoreType);
                }
                else
                {
                    // No rows, or a null table, is not treated as an error: Status stays 1 and
                    // only the NODATAFOUND code with a null Data marks the empty case.
                    response.Status = 1;
                    response.Message = "NODATAFOUND";
                    response.Exception = null;
                    response.Error = null;
                    response.Data = null;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies one action to several score types of a domain, named together in the
        /// ScoreTypeIDs string, through [API].[ManageAssessmentScoreType], using the same status
        /// rules as AssessmentScoreType.
        /// </summary>
        public async Task<AssessmentScoreTypeResponse> ManageAssessmentScoreType(string UserCode, ClsManageAssessmentScoreType ObjAssess)
        {
            AssessmentScoreTypeResponse response = new AssessmentScoreTypeResponse();
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter paramOne = new DataHelper.DBParameter("@Ref_Domain_ID", ObjAssess.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@UserCode", UserCode, DbType.Int64);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@ScoreTypeIDs", ObjAssess.ScoreTypeIDs, DbType.String);
                paramCol.Add(paramOne);
                paramOne = new DataHelper.DBParameter("@Action", ObjAssess.Action, DbType.String);
                paramCol.Add(paramOne);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // The null-conditional conversion again maps a null scalar to a null string, which
                // selects the Status 2 branch below.
                string val = await (Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManageAssessmentScoreType]", paramCol, CommandType.StoredProcedure)?.ToString()));

                // A non-null reply becomes the Message under Status 1, so the procedure's own text
                // tells the caller how the action went.
                if (val != null)
                {
                    response.Status = 1;
                    response.Message = val;
                    response.Exception = null;
                    response.Error = null;
                    response.Data = null;
                }
                else
                {
                    response.Status = 2;
                    response.Message = "SOMETHINGWENTWORONG";
                    response.Exception = null;
                    response.Error = null;
                    response.Data = null;
                }
                return response;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
