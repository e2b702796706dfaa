/*
 * Serves the admin master screens by turning request objects into parameter collections, running
 * one stored procedure in the API schema per call, and mapping the returned rows back into entity
 * lists. Nearly every method follows the same path: build a DBParameterCollection, create a fresh
 * MSSqlDBHelper from the shared configuration, execute the procedure, then project each DataRow
 * with Field<T>. Most executions are wrapped in Task.Run; the GetTrainingList read, the re-read at
 * the end of the training save and the per-item child writes are not. The training and consent
 * saves run in two stages: a scalar call returns the saved parent id, and only when that id is
 * positive are child rows written, one call per item, stamped with that id. The row-mapping
 * methods return an empty list rather than null when nothing comes back, and every method rethrows
 * whatever the helper or the mapping raised.
 */
using Galravia.API.DataHelper;
using Galravia.API.Entity.Admin;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Entity.Admin.Shared;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using StackExchange.Redis;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Office.CustomUI;
using Galravia.API.DataAccessLayer.Common;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Galravia.API.DataAccessLayer.Admin.Master
{
    /// <summary>
    /// Keeps no per-call state: the configuration reference is the only field, and every method
    /// builds and discards its own parameter collection and database helper. A single instance can
    /// therefore be reused for several calls in sequence, and callers can equally create one per
    /// request.
    /// </summary>
    public class MasterDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Passed to every MSSqlDBHelper created below. It is assigned only in the constructor, so
        /// all calls on one instance go through the same configuration.
        /// </summary>
        private Microsoft.Extensions.Configuration.IConfiguration _configuration;
        public MasterDataAccessLayer(Microsoft.Extensions.Configuration.IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        
        
        /// <summary>
        /// Sends every field of the topic, plus the caller's user code, to AddModifyTopic and maps
        /// whatever rows that procedure returns into full topic objects. The procedure's status
        /// text comes back through the Response column of each row. The incoming objTopic is only
        /// read, never updated, so the caller must use the returned list to see stored values such
        /// as isParent or ACTIVE_FLAG.
        /// </summary>
        public async Task<List<ClsTopicDetails>> AddModifyTopic(string UserCode, ClsTopicDetails objTopic)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicID", objTopic.topicID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@ParentID", objTopic.parentID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicName", objTopic.name, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicImage", objTopic.image, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicIcon", objTopic.icon, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@JumpUrl", objTopic.path, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@Sequence", objTopic.sequence, DbType.Int32);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicDescription", objTopic.description, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicUseBy", objTopic.topicUseBy, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Task.Run moves the blocking helper call onto a thread-pool thread, so the thread
                // awaiting this method is not held while SQL runs. The helper itself stays
                // synchronous, and the same pattern recurs in most methods below.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyTopic]", paramCol, CommandType.StoredProcedure));
                List<ClsTopicDetails> lstRtn = new List<ClsTopicDetails>();
                // A null result and a zero-row result both produce an empty list, never null, so
                // callers can enumerate the return value without a null check. The same rule holds
                // in every method that maps rows.
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Field<T> with a value type such as long, int or bool throws
                    // InvalidCastException when the cell is DBNull or holds a different CLR type;
                    // for example, an INT column read as long fails. The procedure must therefore
                    // return non-null Ref_Topic_ID, ParentID, IsParent, Sequence and ACTIVE_FLAG
                    // in exactly these types. String columns may be null and simply map to null.
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsTopicDetails
                                   {
                                       topicID = row.Field<long>("Ref_Topic_ID"),
                                       parentID = row.Field<long>("ParentID"),
                                       isParent = row.Field<int>("IsParent"),
                                       name = row.Field<string>("Topic_Name"),
                                       description = row.Field<string>("Topic_Description"),
                                       image = row.Field<string>("Topic_Image"),
                                       icon = row.Field<string>("TopicIcon"),
                                       path = row.Field<string>("JumpUrl"),
                                       sequence = row.Field<int>("Sequence"),
                                       topicUseBy = row.Field<string>("TopicUseBy"),
                                       isActive = row.Field<bool>("ACTIVE_FLAG"),
                                       response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                // Any failure, whether from the helper or from the row mapping, leaves the method
                // here, and no partial list is returned. Callers see the exception instead of an
                // empty result.
                throw ex;
            }
        }

        /// <summary>
        /// Returns only id and name pairs for the domain. All other ClsTopicDetails fields keep
        /// their default values, so the result suits pick lists but not editing.
        /// </summary>
        public async Task<List<ClsTopicDetails>> GetTopicNameList(string UserCode, long DomainID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTopicNameList]", paramCol, CommandType.StoredProcedure));
                List<ClsTopicDetails> lstRtn = new List<ClsTopicDetails>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsTopicDetails
                                   {
                                       topicID = row.Field<long>("Ref_Topic_ID"),
                                       name = row.Field<string>("Topic_Name")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// All the selected topic ids travel as a single string parameter, so several topics change
        /// in one round trip. Splitting that string and applying Action are both left entirely to
        /// the procedure. Only the Response column is read back, one entry per returned row.
        /// </summary>
        public async Task<List<ClsActiveDeactiveTopic>> ActiveDeactiveTopic(string UserCode, ClsActiveDeactiveTopic objTopic)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", objTopic.domainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@TopicIDs", objTopic.topicIDs, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@Action", objTopic.action, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveTopic]", paramCol, CommandType.StoredProcedure));
                List<ClsActiveDeactiveTopic> lstRtn = new List<ClsActiveDeactiveTopic>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsActiveDeactiveTopic
                                   {
                                       response = row.Field<string>("Response")
                                   }).ToList();
                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks the name and abbreviation before any database work. It then sends the category
        /// fields to the GetCategory procedure and maps CategoryID, CategoryName and Response from
        /// the rows that come back. The returned list holds either those rows, nothing at all, or
        /// the single INVALIDINPUT marker built below.
        /// </summary>
        public async Task<List<ClsCategory>> GetSetCategory(string UserCode, ClsCategory objCategory)
        {
            try
            {
                var objCommon = new ClsCommon();
                List<ClsCategory> ObjResponse = new List<ClsCategory>();
                // Both text fields must pass ClsCommon.IsContainSpecialString. If either check
                // reports a match, no parameter is built and the database is never called. For
                // example, a valid name with a rejected abbreviation still goes to the else
                // branch.
                if (!objCommon.IsContainSpecialString(objCategory.name) && !objCommon.IsContainSpecialString(objCategory.abbrivation))
                {
                    var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                    var param = new DataHelper.DataHelper.DBParameter("@DomainID", objCategory.domainID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@CategoryID", objCategory.categoryID, DbType.Int64);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@CategoryName", objCategory.name, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@Abbrivation", objCategory.abbrivation, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@CategoryUseBy", objCategory.categoryUseBy, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@Description", objCategory.description, DbType.String);
                    paramCol.Add(param);

                    param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(param);


                    var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                    var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCategory]", paramCol, CommandType.StoredProcedure));
                    if (Result != null && Result.Rows.Count > 0)
                    {
                        var RtnData = (from row in Result.AsEnumerable()
                            select new ClsCategory
                            {
                                categoryID = row.Field<long>("CategoryID"),
                                name = row.Field<string>("CategoryName"),
                                response = row.Field<string>("Response")
                            }).ToList();

                        ObjResponse.AddRange(RtnData);
                    }
                }
                else
                {
                    // The rejection is shaped as a one-element list, so callers read Response the
                    // same way they do for a database answer. categoryID stays 0 and name stays
                    // null in that marker row.
                    ObjResponse = new List<ClsCategory>
                    {
                        new ClsCategory()
                        {
                            response = "INVALIDINPUT"
                        }
                    };
                }

                return ObjResponse;
            }
            catch (Exception ex )
            {
                throw ex;
            }
        }


        /// <summary>
        /// CategoryName defaults to null and is passed through unchanged, so any filtering by name
        /// happens inside GetCategoryList. The id is read from Ref_Category_ID, unlike
        /// GetSetCategory, which reads a CategoryID column. Changing either procedure's column
        /// names breaks the matching mapping.
        /// </summary>
        public async Task<List<ClsCategory>> GetCategoryList(long DomainID, string UserCode, string CategoryName = null)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@CategoryName", CategoryName, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCategoryList]", paramCol, CommandType.StoredProcedure));
                List<ClsCategory> lstRtn = new List<ClsCategory>();
                if (Result != null && Result.Rows.Count > 0)
                {

                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsCategory
                                   {
                                       categoryID = row.Field<long>("Ref_Category_ID"),
                                       name = row.Field<string>("CategoryName"),
                                       abbrivation = row.Field<string>("Abbrivation"),
                                       description = row.Field<string>("Description"),
                                       categoryUseBy = row.Field<string>("CategoryUseBy"),

                                   }).ToList();
                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same shape as the topic toggle: the ids go as one string and Action is passed through
        /// unchanged. Only per-row Response text is returned.
        /// </summary>
        public async Task<List<ClsActiveDeactiveCategories>> ActiveDeactiveCategories(string UserCode, ClsActiveDeactiveCategories objCategories)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", objCategories.domainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@CategoryIDs", objCategories.categoryIDs, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@Action", objCategories.Action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveCategories]", paramCol, CommandType.StoredProcedure));

                List<ClsActiveDeactiveCategories> lstRtn = new List<ClsActiveDeactiveCategories>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsActiveDeactiveCategories
                                   {
                                       response = row.Field<string>("Response")
                                   }).ToList();
                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a training in three stages. AddModifyTraining returns the saved id as a scalar;
        /// when that id is positive, competency, prerequisite, parameter and template mappings are
        /// written one call per item using that id. Finally GetTraining is called with an outcome
        /// message, and its rows become the return value. Nothing is wrapped in a transaction here,
        /// so each call commits or fails on its own.
        /// </summary>
        public async Task<List<ClsTrainingMaster>> GetTraining(string UserCode, ClsTrainingMaster objTraining)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", objTraining.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@TrainingID", objTraining.trainingID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@CategoryID", objTraining.categoryID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@TopicID", objTraining.topicID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@LevelID", objTraining.levelID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@TrainingName", objTraining.name, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ImageUrl", objTraining.image, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Description", objTraining.description, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@LearningHours", objTraining.learningHours, DbType.Decimal);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@CreditHours", objTraining.creditHours, DbType.Decimal);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@HoursValidate", objTraining.hoursValidate, DbType.Decimal);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@CompetencyIDs", objTraining.competencyIDs, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsActive", objTraining.isActive, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsCatalogue", objTraining.isCatalogue, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ApplicableForLNA", objTraining.applicableForLNA, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@AllBatchAvailable", objTraining.allBatchAvailable, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@TrainingUseBy", objTraining.trainingUseBy, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Convert.ToInt64 turns a null scalar into 0 and a numeric result into the id; a
                // non-numeric string would throw FormatException. This single value then decides
                // both whether child rows are written and which outcome message is sent.
                long TrainingID = Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyTraining]", paramCol, CommandType.StoredProcedure)));

                // Child mappings are written only for a positive id. When the save yields 0 or
                // less, all four blocks are skipped, so no mapping row is created without a saved
                // training to point at.
                if (TrainingID > 0)
                {
                    // Add Competency
                    if (objTraining.ModuleCompetency != null)
                    {
                        // Each list item gets its own parameter collection and one synchronous
                        // ExecuteScalar on the shared helper, and the scalar results are
                        // discarded. These calls run on the thread executing the method, outside
                        // Task.Run. If one item throws, the remaining items are skipped, but
                        // mappings already written stay in place.
                        objTraining.ModuleCompetency.ForEach(Competency =>
                        {
                            var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                            // The domain comes from the parent training here and in the parameter
                            // block. In contrast, the prerequisite and template blocks take each
                            // item's own domain id.
                            var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objTraining.domainID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@Ref_Module_ID", TrainingID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ModuleCode", Competency.ModuleCode, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@CompetencyCode", Competency.CompetencyCode, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ProficiencyCode", Competency.ProficiencyCode, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(param);

                            objDBHelper.ExecuteScalar("[API].[AddModifyModuleCompetencyMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    // Add Prerequisite Objects
                    if (objTraining.Prerequisites != null)
                    {
                        objTraining.Prerequisites.ForEach(Prerequisite =>
                        {
                            var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                            // Unlike the competency block, the domain is read from each
                            // prerequisite entry. A list mixing domains would therefore be written
                            // under different domains.
                            var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Prerequisite.Ref_Domain_ID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@PrerequisiteID", Prerequisite.PrerequisiteID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectType", Prerequisite.ObjectType, DbType.String);
                            paramCol.Add(param);

                            // The numeric TrainingID is declared with DbType.String. For example,
                            // id 57 is bound as a string-typed parameter. The parameter and
                            // template blocks below declare their object id the same way.
                            param = new DataHelper.DataHelper.DBParameter("@ObjectCodeOrID", TrainingID, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectCondition", Prerequisite.ObjectCondition, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@IsMandatory", Prerequisite.IsMandatory, DbType.Boolean);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(param);

                            objDBHelper.ExecuteScalar("[API].[AddModifyPrerequisiteObjectMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    // Add Object Parameters
                    if (objTraining.parametersMapping != null)
                    {
                        objTraining.parametersMapping.ForEach(ParametersMapping =>
                        {
                            var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                            var param = new DataHelper.DataHelper.DBParameter("@DomainID", objTraining.domainID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectType", ParametersMapping.ObjectType, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectCodeOrID", TrainingID, DbType.String);
                            paramCol.Add(param);

                            // Both parameter codes are bound as Guid, so each entry must carry
                            // GUID values in these properties.
                            param = new DataHelper.DataHelper.DBParameter("@ObjectParameterCode", ParametersMapping.ObjectParameterCode, DbType.Guid);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectParameterDataCode", ParametersMapping.ObjectParameterDataCode, DbType.Guid);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@FieldValue", ParametersMapping.FieldValue, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@FieldValue1", ParametersMapping.FieldValue1, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(param);

                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectParameterDataMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    // Add Object Templates
                    if (objTraining.templateMapping != null)
                    {
                        objTraining.templateMapping.ForEach(TemplateMapping =>
                        {
                            var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                            // The domain is taken from each template entry rather than from the
                            // training.
                            var param = new DataHelper.DataHelper.DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ConfigureCode", TemplateMapping.ConfigureCode, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String);
                            paramCol.Add(param);

                            // ObjectID always receives the training id just returned, whatever the
                            // template entry might carry, so every template is linked to this
                            // training.
                            param = new DataHelper.DataHelper.DBParameter("@ObjectID", TrainingID, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@EventType", TemplateMapping.EventType, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(param);

                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                }

                // Final Response

                string Msg = "";

                // The outcome comes from the returned id and the requested id. Request id 0 with a
                // returned id of 57 gives TRAININGADDED; request id 12 with a returned id of 12
                // gives TRAININGMODIFIED; a returned id of 0 gives TRAININGEXISTS whatever was
                // requested. A negative request id with a positive return also falls to
                // TRAININGEXISTS.
                if (TrainingID > 0 && objTraining.trainingID == 0) // Add
                {
                    Msg = "TRAININGADDED";
                } else if (TrainingID > 0 && objTraining.trainingID > 0) // Update
                {
                    Msg = "TRAININGMODIFIED";
                } else // Duplicate
                {
                    Msg = "TRAININGEXISTS";
                }

              

                // A fresh collection is required here. The earlier one still holds all the save
                // parameters, and reusing it would send them to GetTraining as well.
                paramCol = new DataHelper.DataHelper.DBParameterCollection();
                param = new DataHelper.DataHelper.DBParameter("@DomainID", objTraining.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Response", Msg, DbType.String);
                paramCol.Add(param);

                // This read runs synchronously, outside Task.Run. The method returns only mapped
                // rows, so Msg reaches the caller solely through whatever the procedure places in
                // the Response column. If no rows come back, the caller gets an empty list and no
                // outcome text.
                var Result = objDBHelper.ExecuteDataTable("[API].[GetTraining]", paramCol, CommandType.StoredProcedure);

                List<ClsTrainingMaster> lstRtn = new List<ClsTrainingMaster>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsTrainingMaster
                                   {
                                       // TrainingID, Ref_Category_ID, Ref_Topic_ID and
                                       // Ref_Level_ID must be non-null BIGINT-compatible values,
                                       // or Field<long> throws. Image, hours and flags are not
                                       // read back by this mapping.
                                       trainingID = row.Field<long>("TrainingID"),
                                       categoryID = row.Field<long>("Ref_Category_ID"),
                                       topicID = row.Field<long>("Ref_Topic_ID"),
                                       levelID = row.Field<long>("Ref_Level_ID"),
                                       categoryName = row.Field<string>("Category_Name"),
                                       name = row.Field<string>("TrainingName"),
                                       description = row.Field<string>("Description"),
                                       trainingStatus = row.Field<string>("TrainingStatus"),
                                       competencyType = row.Field<string>("Competency_Type"),
                                       response = row.Field<string>("Response"),
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
        /// <summary>
        /// Reads every training in the domain with its competencies, proficiencies, parameter
        /// mappings and template mappings from one multi-result call. The call is synchronous and
        /// never awaited, so the method completes before returning its task. The result sets must
        /// arrive in this order: trainings, competencies, proficiencies, parameters, templates.
        /// </summary>
        public async Task<List<ClsTrainingList>> GetTrainingList(string UserCode,long DomainID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = objDBHelper.ExecuteDataSet("[API].[GetTrainingList]", paramCol, CommandType.StoredProcedure);

                List<ClsTrainingList> lstRtn = new List<ClsTrainingList>();
                // Tables[0] throws if the data set has no tables at all. The nested queries are
                // evaluated only inside the projection, so when the first table is empty, tables
                // one to four are never touched and need not exist.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    var RtnData = (from row in Result.Tables[0].AsEnumerable()
                                   select new ClsTrainingList
                                   {
                                       // The date fields are read as strings, so the procedure
                                       // must return CREATED_DATETIME and LAST_UPDATED_DATETIME as
                                       // text; a datetime column would fail the cast.
                                       // LearningHours and CreditHours must be decimal, and the
                                       // five flags, HoursValidate among them, must be non-null
                                       // bit values.
                                       trainingID = row.Field<long>("Ref_Training_ID"),
                                       levelID = row.Field<long>("Ref_Level_ID"),
                                       trainingName = row.Field<string>("TrainingName"),
                                       image = row.Field<string>("ImageUrl"),
                                       description = row.Field<string>("Description"),
                                       categoryID = row.Field<long>("Ref_Category_ID"),
                                       categoryName = row.Field<string>("categoryName"),
                                       topicID = row.Field<long>("Ref_Topic_ID"),
                                       topicName = row.Field<string>("TopicName"),
                                       competencyType = row.Field<string>("CompetencyType"),
                                       competencyTypeCode = row.Field<string>("CompetencyTypeCode"),
                                       trainingUseBy = row.Field<string>("TrainingUseBy"),
                                       learningHours = row.Field<decimal>("LearningHours"),
                                       creditHours = row.Field<decimal>("CreditHours"),
                                       hoursValidate = row.Field<bool>("HoursValidate"),
                                       isCatalogue = row.Field<bool>("IsCatalogue"),
                                       allBatchAvailable = row.Field<bool>("AllBatchAvailable"),
                                       applicableForLNA = row.Field<bool>("ApplicableForLNA"),
                                       IsRequested = row.Field<bool>("IsRequested"),
                                       IsActive = row.Field<bool>("ACTIVE_FLAG"),
                                       CreatedBy = row.Field<string>("CREATED_BY"),
                                       CreatedDatetime = row.Field<string>("CREATED_DATETIME"),
                                       LastUpdatedBy = row.Field<string>("LAST_UPDATED_BY"),
                                       LastUpdatedDatetime = row.Field<string>("LAST_UPDATED_DATETIME"),
                                       competency = (from competency in Result.Tables[1].AsEnumerable()
                                                     where competency.Field<long>("Ref_Training_ID") == row.Field<long>("Ref_Training_ID")
                                                     select new ClsAdminCompetency
                                                     {
                                                         // Competencies are matched to the training by
                                                         // Ref_Training_ID. Proficiencies are matched only by
                                                         // Competency_Code, so two trainings sharing a
                                                         // competency code get identical proficiency lists.
                                                         // Every training row scans each child table in full;
                                                         // for example, 100 trainings against 500 competency
                                                         // rows means 50,000 comparisons for that table
                                                         // alone.
                                                         competencyCode = competency.Field<string>("Competency_Code"),
                                                         competencyName = competency.Field<string>("Competency_Name"),
                                                         proficiency = (from proficiency in Result.Tables[2].AsEnumerable()
                                                                        where proficiency.Field<string>("Competency_Code") == competency.Field<string>("Competency_Code")
                                                                        select new ClsAdminProficiency
                                                                        {
                                                                            proficiencyCode = proficiency.Field<string>("Proficiency_Code"),
                                                                            proficiencyName = proficiency.Field<string>("Proficiency_Name")
                                                                        }).ToList()
                                                     }).ToList(),
                                       parametersMapping = (from parameters in Result.Tables[3].AsEnumerable()
                                                            where parameters.Field<long>("Ref_Training_ID") == row.Field<long>("Ref_Training_ID")
                                                            select new ClsObjectParametersDataList
                                                            {
                                                                // Parameter rows are joined on Ref_Training_ID. Both
                                                                // codes must be non-null uniqueidentifier columns,
                                                                // because Field<Guid> throws on DBNull.
                                                                ObjectParameterCode = parameters.Field<Guid>("ObjectParameterCode"),
                                                                ObjectParameterDataCode = parameters.Field<Guid>("ObjectParameterDataCode"),
                                                                FieldValue = parameters.Field<string>("FieldValue"),
                                                                FieldValue1 = parameters.Field<string>("FieldValue1"),
                                                            }).ToList(),
                                       templateMapping = (from parameters in Result.Tables[4].AsEnumerable()
                                                          where parameters.Field<long>("Ref_Training_ID") == row.Field<long>("Ref_Training_ID")
                                                          select new ClsObjectTemplateList
                                                          {
                                                              // Template rows are joined on Ref_Training_ID like
                                                              // the parameters. ObjectID is read as a string, so
                                                              // the procedure must return it as text. EventCode
                                                              // and TemplateCode must be non-null GUIDs, and
                                                              // DaysFormDate must be a non-null int.
                                                              ConfigureFrom = parameters.Field<string>("ConfigureFrom"),
                                                              EventType = parameters.Field<string>("EventType"),
                                                              ObjectType = parameters.Field<string>("ObjectType"),
                                                              ObjectID = parameters.Field<string>("ObjectID"),
                                                              EventCode = parameters.Field<Guid>("EventCode"),
                                                              EventName = parameters.Field<string>("EventName"),
                                                              TemplateCode = parameters.Field<Guid>("TemplateCode"),
                                                              TemplateName = parameters.Field<string>("TemplateName"),
                                                              ReferencePoint = parameters.Field<string>("ReferencePoint"),
                                                              AbsoluteDate = parameters.Field<string>("AbsoluteDate"),
                                                              DaysFormDate = parameters.Field<int>("DaysFormDate"),
                                                          }).ToList()
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Ids go out as one string. Each returned row carries its own TrainingID text alongside
        /// Response, so a caller can see which id received which outcome.
        /// </summary>
        public async Task<List<ClsActiveDeactiveTraining>> ActiveDeactiveTrainings(string UserCode, ClsActiveDeactiveTraining objTraining)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", objTraining.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@TrainingIDs", objTraining.trainingIDs, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Action", objTraining.Action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveTrainings]", paramCol, CommandType.StoredProcedure));

                List<ClsActiveDeactiveTraining> lstRtn = new List<ClsActiveDeactiveTraining>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsActiveDeactiveTraining
                                   {
                                       trainingIDs = row.Field<string>("TrainingID"),
                                       response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public async Task<List<ClsManageBanner>> ManageBanner(string UserCode, ClsManageBanner ObjMange)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", ObjMange.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@BannerID", ObjMange.BannerIDs, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Action", ObjMange.Action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ManageBanner]", paramCol, CommandType.StoredProcedure));

                List<ClsManageBanner> lstRtn = new List<ClsManageBanner>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsManageBanner
                                   {
                                       // On return, BannerIDs holds the Name column of each row,
                                       // not the ids that were sent. Callers must read it as that
                                       // text.
                                       BannerIDs = row.Field<string>("Name"),
                                       Response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Validates the header and description once, then writes one banner row per attached file
        /// that has a path. All the responses are gathered into a single list. An empty file list
        /// yields an empty list, which differs from the one-element INVALIDINPUT marker returned on
        /// failed validation.
        /// </summary>
        public async Task<List<ClsAMObjectCode>> AddBanner(ClsBannerManagement objAddbanner, string UserCode)
        {
            try
            {
                ClsCommon objCommon = new ClsCommon();
                List<ClsAMObjectCode> ObjResponse = new List<ClsAMObjectCode>();
                if (!objCommon.IsContainSpecialString(objAddbanner.bannerHeader) && !objCommon.IsContainSpecialString(objAddbanner.bannerDescription))
                {
                    // bannerFiles must not be null, because reading Count would throw
                    // NullReferenceException. Each iteration is awaited before the next, so the
                    // responses come back in file order. For example, three files whose middle
                    // path is empty produce two procedure calls, and their rows are appended in
                    // that order.
                    for (int i = 0; i < objAddbanner.bannerFiles.Count; i++)
                    {
                        // Files with a null or empty path are skipped silently and leave no entry
                        // in the response.
                        if (objAddbanner.bannerFiles[i].bannerFilePath != null && objAddbanner.bannerFiles[i].bannerFilePath != string.Empty)
                        {
                            var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                            var param = new DataHelper.DataHelper.DBParameter("@BannerID", objAddbanner.bannerFiles[i].bannerID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@bannerHeader", objAddbanner.bannerHeader, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@bannerDescription", objAddbanner.bannerDescription, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@bannerFilePath", objAddbanner.bannerFiles[i].bannerFilePath, DbType.String);
                            paramCol.Add(param);

                            // Header, description, content type, text, type, frequency and the
                            // default flag come from the outer object and are repeated for every
                            // file. Banner id, path, status and language come from each file
                            // entry.
                            param = new DataHelper.DataHelper.DBParameter("@bannerContentType", objAddbanner.bannerContentType, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@bannerText", objAddbanner.bannerText, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@TypeOfBanner", objAddbanner.typeOfBanner, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@Frequency", objAddbanner.frequency, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@BannerStatus", objAddbanner.bannerFiles[i].bannerStatus, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@LanguageID", objAddbanner.bannerFiles[i].languageID, DbType.Int64);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@DefaultBanarStatus", objAddbanner.defaultBannerStatus, DbType.Boolean);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@createdBy", UserCode, DbType.String);
                            paramCol.Add(param);

                            param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objAddbanner.ref_Domain_ID, DbType.Int64);
                            paramCol.Add(param);

                            // A new helper is created for each file. Nothing connects the per-file
                            // calls, so a failure on a later file leaves earlier files already
                            // written.
                            var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                            var Add = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[Banner_AddModify]", paramCol, CommandType.StoredProcedure));
                            if (Add != null && Add.Rows.Count > 0)
                            {
                                var RtnData = (from row in Add.AsEnumerable()
                                               select new ClsAMObjectCode
                                               {
                                                   ModuleCode = row.Field<Guid>("AssignmentModule_Code"),
                                                   AMObjectCode = row.Field<Guid>("AM_Object_Code"),
                                                   Response = row.Field<string>("Response")
                                               }).ToList();

                                ObjResponse.AddRange(RtnData);
                            }
                        }
                    }
                }
                else
                {
                    ObjResponse = new List<ClsAMObjectCode>
                    {
                        new ClsAMObjectCode()
                        {
                            Response = "INVALIDINPUT"
                        }
                    };
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches banner rows for one banner id in one domain from GEN_BannerDisplay. Each row
        /// becomes a banner object whose file list is rebuilt from the same table.
        /// </summary>
        public async Task<List<ClsBannerManagement>> GetBannerDetails(long Ref_Banner_ID,long Ref_Domain_ID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Banner_ID", Ref_Banner_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GEN_BannerDisplay]", paramCol, CommandType.StoredProcedure));

                List<ClsBannerManagement> lstRtn = new List<ClsBannerManagement>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsBannerManagement
                                   {
                                       // Ref_Banner_ID must be non-null and DefaultBanner_Status
                                       // must be a non-null bit. The description is read from the
                                       // Banner_Descriptiona column as it is named.
                                       bannerID = row.Field<long>("Ref_Banner_ID"),
                                       bannerHeader = row.Field<string>("Banner_Header"),
                                       bannerDescription = Convert.ToString(row.Field<string>("Banner_Descriptiona")),
                                       bannerText = row.Field<string>("Banner_Text"),
                                       createdBy = row.Field<string>("CREATED_BY"),
                                       lastUpdatedBy = row.Field<string>("LAST_UPDATED_BY"),
                                       typeOfBanner = row.Field<string>("Type_Of_Banner"),
                                       frequency = Convert.ToString(row.Field<string>("Frequency")),
                                       defaultBannerStatus = row.Field<bool>("DefaultBanner_Status"),
                                       bannerFiles = (from BannerFile in Result.AsEnumerable() where BannerFile.Field<long>("Ref_Banner_ID") == row.Field<long>("Ref_Banner_ID") select new bannerFiles
                                       {
                                           // The file list collects every row with the same
                                           // Ref_Banner_ID, but the outer list keeps one entry per
                                           // row. A banner returned as two rows therefore appears
                                           // twice, each copy carrying both files. Banner_Status
                                           // is a bit converted with Convert.ToString, so it
                                           // arrives as "True" or "False".
                                           bannerFilePath = BannerFile.Field<string>("Banner_FilePath"),
                                           bannerContentType = BannerFile.Field<string>("Banner_ContentType"),
                                           languageID = BannerFile.Field<long>("language_id"),
                                           bannerStatus = Convert.ToString(BannerFile.Field<bool>("Banner_Status"))
                                       }).ToList()
                                   }).ToList();
                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Lists the banners of a domain, one object per returned row. Besides the domain id, no
        /// filter is sent. Default_Status must be a non-null bit, or the mapping throws.
        /// </summary>
        public async Task<List<ClsBannerList>> getBannerList(long DomainID)
        {
            try
            {
                var ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                // This overload states ParameterDirection.Input explicitly. The parameter name is
                // passed exactly as written here.
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetBanner_List]"
                        , ObJParameterCOl, CommandType.StoredProcedure));
                List<ClsBannerList> lstRtn = new List<ClsBannerList>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsBannerList
                                   {
                                       refBannerID = row.Field<long>("RefBannerID"),
                                       bannerHeader = row.Field<string>("BannerHeader"),
                                       bannerFilepath = row.Field<string>("BannerFilePath"),
                                       bannerContenttype = row.Field<string>("BannerContentType"),
                                       bannerText = row.Field<string>("BannerText"),
                                       bannerStatus = row.Field<string>("BannerStatus"),
                                       typeOfbanner = row.Field<string>("type_of_banner"),
                                       frequency = row.Field<string>("Frequency"),
                                       defaultStatus = row.Field<bool>("Default_Status"),
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }

                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }



        /// <summary>
        /// Returns a single outcome string rather than rows. The consent is saved first, then each
        /// language version is written against the id that the first call returned.
        /// </summary>
        public async Task<string> AddModifyConsent(string UserCode, ClsConsent ObjConsent)
        {
            try
            {
                
                string Msg = "";
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjConsent.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Ref_Consent_ID", ObjConsent.Ref_Consent_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ConsentFor", ObjConsent.ConsentFor, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@RequireToUseSite", ObjConsent.RequireToUseSite, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsActive", ObjConsent.IsActive, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // A null scalar becomes 0 and is treated as the duplicate case below. Any positive
                // value is taken as the saved consent id.
                long ConsentID = Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyConsent]", paramCol, CommandType.StoredProcedure)));

                if (ConsentID > 0)
                {
                    // Versions must be non-null whenever the save succeeds, or ForEach throws
                    // NullReferenceException after the consent itself has already been written.
                    // Each version is written synchronously on the shared helper, outside
                    // Task.Run, and its scalar result is ignored.
                    ObjConsent.Versions.ForEach(Version =>
                    {
                        var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                        var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjConsent.Ref_Domain_ID, DbType.Int64);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@Ref_Consent_ID", ConsentID, DbType.Int64);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@Ref_ConsentVersion_ID", Version.Ref_ConsentVersion_ID, DbType.Int64);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@Ref_Language_ID", Version.Ref_Language_ID, DbType.Int64);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@ConsentType", Version.ConsentType, DbType.String);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@ConsentTitle", Version.ConsentTitle, DbType.String);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@PolicyStatement", Version.PolicyStatement, DbType.String);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@ConsentStatement", Version.ConsentStatement, DbType.String);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@ConsentLabel", Version.ConsentLabel, DbType.String);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@PPRTime", Version.PPRTime, DbType.Int16);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@IsDefault", Version.IsDefault, DbType.Boolean);
                        paramCol.Add(param);

                        param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                        paramCol.Add(param);

                        objDBHelper.ExecuteScalar("[API].[AddModifyConsentVersion]", paramCol, CommandType.StoredProcedure);

                    });
                }

                // Final Response
                if (ConsentID > 0 && ObjConsent.Ref_Consent_ID == 0) // Add
                {
                    // For example, Ref_Consent_ID 0 with a returned id of 9 gives CONSENTADDED.
                    // Ref_Consent_ID 9 with a returned id of 9 gives CONSENTUPDATED. A returned id
                    // of 0 gives CONSENTEXISTS, and in that case no version was written.
                    Msg = "CONSENTADDED";
                }
                else if (ConsentID > 0 && ObjConsent.Ref_Consent_ID > 0) // Update
                {
                    Msg = "CONSENTUPDATED";
                }
                else // Duplicate
                {
                    Msg = "CONSENTEXISTS";
                }

                return Msg;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Reads consents from the first table and their versions from the second, joined on
        /// Ref_Consent_ID. A consent with no matching version rows gets an empty Versions list. The
        /// second table is only read when the first table has rows.
        /// </summary>
        public async Task<List<ClsConsent>> GetConsentDetails(string UserCode, long DomainID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetConsentDetails]", paramCol, CommandType.StoredProcedure));
                List<ClsConsent> lstRtn = new List<ClsConsent>();
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // The list is replaced rather than appended to; the outcome is the same
                    // because the initial list is empty. IsActive must be a non-null bit here, and
                    // VersionNo and PPRTime must be int columns, since Field<Int32> rejects
                    // smallint or bigint.
                    lstRtn = (from row in Result.Tables[0].AsEnumerable()
                              select new ClsConsent
                              {
                                  Ref_Consent_ID = row.Field<long>("Ref_Consent_ID"),
                                  ConsentFor = row.Field<string>("ConsentFor"),
                                  LastVersionDate = row.Field<string>("LastVersionDate"),
                                  RequireToUseSite = row.Field<bool>("RequireToUseSite"),
                                  IsActive = row.Field<bool>("IsActive"),
                                  Versions = (from row1 in Result.Tables[1].AsEnumerable()
                                              where row1.Field<long>("Ref_Consent_ID") == row.Field<long>("Ref_Consent_ID")
                                              select new ClsConsentVersion
                                              {
                                                  Ref_ConsentVersion_ID = row1.Field<long>("Ref_ConsentVersion_ID"),
                                                  Ref_Language_ID = row1.Field<long>("Ref_Language_ID"),
                                                  LanguageName = row1.Field<string>("Language_Name"),
                                                  ConsentType = row1.Field<string>("ConsentType"),
                                                  ConsentTitle = row1.Field<string>("ConsentTitle"),
                                                  PolicyStatement = row1.Field<string>("PolicyStatement"),
                                                  ConsentStatement = row1.Field<string>("ConsentStatement"),
                                                  ConsentLabel = row1.Field<string>("ConsentLabel"),
                                                  VersionNo = row1.Field<Int32>("VersionNo"),
                                                  PPRTime = row1.Field<Int32>("PPRTime"),
                                                  IsDefault = row1.Field<bool>("IsDefault"),
                                                  IsActive = row1.Field<bool>("IsActive")
                                              }).ToList()
                              }).ToList();
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Sends every splash field, including the domain id as the last parameter, to
        /// AddModifySplash. The returned rows are mapped into assignment-module and object codes
        /// with status text. Both code columns must be non-null GUIDs, or the mapping throws.
        /// </summary>
        public async Task<List<ClsAMObjectCode>> AddModifySplash(string UserCode, ClsSplash objSplash)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@SplashID", objSplash.splashID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashName", objSplash.splashName, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashText", objSplash.splashText, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UploadType", objSplash.uploadType, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UploadAttachment", objSplash.uploadAttachment, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashType", objSplash.splashType, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Frequency", objSplash.frequency, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashExpiry", objSplash.splashExpiry, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Status", objSplash.status, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ViewMode", objSplash.viewMode, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@FullScreen", objSplash.fullScreen, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsSplashMandatory", objSplash.isSplashMandatory, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsConfete", objSplash.IsConfete, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@PPRTime", objSplash.PPRTime, DbType.Int16);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objSplash.domain_ID, DbType.Int64);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifySplash]", paramCol, CommandType.StoredProcedure));

                List<ClsAMObjectCode> lstRtn = new List<ClsAMObjectCode>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsAMObjectCode
                                   {
                                       ModuleCode = row.Field<Guid>("AssignmentModule_Code"),
                                       AMObjectCode = row.Field<Guid>("AM_Object_Code"),
                                       Response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Fetches splash rows for one splash id in one domain. ViewMode and FullScreen are not
        /// mapped here and keep their defaults, while PPRTime is read as a non-null int.
        /// </summary>
        public async Task<List<ClsSplash>> GetSplashDetails(string UserCode, long Ref_Domain_ID,long SplashID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashID", SplashID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetSplashDetails]", paramCol, CommandType.StoredProcedure));

                List<ClsSplash> lstRtn = new List<ClsSplash>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsSplash
                                   {
                                       splashID = row.Field<long>("Ref_Splash_ID"),
                                       splashName = row.Field<string>("SplashName"),
                                       splashType = row.Field<string>("SplashType"),
                                       uploadType = row.Field<string>("UploadType"),
                                       splashExpiry = row.Field<string>("SplashExpiry"),
                                       frequency = row.Field<string>("Frequency"),
                                       splashText = row.Field<string>("SplashText"),
                                       uploadAttachment = row.Field<string>("UploadAttachment"),
                                       isSplashMandatory = row.Field<bool>("IsSplashMandatory"),
                                       IsConfete = row.Field<bool>("IsConfete"),
                                       status = row.Field<bool>("Status"),
                                       PPRTime = row.Field<int>("PPRTime")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Ids travel as one string. Action is applied by the procedure, and only per-row Response
        /// text is returned.
        /// </summary>
        public async Task<List<ClsManageSplash>> ActiveDeactiveSplash(string UserCode, ClsManageSplash ObjSplash)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", ObjSplash.domainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@SplashIDs", ObjSplash.splashIDs, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Action", ObjSplash.action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveSplash]", paramCol, CommandType.StoredProcedure));

                List<ClsManageSplash> lstRtn = new List<ClsManageSplash>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsManageSplash
                                   {
                                       response = row.Field<string>("Response")
                                   }).ToList();
                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists every splash in a domain. The FilePath column is mapped into uploadAttachment.
        /// ViewMode and FullScreen are read here, but PPRTime is not and stays 0. FullScreen,
        /// IsSplashMandatory, IsConfete and Status must all be non-null bits.
        /// </summary>
        public async Task<List<ClsSplash>> GetSplashList(string UserCode, long Ref_Domain_ID)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetSplashList]", paramCol, CommandType.StoredProcedure));

                List<ClsSplash> lstRtn = new List<ClsSplash>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsSplash
                                   {
                                       splashID = row.Field<long>("Ref_Splash_ID"),
                                       splashName = row.Field<string>("SplashName"),
                                       splashType = row.Field<string>("SplashType"),
                                       uploadType = row.Field<string>("UploadType"),
                                       uploadAttachment = row.Field<string>("FilePath"),
                                       splashText = row.Field<string>("SplashText"),
                                       splashExpiry = row.Field<string>("SplashExpiry"),
                                       frequency = row.Field<string>("Frequency"),
                                       viewMode = row.Field<string>("ViewMode"),
                                       fullScreen = row.Field<bool>("FullScreen"),
                                       isSplashMandatory = row.Field<bool>("IsSplashMandatory"),
                                       IsConfete = row.Field<bool>("IsConfete"),
                                       status = row.Field<bool>("Status"),
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Sends the content type with its Action and IsActive flag in one call and maps the stored
        /// rows back. Ref_ContentType_ID and IsActive must be non-null in each returned row.
        /// </summary>
        public async Task<List<ClsContentType>> AddModifyContentType(string UserCode, ClsContentType ObjType)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", ObjType.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ContentTypeID", ObjType.ContentTypeID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ContentType", ObjType.ContentType, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Action", ObjType.Action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsActive", ObjType.IsActive, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyContentType]", paramCol, CommandType.StoredProcedure));

                List<ClsContentType> lstRtn = new List<ClsContentType>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsContentType
                                   {
                                       ContentTypeID = row.Field<long>("Ref_ContentType_ID"),
                                       ContentType = row.Field<string>("ContentType"),
                                       IsActive = row.Field<bool>("IsActive"),
                                       Response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends the blog fields, with PublishedDate bound as a string, plus Action and IsActive to
        /// AddModifyBlog. It maps each returned row back into a full blog object with its Response
        /// text. Ref_Blog_ID and IsActive must be non-null, and PublishedDate must come back as
        /// text.
        /// </summary>
        public async Task<List<ClsBlogs>> AddModifyBlog(string UserCode, ClsBlogs ObjBlog)
        {
            try
            {
                var paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var param = new DataHelper.DataHelper.DBParameter("@DomainID", ObjBlog.DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@BlogID", ObjBlog.BlogID, DbType.Int64);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Title", ObjBlog.Title, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Content", ObjBlog.Content, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ImageUrl", ObjBlog.ImageUrl, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@LinkUrl", ObjBlog.LinkUrl, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@AuthorName", ObjBlog.AuthorName, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@PublishedDate", ObjBlog.PublishedDate, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@ExtraInfo", ObjBlog.ExtraInfo, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@Action", ObjBlog.Action, DbType.String);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@IsActive", ObjBlog.IsActive, DbType.Boolean);
                paramCol.Add(param);

                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyBlog]", paramCol, CommandType.StoredProcedure));

                List<ClsBlogs> lstRtn = new List<ClsBlogs>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    var RtnData = (from row in Result.AsEnumerable()
                                   select new ClsBlogs
                                   {
                                       BlogID = row.Field<long>("Ref_Blog_ID"),
                                       Title = row.Field<string>("Title"),
                                       Content = row.Field<string>("Content"),
                                       ImageUrl = row.Field<string>("ImageUrl"),
                                       LinkUrl = row.Field<string>("LinkUrl"),
                                       AuthorName = row.Field<string>("AuthorName"),
                                       PublishedDate = row.Field<string>("PublishedDate"),
                                       ExtraInfo = row.Field<string>("ExtraInfo"),
                                       IsActive = row.Field<bool>("IsActive"),
                                       Response = row.Field<string>("Response")
                                   }).ToList();

                    lstRtn.AddRange(RtnData);
                }
                return lstRtn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Releases nothing, because no method keeps a helper or connection beyond its own call.
        /// </summary>
        public void Dispose()
        {
            
        }
    }

}
