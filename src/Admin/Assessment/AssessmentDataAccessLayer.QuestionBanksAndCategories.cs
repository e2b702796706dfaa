/*
 * Each method wraps one stored procedure in the API schema for the assessment admin area, covering
 * assessment names, question banks with their lookup lists, categories, complexities and camera
 * capture records. Every method follows the same path: copy its arguments into a
 * DBParameterCollection, build an MSSqlDBHelper from the shared _configuration field, run the
 * procedure on a thread-pool task, then map the result into entity lists or JSON strings. The
 * methods share no state besides _configuration and do not call one another, so they can be used
 * in any order. Any failure is caught and thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Microsoft.Data.SqlClient;
using System.Net.Http;
using System.Security.Cryptography;
using Galravia.API.Entity.Admin.Report;
using System.Net.Security;



namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Sends the domain, topic and user code to the procedure and turns each returned row into
        /// a ClsAssessmentName. Row.Field&lt;long&gt; and Row.Field&lt;bool&gt; throw on DBNull, so
        /// the procedure must return a value in all five mapped columns for every row. Otherwise
        /// the mapping fails and the catch below passes the error up.
        /// </summary>
        public async Task<List<ClsAssessmentName>> GetAssessmentNameList(string UserCode, long DomainID, long TopicID)
        {
            try
            {
                var paramCol = new DBParameterCollection();
                var param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@TopicID", TopicID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // A fresh helper is built for each call from the class's _configuration field, so
                // every method reads its connection settings from the same place.
                var objDBHelper = new MSSqlDBHelper(_configuration);

                // Task.Run moves the synchronous ExecuteDataTable onto a thread-pool thread so the
                // caller can await it. The database call itself still blocks that worker thread
                // for its full length.
                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetAssessmentNameList]", paramCol, CommandType.StoredProcedure);
                });

                var lst = new List<ClsAssessmentName>();

                // A null table and an empty table both end with an empty list rather than null, so
                // callers can enumerate the result without a null check.
                if (DT != null && DT.Rows.Count > 0)
                {
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsAssessmentName
                                   {
                                       assessmentID = row.Field<long>("Ref_Assestment_ID"),
                                       topicID = row.Field<long>("Ref_Topic_ID"),
                                       name = row.Field<string>("Assessment_Name"),
                                       IsExpired = row.Field<bool>("IsExpired"),
                                       isActive = row.Field<bool>("IsActive")
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                // Errors from building parameters, running the procedure or mapping rows all come
                // out here unchanged in type.
                throw ex;
            }
        }

        /// <summary>
        /// Returns one ClsQuestionBank rather than a list. Each of its five string properties holds
        /// one of the procedure's result sets as JSON, so one call loads the banks together with
        /// the category, complexity, competency and proficiency lookups.
        /// </summary>
        public async Task<ClsQuestionBank> GetQuestionBankList(long DomainID, string UserCode, string QuestionBank)
        {
            try
            {
                var paramCol = new DBParameterCollection();
                var param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@QuestionBank", QuestionBank, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);         

                var objDBHelper = new MSSqlDBHelper(_configuration);

                DataSet DS = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[GetQuestionBankList]", paramCol, CommandType.StoredProcedure);
                });

                var lst = new ClsQuestionBank();
                // Only the presence of a first table is checked. Tables[1] through Tables[4] are
                // indexed directly, so whenever the procedure returns any result set it must
                // return at least five, or the indexer throws.
                if (DS != null && DS.Tables.Count > 0)
                {
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        // Newtonsoft serializes a DataTable as a JSON array with one object per
                        // row, keyed by column name. A table with three rows becomes an array of
                        // three objects. An empty table skips this assignment and leaves the
                        // property unassigned rather than holding "[]".
                        lst.QuestionBank = JsonConvert.SerializeObject(DS.Tables[0]);
                    }
                    // The meaning of each result set comes only from its position: second is
                    // Category, third Complexity, fourth Competency and fifth Proficiency.
                    // Changing the procedure's result-set order would silently put data into the
                    // wrong properties.
                    if (DS.Tables[1].Rows.Count > 0)
                    {
                        lst.Category = JsonConvert.SerializeObject(DS.Tables[1]);
                    }
                    if (DS.Tables[2].Rows.Count > 0)
                    {
                        lst.Complexity = JsonConvert.SerializeObject(DS.Tables[2]);
                    }
                    if (DS.Tables[3].Rows.Count > 0)
                    {
                        lst.Competency = JsonConvert.SerializeObject(DS.Tables[3]);
                    }
                    if (DS.Tables[4].Rows.Count > 0)
                    {
                        lst.Proficiency = JsonConvert.SerializeObject(DS.Tables[4]);
                    }
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the caller's Action string straight to the procedure, which decides what to do
        /// with the named bank in the domain. Each returned row fills only QuestionBankName and
        /// Action, so every other property of the returned entities keeps its default.
        /// </summary>
        public async Task<List<ClsAssessmentQuestionBank>> ManageQuestionBank(string UserCode, ClsAssessmentQuestionBank ObjQuestionBank)
        {
            try
            {
                var paramCol = new DBParameterCollection();
                var param = new DBParameter("@DomainID", ObjQuestionBank.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@QuestionBankName", ObjQuestionBank.QuestionBankName, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjQuestionBank.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[ManageQuestionBank]", paramCol, CommandType.StoredProcedure);
                });

                var lst = new List<ClsAssessmentQuestionBank>();

                if (DT != null && DT.Rows.Count > 0)
                {
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsAssessmentQuestionBank
                                   {
                                       QuestionBankName = row.Field<string>("QuestionBankName"),
                                       Action = row.Field<string>("Action")
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds or changes a category in one procedure. Two inputs get defaults before sending: a
        /// null categoryID becomes 0 and a null name becomes an empty string. A call without an ID
        /// therefore reaches the procedure as 0 rather than as a null value. parent_ID and
        /// description are passed as given.
        /// </summary>
        public async Task<List<ClsAssessCategory>> AddModifyCategory(string UserCode, ClsAssessCategory ObjCategory)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ObjCategory.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CategoryID", ObjCategory.categoryID ?? 0, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Parent_ID", ObjCategory.parent_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CategoryName", ObjCategory.name ?? "", DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Description", ObjCategory.description, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[AddModifyAssessmentCategory]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsAssessCategory> lst = new List<ClsAssessCategory>();
                if (DT != null && DT.Rows.Count > 0)
                {
                    // Parent_ID is read as a non-nullable long, so the procedure must return a
                    // number even for categories without a parent. A DBNull there makes Field
                    // throw. The Response column carries the procedure's outcome text back to the
                    // caller beside the saved category data.
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsAssessCategory
                                   {
                                       categoryID = row.Field<long>("Ref_Category_ID"),
                                       parent_ID = row.Field<long>("Parent_ID"),
                                       name = row.Field<string>("Category_Name"),
                                       description = row.Field<string>("Category_Description"),
                                       response = row.Field<string>("Response"),
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Several categories are switched in one round trip. categoryIDs travels as a single
        /// string, and the procedure is responsible for splitting it. Action tells the procedure
        /// which way to switch them.
        /// </summary>
        public async Task<List<ClsManageCategories>> ActiveDeactiveCategories(string UserCode, ClsManageCategories objCategories)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", objCategories.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CategoryIDs", objCategories.categoryIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", objCategories.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveAssessCategories]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsManageCategories> lst = new List<ClsManageCategories>();
                if (DT != null && DT.Rows.Count > 0)
                {
                    // Only the Response column is read. The returned ClsManageCategories objects
                    // carry the procedure's messages, not the category data, and the list has one
                    // entry per row the procedure returns.
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsManageCategories
                                   {
                                       response = row.Field<string>("Response")
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Works like AddModifyCategory but without any defaults: complexityID and name are passed
        /// exactly as they are on the object. No parent is involved, so the parameter set is flat.
        /// </summary>
        public async Task<List<ClsAssessComplexity>> AddModifyComplexity(string UserCode, ClsAssessComplexity ObjComplexity)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ObjComplexity.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ComplexityID", ObjComplexity.complexityID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ComplexityName", ObjComplexity.name, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Description", ObjComplexity.description, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[AddModifyComplexity]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsAssessComplexity> lst = new List<ClsAssessComplexity>();
                if (DT != null && DT.Rows.Count > 0)
                {
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsAssessComplexity
                                   {
                                       // Ref_Complexity_ID must be non-null in every returned row
                                       // because it is read as long. Response holds the
                                       // procedure's outcome message for the row.
                                       complexityID = row.Field<long>("Ref_Complexity_ID"),
                                       name = row.Field<string>("ComplexityName"),
                                       description = row.Field<string>("ComplexityDescription"),
                                       response = row.Field<string>("Response"),
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists complexities for a domain, passing ComplexityName as a search value whose matching
        /// rules live in the procedure. Unlike AddModifyComplexity, it reads the ACTIVE_FLAG column
        /// into active_flag and no Response column.
        /// </summary>
        public async Task<List<ClsAssessComplexity>> GetComplexityList(string UserCode, long DomainID, string ComplexityName)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ComplexityName", ComplexityName, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetComplexityList]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsAssessComplexity> lst = new List<ClsAssessComplexity>();
                if (DT != null && DT.Rows.Count > 0)
                {
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsAssessComplexity
                                   {
                                       // Boolean and bool are the same type, so ACTIVE_FLAG must
                                       // be a bit column with no nulls for Field<Boolean> to
                                       // succeed.
                                       complexityID = row.Field<long>("Ref_Complexity_ID"),
                                       name = row.Field<string>("ComplexityName"),
                                       description = row.Field<string>("ComplexityDescription"),
                                       active_flag = row.Field<Boolean>("ACTIVE_FLAG")
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors ActiveDeactiveCategories for complexities. The IDs go as one string and the
        /// Action chooses the change. The result list holds only the procedure's Response messages,
        /// one per returned row.
        /// </summary>
        public async Task<List<ClsManageComplexity>> ActiveDeactiveComplexity(string UserCode, ClsManageComplexity objComplexity)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", objComplexity.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ComplexityIDs", objComplexity.complexityIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", objComplexity.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveComplexity]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsManageComplexity> lst = new List<ClsManageComplexity>();
                if (DT != null && DT.Rows.Count > 0)
                {
                    var sublist = (from row in DT.AsEnumerable()
                                   select new ClsManageComplexity
                                   {
                                       response = row.Field<string>("Response")
                                   }).ToList();

                    lst.AddRange(sublist);
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns the procedure's rows as raw JSON instead of mapped entities, so callers get
        /// whatever columns the procedure produces. The filter lists MasterDataIDs, TopicIDs and
        /// AssessmentIDs are each sent as a single string, and SearchBy with SearchValue chooses a
        /// text search, all interpreted inside the procedure.
        /// </summary>
        public async Task<string> GetUserAssessmentCameraCaptureList(string UserCode, ClsAssessmentFilters ObjAssessmentFilters)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@Ref_Domain_ID", ObjAssessmentFilters.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@SearchBy", ObjAssessmentFilters.SearchBy, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@SearchValue", ObjAssessmentFilters.SearchValue, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@MasterDataIDs", ObjAssessmentFilters.MasterDataIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@TopicIDs", ObjAssessmentFilters.TopicIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@AssessmentIDs", ObjAssessmentFilters.AssessmentIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable DT = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetUserAssessmentCameraCaptureList]", paramCol, CommandType.StoredProcedure);
                });
                // An empty string comes back only when the helper returns no table. A table with
                // zero rows still serializes, giving "[]". Callers can tell "no table" ("") apart
                // from "no matching records" ("[]").
                if (DT != null)
                {
                    string json = JsonConvert.SerializeObject(DT);
                    return json;
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
