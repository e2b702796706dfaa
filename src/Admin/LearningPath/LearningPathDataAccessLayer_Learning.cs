/*
 * Wraps SQL Server stored procedures in the API schema for learning-path administration. Three
 * methods read lists: conditions, learning paths with versions, and steps. Three methods save
 * learning info, milestones and score cards. Every method builds a DBParameterCollection from its
 * arguments, creates an MSSqlDBHelper from the shared _configuration field, and runs one procedure
 * through Task.Run. It then maps the first result table into entity objects, or into a JSON string
 * for the step list. The methods share no state beyond _configuration, so they can be called in
 * any order, and each rethrows any exception unchanged.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// To Get Learning Path Condition List
        /// </summary>
        public async Task<List<ClsConditions>> GetLearningPathConditionList(long DomainID, string ObjectType, string ObjectID)
        {
            // The catch block only does a bare throw, which keeps the original stack trace. Errors
            // from the helper, or from reading a column during mapping, reach the caller as they
            // were raised.
            try
            {
                // Each parameter name must match a parameter of the stored procedure, because the
                // helper passes the collection by name.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objParam);

                // ObjectType and ObjectID both go out as DbType.String, so any numeric ID must
                // arrive here already formatted as text.
                objParam = new DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ObjectID", ObjectID, DbType.String);
                paramCol.Add(objParam);

                // A new helper is created for every call from _configuration, and no connection
                // object is kept on this class between calls.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Task.Run moves the synchronous ExecuteDataSet onto a thread-pool thread so the
                // caller can await it. The database work still occupies that pool thread until it
                // finishes.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathConditionList]", paramCol, CommandType.StoredProcedure));

                // The list is created before the checks, so the method returns an empty list,
                // never null, when the helper returns no data set, no tables or no rows.
                List<ClsConditions> lstConditions = new List<ClsConditions>();
                // The && order matters: Tables[0] is only read after Tables.Count > 0 has been
                // confirmed, so an empty data set never throws IndexOutOfRangeException.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first table is read; any further result sets from the procedure are
                    // ignored. Field<string> yields null for a DBNull value, but a missing column
                    // name throws ArgumentException, which is rethrown below.
                    IList<ClsConditions> rowList = ds.Tables[0].AsEnumerable().Select(row => new ClsConditions
                    {
                        Conditions = row.Field<string>("Conditions"),
                        ConditionsType = row.Field<string>("ConditionsType")
                    }).ToList();

                    lstConditions.AddRange(rowList);
                }
                return lstConditions;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Get Learning Path With Version List
        /// </summary>
        public async Task<List<ClsLearningPathVersionList>> GetLearningPathWithVersionList(string UserCode, ClsLearningPathVersionFilter ObjLearningPathFilter)
        {
            try
            {
                // DomainID comes from the filter object, while UserCode is a separate argument, so
                // callers must set DomainID on the filter before calling.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", ObjLearningPathFilter.DomainID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParam);

                // The ID-list filters (LearningPathIDs, TopicIDs, TrainingIDs, CategoryIDs,
                // LanguageIDs) are each sent as one string. Splitting them into separate values is
                // left to the procedure.
                objParam = new DBParameter("@LearningPathIDs", ObjLearningPathFilter.LearningPathIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@Level", ObjLearningPathFilter.Level, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@TopicIDs", ObjLearningPathFilter.TopicIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@TrainingIDs", ObjLearningPathFilter.TrainingIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@CategoryIDs", ObjLearningPathFilter.CategoryIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@LanguageIDs", ObjLearningPathFilter.LanguageIDs, DbType.String);
                paramCol.Add(objParam);

                // The feedback, mandatory and rating filters go out as DbType.String here, while
                // the AddModify methods below send their flags as DbType.Boolean.
                objParam = new DBParameter("@IsFeedback", ObjLearningPathFilter.IsFeedback, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsManagerFeedback", ObjLearningPathFilter.IsManagerFeedback, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsMandatory", ObjLearningPathFilter.IsMandatory, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsRating", ObjLearningPathFilter.IsRating, DbType.String);
                paramCol.Add(objParam);

                // VersionNoForm and VersionNoTo are both passed as strings with the same DbType,
                // so no numeric check happens on this side.
                objParam = new DBParameter("@VersionNoForm", ObjLearningPathFilter.VersionNoForm, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@VersionNoTo", ObjLearningPathFilter.VersionNoTo, DbType.String);
                paramCol.Add(objParam);

                // DueDate and ExpiryDate travel as strings here and are read back as strings in
                // the mapping below. Any date parsing or formatting therefore happens in SQL, not
                // in this method.
                objParam = new DBParameter("@DueDate", ObjLearningPathFilter.DueDate, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ExpiryDate", ObjLearningPathFilter.ExpiryDate, DbType.String);
                paramCol.Add(objParam);

                // The CatalougeAvailable filter is sent under that name, while the returned column
                // it relates to is read as VisibleInCatelogue. Both spellings must stay as they
                // are to match the procedure.
                objParam = new DBParameter("@CatalougeAvailable", ObjLearningPathFilter.CatalougeAvailable, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@CertificateAvailable", ObjLearningPathFilter.CertificateAvailable, DbType.String);
                paramCol.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is used here rather than ExecuteDataTable, but only Tables[0] is
                // consumed afterwards.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathWithVersionList]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningPathVersionList> lstVersionList = new List<ClsLearningPathVersionList>();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Field<long>, Field<int> and Field<bool> unbox exactly. Ref_LP_ID must be a
                    // bigint column, VersionNo, NoOfSteps and Active_Flag must be int, and the
                    // three flags must be bit. A DBNull or a different SQL type in any of them
                    // throws InvalidCastException and fails the whole call. Active_Flag is read as
                    // int here, whereas the save methods read ACTIVE_FLAG as bool.
                    IList<ClsLearningPathVersionList> rowList = ds.Tables[0].AsEnumerable().Select(row => new ClsLearningPathVersionList
                    {
                        ID = row.Field<long>("Ref_LP_ID"),
                        TopicName = row.Field<string>("Topic_Name"),
                        TrainingName = row.Field<string>("TrainingName"),
                        CategoryName = row.Field<string>("CategoryName"),
                        LevelName = row.Field<string>("Level_Name"),
                        LearningPathID = row.Field<string>("LearningPathID"),
                        Name = row.Field<string>("LearningPath_Name"),
                        VersionNo = row.Field<int>("VersionNo"),
                        NoOfSteps = row.Field<int>("NoOfSteps"),
                        DueDate = row.Field<string>("DueDate"),
                        ExpiryDate = row.Field<string>("ExpiryDate"),
                        IsMandatory = row.Field<bool>("IsMandatory"),
                        IsCertificate = row.Field<bool>("IsCertificate"),
                        VisibleInCatelogue = row.Field<bool>("VisibleInCatelogue"),
                        Active_Flag = row.Field<int>("Active_Flag"),
                        CreatedBy = row.Field<string>("CreatedBy"),
                        UpdatedBy = row.Field<string>("UpdatedBy"),
                        VersionCreatedDate = row.Field<string>("VersionCreatedDate"),
                        VersionUpdatedDate = row.Field<string>("VersionUpdatedDate")
                    }).ToList();

                    // Rows are added in the order the procedure returned them, since no sorting
                    // happens in this method.
                    lstVersionList.AddRange(rowList);
                }
                return lstVersionList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Get Learning Path Step List
        /// </summary>
        public async Task<string> GetLearningPathStepList(string UserCode, ClsLearningPathVersionFilter ObjLearningPathFilter)
        {
            // Unlike the other methods, this one returns raw JSON text instead of typed objects,
            // so new columns added in the procedure appear in the output without changing this
            // code.
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", ObjLearningPathFilter.DomainID, DbType.Int64);
                paramCol.Add(objParam);

                // Only a subset of the filter is sent: domain, learning path IDs, topic IDs,
                // mandatory flag, catalogue flag and LearningPathStatus. The remaining filter
                // properties are ignored by this method.
                objParam = new DBParameter("@LearningPathIDs", ObjLearningPathFilter.LearningPathIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@TopicIDs", ObjLearningPathFilter.TopicIDs, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsMandatory", ObjLearningPathFilter.IsMandatory, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@CatalougeAvailable", ObjLearningPathFilter.CatalougeAvailable, DbType.String);
                paramCol.Add(objParam);

                // LearningPathStatus is sent only by this method; GetLearningPathWithVersionList
                // does not pass it.
                objParam = new DBParameter("@LearningPathStatus", ObjLearningPathFilter.LearningPathStatus, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParam);

                // Callers receive this initial value unchanged when the table is null or has no
                // rows. They should check for it before deserializing, because it is not a JSON
                // array.
                string ObjResponse = "";
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataTable returns a single table, so no Tables.Count check is needed
                // below.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLearningPathStepList]", paramCol, CommandType.StoredProcedure));

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Newtonsoft serializes a DataTable as an array with one object per row, keyed
                    // by column name. For example, a two-row table with columns A and B becomes
                    // [{"A":..,"B":..},{"A":..,"B":..}]. Renaming a column in SQL therefore
                    // renames the JSON key.
                    ObjResponse = JsonConvert.SerializeObject(dt);
                }
                return ObjResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Add/Modify Learning Info
        /// </summary>
        public async Task<List<ClsLearningInfo>> AddModifyLearningInfo(string UserCode, ClsLearningInfo ObjLearningInfo)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", ObjLearningInfo.DomainID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@TopicID", ObjLearningInfo.TopicID, DbType.Int64);
                paramCol.Add(objParam);

                // The entity's InfoID is sent as @LearningInfoID. This method has no branch for
                // insert versus update, so that choice rests entirely with the procedure.
                objParam = new DBParameter("@LearningInfoID", ObjLearningInfo.InfoID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@InfoName", ObjLearningInfo.InfoName, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@Description", ObjLearningInfo.Description, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@InfoImage", ObjLearningInfo.InfoImage, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@InfoType", ObjLearningInfo.InfoType, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@FileUrl", ObjLearningInfo.FileUrl, DbType.String);
                paramCol.Add(objParam);

                // ViewInPopup is sent as DbType.String, yet the mapping below reads it back with
                // Field<bool>, so the column returned must be bit.
                objParam = new DBParameter("@ViewInPopup", ObjLearningInfo.ViewInPopup, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@VisibleTo", ObjLearningInfo.VisibleTo, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsActive", ObjLearningInfo.IsActive, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The procedure's result table is treated as the saved record(s), and it is mapped
                // back into new ClsLearningInfo objects rather than into the object passed in.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningInfo]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningInfo> lstClsLearningInfo = new List<ClsLearningInfo>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The returned objects do not get DomainID set, and Description is read from
                    // the InfoDescription column rather than Description. Field<string?> behaves
                    // like Field<string> at runtime and returns null for DBNull. Ref_Topic_ID,
                    // Ref_LearningInfo_ID, ViewInPopup and ACTIVE_FLAG must be non-null, or
                    // InvalidCastException is thrown.
                    IList<ClsLearningInfo> rowList = dt.AsEnumerable().Select(row => new ClsLearningInfo
                    {
                        TopicID = row.Field<long>("Ref_Topic_ID"),
                        InfoID = row.Field<long>("Ref_LearningInfo_ID"),
                        InfoName = row.Field<string>("InfoName"),
                        InfoType = row.Field<string>("InfoType"),
                        FileUrl = row.Field<string?>("FileUrl"),
                        Description = row.Field<string?>("InfoDescription"),
                        InfoImage = row.Field<string?>("InfoImage"),
                        VisibleTo = row.Field<string?>("VisibleTo"),
                        ViewInPopup = row.Field<bool>("ViewInPopup"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string?>("Response")
                    }).ToList();

                    // An empty result table leaves the list empty, so callers get zero items
                    // rather than an exception when the procedure returns nothing.
                    lstClsLearningInfo.AddRange(rowList);
                }
                return lstClsLearningInfo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Add/Modify Learning Milestone
        /// </summary>
        public async Task<List<ClsLearningMilestone>> AddModifyLearningMilestone(string UserCode, ClsLearningMilestone ObjMilestone)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", ObjMilestone.DomainID, DbType.Int64);
                paramCol.Add(objParam);

                // MilestoneID and StageID go out as Int64. The values are passed through as given,
                // with no check here that they are positive or exist.
                objParam = new DBParameter("@MilestoneID", ObjMilestone.MilestoneID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@StageID", ObjMilestone.StageID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@MilestoneName", ObjMilestone.MilestoneName, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@Description", ObjMilestone.Description, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ActionBy", ObjMilestone.ActionBy, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@VisibleTo", ObjMilestone.VisibleTo, DbType.String);
                paramCol.Add(objParam);

                // The three remark and date flags and IsActive are sent as DbType.Boolean and read
                // back with Field<bool>, so a DBNull in any of them throws on the way back.
                objParam = new DBParameter("@IsRemark", ObjMilestone.IsRemark, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsRemarkMandatory", ObjMilestone.IsRemarkMandatory, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsDateMandatory", ObjMilestone.IsDateMandatory, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsActive", ObjMilestone.IsActive, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The same execute-then-map pattern as AddModifyLearningInfo applies, with the
                // result table describing the milestone after the procedure ran.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningMilestone]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningMilestone> lstMilestone = new List<ClsLearningMilestone>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Description maps from MilestoneDescription, and IsActive from ACTIVE_FLAG,
                    // so SQL column names differ from the entity names. Ref_Milestone_ID and
                    // Ref_Stage_ID must be bigint and non-null. Response is read as a nullable
                    // string from every row.
                    IList<ClsLearningMilestone> rowList = dt.AsEnumerable().Select(row => new ClsLearningMilestone
                    {
                        MilestoneID = row.Field<long>("Ref_Milestone_ID"),
                        StageID = row.Field<long>("Ref_Stage_ID"),
                        MilestoneName = row.Field<string>("MilestoneName"),
                        Description = row.Field<string?>("MilestoneDescription"),
                        ActionBy = row.Field<string?>("ActionBy"),
                        VisibleTo = row.Field<string?>("VisibleTo"),
                        IsRemark = row.Field<bool>("IsRemark"),
                        IsRemarkMandatory = row.Field<bool>("IsRemarkMandatory"),
                        IsDateMandatory = row.Field<bool>("IsDateMandatory"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string?>("Response")
                    }).ToList();

                    lstMilestone.AddRange(rowList);
                }
                return lstMilestone;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Add/Modify Learning Score Card
        /// </summary>
        public async Task<List<ClsLearningScoreCard>> AddModifyLearningScoreCard(string UserCode, ClsLearningScoreCard ObjScoreCard)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objParam = new DBParameter("@DomainID", ObjScoreCard.DomainID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ScoreCardID", ObjScoreCard.ScoreCardID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@StageID", ObjScoreCard.StageID, DbType.Int64);
                paramCol.Add(objParam);

                // ScoringModelID is sent alongside StageID, and both are read back below from
                // Ref_ScoringModel_ID and Ref_Stage_ID.
                objParam = new DBParameter("@ScoringModelID", ObjScoreCard.ScoringModelID, DbType.Int64);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ScoreCardName", ObjScoreCard.ScoreCardName, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@Description", ObjScoreCard.Description, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ActionBy", ObjScoreCard.ActionBy, DbType.String);
                paramCol.Add(objParam);

                objParam = new DBParameter("@VisibleTo", ObjScoreCard.VisibleTo, DbType.String);
                paramCol.Add(objParam);

                // ShowInPersent is a Boolean, while ScoreOutOff and PassingScore are Int32. No
                // relation between the two scores is checked here; any such rule lives in the
                // procedure.
                objParam = new DBParameter("@ShowInPersent", ObjScoreCard.ShowInPersent, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@ScoreOutOff", ObjScoreCard.ScoreOutOff, DbType.Int32);
                paramCol.Add(objParam);

                objParam = new DBParameter("@PassingScore", ObjScoreCard.PassingScore, DbType.Int32);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsRemark", ObjScoreCard.IsRemark, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsRemarkMandatory", ObjScoreCard.IsRemarkMandatory, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@IsActive", ObjScoreCard.IsActive, DbType.Boolean);
                paramCol.Add(objParam);

                objParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The procedure is run on a pool thread like the others, and its single result
                // table becomes the returned list.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningScoreCard]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningScoreCard> lstScoreCard = new List<ClsLearningScoreCard>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // ScoreOutOff and PassingScore must come back as int columns, and the ID
                    // columns as bigint. Field<int> on a bigint or decimal column throws
                    // InvalidCastException even when the value would fit. Description is read from
                    // ScoreCardDescription.
                    IList<ClsLearningScoreCard> rowList = dt.AsEnumerable().Select(row => new ClsLearningScoreCard
                    {
                        ScoreCardID = row.Field<long>("Ref_ScoreCard_ID"),
                        StageID = row.Field<long>("Ref_Stage_ID"),
                        ScoringModelID = row.Field<long>("Ref_ScoringModel_ID"),
                        ScoreCardName = row.Field<string>("ScoreCardName"),
                        Description = row.Field<string?>("ScoreCardDescription"),
                        ActionBy = row.Field<string?>("ActionBy"),
                        VisibleTo = row.Field<string?>("VisibleTo"),
                        ShowInPersent = row.Field<bool>("ShowInPersent"),
                        ScoreOutOff = row.Field<int>("ScoreOutOff"),
                        PassingScore = row.Field<int>("PassingScore"),
                        IsRemark = row.Field<bool>("IsRemark"),
                        IsRemarkMandatory = row.Field<bool>("IsRemarkMandatory"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string?>("Response")
                    }).ToList();

                    lstScoreCard.AddRange(rowList);
                }
                return lstScoreCard;
            }
            catch
            {
                // As in every method here, the exception is rethrown with its original stack
                // trace, and no partial list is returned.
                throw;
            }
        }
    }
}
