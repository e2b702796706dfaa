/*
 * Saves learning-path master records (attendance, feedback, remark, status, stage and scoring
 * model) through one stored procedure per record type and returns what each procedure sends back.
 * Every method follows the same path. It copies the input object's properties and the caller's
 * UserCode into named parameters, creates a helper from _configuration, and runs the procedure on
 * a thread-pool thread. It then maps each returned row onto a new object of the input's type. The
 * methods share no state beyond _configuration, need no call order, and return an empty list when
 * the procedure yields no table or no rows.
 */
#region NameSpaces...
using System;
using System.Collections.Generic;
using System.Linq;
using Galravia.API.DataHelper.DataHelper;
using Microsoft.Extensions.Configuration;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.Entity.Admin.LearningPath;
#endregion

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        #region Attendance
        /// <summary>
        /// Add/Modify Attendance
        /// </summary>
        public async Task<List<ClsLearningAttendance>> AddModifyLearningAttendance(string UserCode, ClsLearningAttendance ObjAttendance)
        {
            // Any exception from building parameters, the database call or row mapping reaches the
            // caller unchanged; the catch only rethrows.
            try
            {
                // Parameter names must match the procedure's declared parameters, because the
                // helper sends the collection by name to a stored procedure.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjAttendance.DomainID, DbType.Int64));
                paramCol.Add(new DBParameter("@AttendanceID", ObjAttendance.AttendanceID, DbType.Int64));
                paramCol.Add(new DBParameter("@StageID", ObjAttendance.StageID, DbType.Int64));
                // StatusID and RemarkID go out as strings, unlike the Int64 keys above, and come
                // back through Field<string>.
                paramCol.Add(new DBParameter("@StatusID", ObjAttendance.StatusID, DbType.String));
                paramCol.Add(new DBParameter("@RemarkID", ObjAttendance.RemarkID, DbType.String));
                paramCol.Add(new DBParameter("@AttendanceName", ObjAttendance.AttendanceName, DbType.String));
                paramCol.Add(new DBParameter("@Description", ObjAttendance.Description, DbType.String));
                paramCol.Add(new DBParameter("@IsRemarkMandatory", ObjAttendance.IsRemarkMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsAttendanceMandatory", ObjAttendance.IsAttendanceMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@ActionBy", ObjAttendance.ActionBy, DbType.String));
                paramCol.Add(new DBParameter("@VisibleTo", ObjAttendance.VisibleTo, DbType.String));
                paramCol.Add(new DBParameter("@IsActive", ObjAttendance.IsActive, DbType.Boolean));
                // UserCode comes from the method argument rather than from ObjAttendance, so the
                // caller decides whose identity is recorded for the save.
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                paramCol.Add(new DBParameter("@EnableQrCode", ObjAttendance.EnableQrCode, DbType.Boolean));

                // A new helper is created for each call from the injected configuration, so
                // concurrent calls share no helper instance.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                
                // Task.Run moves the synchronous ExecuteDataTable call onto a pool thread. The
                // awaiting caller is freed, but a pool thread stays blocked for the whole database
                // round trip.
                var objAttendance = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningAttendance]", paramCol, CommandType.StoredProcedure));
                // Starts empty, so a null table or zero rows yields an empty list rather than
                // null.
                List<ClsLearningAttendance> lstAttendance = new List<ClsLearningAttendance>();
                // The null check comes first, so Rows is never read on a null table.
                if (objAttendance != null && objAttendance.Rows.Count > 0)
                {
                    // Field<T> on a value type such as long or bool throws if the cell is DBNull
                    // or holds a different CLR type, for example an int column read as long.
                    // Field<string> returns null for DBNull. DomainID is not read back, so it
                    // keeps its default in each returned object.
                    var attendanceList = objAttendance.AsEnumerable().Select(row => new ClsLearningAttendance
                    {
                        AttendanceID = row.Field<long>("Ref_Attendance_ID"),
                        StageID = row.Field<long>("Ref_Stage_ID"),
                        StatusID = row.Field<string>("Ref_Status_ID"),
                        RemarkID = row.Field<string>("Ref_Remark_ID"),
                        AttendanceName = row.Field<string>("AttendanceName"),
                        Description = row.Field<string>("AttendanceDescription"),
                        IsRemarkMandatory = row.Field<bool>("IsRemarkMandatory"),
                        IsAttendanceMandatory = row.Field<bool>("IsAttendanceMandatory"),
                        ActionBy = row.Field<string>("ActionBy"),
                        VisibleTo = row.Field<string>("VisibleTo"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response"),
                        EnableQrCode = row.Field<bool>("EnableQrCode")
                    }).ToList();
                    // The list holds one object per returned row, in the table's row order.
                    lstAttendance.AddRange(attendanceList);
                }
                // The result is whatever rows the procedure returns, not just the saved record, so
                // a caller wanting one item must pick it out.
                return lstAttendance;
            }
            catch
            {
                // A bare throw keeps the original stack trace, unlike throw with the exception
                // variable.
                throw;
            }
        }
        #endregion

        #region Feedback
        /// <summary>
        /// Add/Modify Feedback
        /// </summary>
        public async Task<List<ClsLearningFeedback>> AddModifyLearningFeedback(string UserCode, ClsLearningFeedback ObjFeedback)
        {
            try
            {
                // Feedback sends the same DomainID, stage and remark keys as attendance, plus
                // RatingID as a string.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjFeedback.DomainID, DbType.Int64));
                paramCol.Add(new DBParameter("@FeedbackID", ObjFeedback.FeedbackID, DbType.Int64));
                paramCol.Add(new DBParameter("@StageID", ObjFeedback.StageID, DbType.Int64));
                paramCol.Add(new DBParameter("@RatingID", ObjFeedback.RatingID, DbType.String));
                paramCol.Add(new DBParameter("@RemarkID", ObjFeedback.RemarkID, DbType.String));
                paramCol.Add(new DBParameter("@FeedbackName", ObjFeedback.FeedbackName, DbType.String));
                paramCol.Add(new DBParameter("@ActionBy", ObjFeedback.ActionBy, DbType.String));
                paramCol.Add(new DBParameter("@VisibleTo", ObjFeedback.VisibleTo, DbType.String));
                paramCol.Add(new DBParameter("@IsRemarkMandatory", ObjFeedback.IsRemarkMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsRatingMandatory", ObjFeedback.IsRatingMandatory, DbType.Boolean));
                // RemarkOpenText is a flag, sent as Boolean and read back with Field<bool>, not a
                // text value.
                paramCol.Add(new DBParameter("@RemarkOpenText", ObjFeedback.RemarkOpenText, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsActive", ObjFeedback.IsActive, DbType.Boolean));
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The helper runs on a pool thread as in the attendance method. An exception
                // raised there resurfaces at this await and then passes through the catch below.
                var objFeedback = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningFeedback]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningFeedback> lstFeedback = new List<ClsLearningFeedback>();
                // Either a null table or a table with no rows leaves lstFeedback empty.
                if (objFeedback != null && objFeedback.Rows.Count > 0)
                {
                    // Every non-nullable column read here (Ref_Feedback_ID, Ref_Stage_ID, the
                    // three flag columns and ACTIVE_FLAG) must be non-null in every row, or
                    // mapping throws. DomainID is not mapped back.
                    var feedbackList = objFeedback.AsEnumerable().Select(row => new ClsLearningFeedback
                    {
                        FeedbackID = row.Field<long>("Ref_Feedback_ID"),
                        StageID = row.Field<long>("Ref_Stage_ID"),
                        RatingID = row.Field<string>("Ref_Rating_ID"),
                        RemarkID = row.Field<string>("Ref_Remark_ID"),
                        FeedbackName = row.Field<string>("FeedbackName"),
                        ActionBy = row.Field<string>("ActionBy"),
                        VisibleTo = row.Field<string>("VisibleTo"),
                        IsRemarkMandatory = row.Field<bool>("IsRemarkMandatory"),
                        IsRatingMandatory = row.Field<bool>("IsRatingMandatory"),
                        RemarkOpenText = row.Field<bool>("RemarkOpenText"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response")
                    }).ToList();
                    lstFeedback.AddRange(feedbackList);
                }
                // Returns the mapped rows; a caller checking Response must read it per item,
                // because each row carries its own value.
                return lstFeedback;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Remark
        /// <summary>
        /// Add/Modify Remark
        /// </summary>
        public async Task<List<ClsLearningRemark>> AddModifyLearningRemark(string UserCode, ClsLearningRemark ObjRemark)
        {
            try
            {
                // The remark procedure takes no stage key, only the domain, remark and rating
                // identifiers plus descriptive fields.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjRemark.DomainID, DbType.Int64));
                // Here RemarkID is the record's own key and goes out as Int64, while the
                // attendance, feedback and status methods send a RemarkID as a string.
                paramCol.Add(new DBParameter("@RemarkID", ObjRemark.RemarkID, DbType.Int64));
                paramCol.Add(new DBParameter("@RatingID", ObjRemark.RatingID, DbType.String));
                paramCol.Add(new DBParameter("@RemarkName", ObjRemark.RemarkName, DbType.String));
                paramCol.Add(new DBParameter("@RemarkType", ObjRemark.RemarkType, DbType.String));
                paramCol.Add(new DBParameter("@RemarkDescription", ObjRemark.RemarkDescription, DbType.String));
                paramCol.Add(new DBParameter("@IsActive", ObjRemark.IsActive, DbType.Boolean));
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Same pattern as the methods above: one new helper and one pool-thread call per
                // invocation.
                var objRemark = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningRemark]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningRemark> lstRemark = new List<ClsLearningRemark>();
                if (objRemark != null && objRemark.Rows.Count > 0)
                {
                    // Ref_Remark_ID is read with Field<long>, so the procedure must return it as a
                    // bigint column with no nulls.
                    var remarkList = objRemark.AsEnumerable().Select(row => new ClsLearningRemark
                    {
                        RemarkID = row.Field<long>("Ref_Remark_ID"),
                        RatingID = row.Field<string>("Ref_Rating_ID"),
                        RemarkName = row.Field<string>("RemarkName"),
                        RemarkType = row.Field<string>("RemarkType"),
                        RemarkDescription = row.Field<string>("RemarkDescription"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response")
                    }).ToList();
                    lstRemark.AddRange(remarkList);
                }
                // An empty list means the procedure returned no rows; it is not an error signal,
                // since errors arrive as exceptions.
                return lstRemark;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Status
        /// <summary>
        /// Add/Modify Status
        /// </summary>
        public async Task<List<ClsLearningStatus>> AddModifyLearningStatus(string UserCode, ClsLearningStatus ObjStatus)
        {
            try
            {
                // The status record's own key, StatusID, goes out as Int64, and its linked
                // RemarkID as a string.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjStatus.DomainID, DbType.Int64));
                paramCol.Add(new DBParameter("@StatusID", ObjStatus.StatusID, DbType.Int64));
                paramCol.Add(new DBParameter("@RemarkID", ObjStatus.RemarkID, DbType.String));
                paramCol.Add(new DBParameter("@StatusName", ObjStatus.StatusName, DbType.String));
                paramCol.Add(new DBParameter("@StatusDefinition", ObjStatus.StatusDefinition, DbType.String));
                paramCol.Add(new DBParameter("@StatusDescription", ObjStatus.StatusDescription, DbType.String));
                paramCol.Add(new DBParameter("@IsRemarkMandatory", ObjStatus.IsRemarkMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsActive", ObjStatus.IsActive, DbType.Boolean));
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                // IsDefault is added after UserCode; the order within the collection does not
                // matter as long as names match the procedure.
                paramCol.Add(new DBParameter("@IsDefault", ObjStatus.IsDefault, DbType.Boolean));
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The result table's columns must include IsDefault, or the mapping below throws
                // when the column is missing.
                var objStatus = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningStatus]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningStatus> lstStatus = new List<ClsLearningStatus>();
                if (objStatus != null && objStatus.Rows.Count > 0)
                {
                    // Mapping creates objects lazily inside Select, and ToList forces it. A bad
                    // cell in any row therefore aborts the whole list, not just that row.
                    var statusList = objStatus.AsEnumerable().Select(row => new ClsLearningStatus
                    {
                        StatusID = row.Field<long>("Ref_Status_ID"),
                        RemarkID = row.Field<string>("Ref_Remark_ID"),
                        StatusName = row.Field<string>("StatusName"),
                        StatusDefinition = row.Field<string>("StatusDefinition"),
                        StatusDescription = row.Field<string>("StatusDescription"),
                        IsRemarkMandatory = row.Field<bool>("IsRemarkMandatory"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response"),
                        IsDefault = row.Field<bool>("IsDefault")
                    }).ToList();
                    lstStatus.AddRange(statusList);
                }
                // Returns one ClsLearningStatus per row; if the table is null or has no rows, the
                // list is empty.
                return lstStatus;
            } catch
            {
                throw;
            }
        }
        #endregion

        #region Stage
        /// <summary>
        /// Add/Modify Stage
        /// </summary>
        public async Task<List<ClsLearningStage>> AddModifyLearningStage(string UserCode, ClsLearningStage ObjStage)
        {
            try
            {
                // Stage has the fewest inputs among the record types that carry links: its domain,
                // key, name, description, sequence and active flag.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjStage.DomainID, DbType.Int64));
                paramCol.Add(new DBParameter("@StageID", ObjStage.StageID, DbType.Int64));
                paramCol.Add(new DBParameter("@StageName", ObjStage.StageName, DbType.String));
                paramCol.Add(new DBParameter("@StageDescription", ObjStage.StageDescription, DbType.String));
                // Sequence goes out as a string-typed parameter but is read back with Field<int>,
                // so the returned Sequence column must be an int.
                paramCol.Add(new DBParameter("@Sequence", ObjStage.Sequence, DbType.String));
                paramCol.Add(new DBParameter("@IsActive", ObjStage.IsActive, DbType.Boolean));
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                
                // Runs the stage procedure on a pool thread and waits for its table without
                // blocking the caller's thread.
                var objStage = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningStage]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningStage> lstStage = new List<ClsLearningStage>();
                if (objStage != null && objStage.Rows.Count > 0)
                {
                    // StageID comes from Ref_Stage_ID, the same column the attendance and feedback
                    // mappings read for their StageID.
                    var stageList = objStage.AsEnumerable().Select(row => new ClsLearningStage
                    {
                        StageID = row.Field<long>("Ref_Stage_ID"),
                        StageName = row.Field<string>("StageName"),
                        StageDescription = row.Field<string>("StageDescription"),
                        Sequence = row.Field<int>("Sequence"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response")
                    }).ToList();
                    // Adds the mapped stages to the empty list, so the list ends with exactly one
                    // item per row.
                    lstStage.AddRange(stageList);
                }
                return lstStage;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region ScoringModel
        /// <summary>
        /// Add/Modify ScoringModel
        /// </summary>
        public async Task<List<ClsLearningScoringModel>> AddModifyLearningScoringModel(string UserCode, ClsLearningScoringModel ObjScoringModel)
        {
            try
            {
                // The scoring model takes only its domain, key, name, description and active flag,
                // with no links to other record types.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@DomainID", ObjScoringModel.DomainID, DbType.Int64));
                paramCol.Add(new DBParameter("@ScoringModelID", ObjScoringModel.ScoringModelID, DbType.Int64));
                paramCol.Add(new DBParameter("@ScoringModelName", ObjScoringModel.ScoringModelName, DbType.String));
                paramCol.Add(new DBParameter("@ScoringModelDescription", ObjScoringModel.ScoringModelDescription, DbType.String));
                paramCol.Add(new DBParameter("@IsActive", ObjScoringModel.IsActive, DbType.Boolean));
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Executes the scoring-model procedure the same way as the other methods. The
                // returned table must carry Ref_ScoringModel_ID, ScoringModelName,
                // ScoringModelDescription, ACTIVE_FLAG and Response.
                var objScoringModel = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningScoringModel]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningScoringModel> lstScoringModel = new List<ClsLearningScoringModel>();
                if (objScoringModel != null && objScoringModel.Rows.Count > 0)
                {
                    // Ref_ScoringModel_ID and ACTIVE_FLAG are read as non-nullable long and bool,
                    // so a null in either column throws during mapping.
                    var scoringModelList = objScoringModel.AsEnumerable().Select(row => new ClsLearningScoringModel
                    {
                        ScoringModelID = row.Field<long>("Ref_ScoringModel_ID"),
                        ScoringModelName = row.Field<string>("ScoringModelName"),
                        ScoringModelDescription = row.Field<string>("ScoringModelDescription"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response")
                    }).ToList();
                    lstScoringModel.AddRange(scoringModelList);
                }
                // Returns an empty list when no rows come back, otherwise one scoring model per
                // row with DomainID left at its default.
                return lstScoringModel;
            }
            catch
            {
                // Rethrows with the original stack trace.
                throw;
            }
        }
        #endregion
    }
}
