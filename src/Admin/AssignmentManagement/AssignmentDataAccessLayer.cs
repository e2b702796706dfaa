/*
 * Reads and writes learning-assignment data for an admin API by calling SQL Server stored
 * procedures through the DataHelper library, and shapes the results into entity lists, JSON
 * strings or short status strings. Each public method builds its own DBParameterCollection from a
 * request or filter object plus the calling user's code, creates a fresh MSSqlDBHelper from the
 * stored configuration, runs one procedure inside Task.Run, and maps the returned rows. The
 * per-user report methods share one result shape: a users table, a user-to-master mapping table,
 * and a table of per-user rows linked by Ref_User_ID. Two write methods run a main procedure first
 * and then follow-up procedures keyed on the first row it returns. The only state shared between
 * calls is the configuration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.AssignmentManagement;
using System.Data;
using Newtonsoft.Json;
using System.Linq;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Admin.Report;
using System.Threading.Tasks;
using System.Data.SqlTypes;
using DB = Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.AssignmentManagement
{
    /// <summary>
    /// Methods do not depend on one another and need no call order; each builds its own parameters
    /// and database helper, so the instance carries only the configuration between calls.
    /// Exceptions from the helper or from row mapping pass back to the caller through the catch
    /// blocks rather than being turned into result values.
    /// </summary>
    public class AssignmentDataAccessLayer : IDisposable
    {

        /// <summary>
        /// Configuration handed to every MSSqlDBHelper this class creates. It is set once in the
        /// constructor and only read afterwards; nothing else is cached per instance.
        /// </summary>
        IConfiguration _configuration;
        /// <summary>
        /// Stores the configuration reference as given. No null check is made here, so the value is
        /// first used when a method builds its helper.
        /// </summary>
        public AssignmentDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        #region Lock/Unlock Assessments
        /// <summary>
        /// Runs [API].[GetLockedAssessment] with the domain, the caller's code and about forty
        /// optional filters, then assembles a ClsLockedAssessment from three result tables: users
        /// (0), user-master mappings (1) and locked assessment rows (2). The three lists are
        /// attached only when table 0 has at least one row, so a search that matches no users
        /// returns the response object in its freshly constructed state.
        /// </summary>
        public async Task<ClsLockedAssessment> GetLockedAssessment(string UserCode, ClsLockedAssessmentFilters ObjLockedAssessmentFilters)
        {
            try
            {
                ClsLockedAssessment ObjResponse = new ClsLockedAssessment();
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                // Parameters are passed to a stored procedure, so each name must match a parameter
                // the procedure declares. The domain id goes as Int64; most filters that follow
                // are sent as strings whose format the procedure parses.
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjLockedAssessmentFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjLockedAssessmentFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjLockedAssessmentFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjLockedAssessmentFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldCode", ObjLockedAssessmentFilters.UserFieldCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldValue", ObjLockedAssessmentFilters.UserFieldValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceIDs", ObjLockedAssessmentFilters.AudienceIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TopicIDs", ObjLockedAssessmentFilters.TopicIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentIDs", ObjLockedAssessmentFilters.AssessmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionBank", ObjLockedAssessmentFilters.QuestionBank, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionCategoryIDs", ObjLockedAssessmentFilters.QuestionCategoryIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionComplexityIDs", ObjLockedAssessmentFilters.QuestionComplexityIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreDisplayType", ObjLockedAssessmentFilters.ScoreDisplayType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Minimum-passing bounds travel as strings, while the count, time, duration, score
                // and attempt bounds further down travel as Int32. Changing a DbType here changes
                // the type the procedure receives for that filter.
                Parameter = new DB.DBParameter("@MinimumPassingFrom", ObjLockedAssessmentFilters.MinimumPassingFrom, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MinimumPassingTo", ObjLockedAssessmentFilters.MinimumPassingTo, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Competency", ObjLockedAssessmentFilters.Competency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Proficiency", ObjLockedAssessmentFilters.Proficiency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningInterventionGroupIDs", ObjLockedAssessmentFilters.LearningInterventionGroupIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentLevel", ObjLockedAssessmentFilters.AssessmentLevel, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Catalogue", ObjLockedAssessmentFilters.Catalogue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CertificateAvailable", ObjLockedAssessmentFilters.CertificateAvailable, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentMandatory", ObjLockedAssessmentFilters.AssessmentMandatory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentStatus", ObjLockedAssessmentFilters.AssessmentStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentSequence", ObjLockedAssessmentFilters.AssessmentSequence, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedDate", ObjLockedAssessmentFilters.AssignedDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@StartDate", ObjLockedAssessmentFilters.StartDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDate", ObjLockedAssessmentFilters.DueDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDate", ObjLockedAssessmentFilters.ExpiryDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AccessDate", ObjLockedAssessmentFilters.AccessDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // The From/To pairs form inclusive or exclusive ranges as the procedure defines
                // them; the code passes both values unchanged and does not check that From is not
                // above To.
                Parameter = new DB.DBParameter("@OverdueCountFrom", ObjLockedAssessmentFilters.OverdueCountFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountTo", ObjLockedAssessmentFilters.OverdueCountTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentFrom", ObjLockedAssessmentFilters.TimeSpentFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentTo", ObjLockedAssessmentFilters.TimeSpentTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationFrom", ObjLockedAssessmentFilters.DurationFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationTo", ObjLockedAssessmentFilters.DurationTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreFrom", ObjLockedAssessmentFilters.ScoreFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreTo", ObjLockedAssessmentFilters.ScoreTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsFrom", ObjLockedAssessmentFilters.AttemptsFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsTo", ObjLockedAssessmentFilters.AttemptsTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                // UserAssessmentStatus filters the per-user status, separate from the
                // AssessmentStatus filter above, which is passed on its own parameter.
                Parameter = new DB.DBParameter("@UserAssessmentStatus", ObjLockedAssessmentFilters.UserAssessmentStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedBy", ObjLockedAssessmentFilters.AssignedBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // A new helper is built for every call from the stored configuration; no
                // connection or helper is reused across methods.
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // ExecuteDataSet is synchronous, so Task.Run moves it to a thread-pool thread and
                // the await yields the finished DataSet. The mapping below reads tables by
                // position, so the procedure must return the users, mappings and assessment rows
                // in that order.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLockedAssessment]", paramCol, CommandType.StoredProcedure));

                // Start empty so that, when the user table has rows but the other tables do not,
                // the response still carries empty lists instead of nulls.
                List<ClsUsersList> users = new List<ClsUsersList>();
                List<ClsUserMasterMap> userMasters = new List<ClsUserMasterMap>();
                List<ClsLockedAssessmentList> lockedAssessment = new List<ClsLockedAssessmentList>();

                // Indexing Tables[0] assumes the procedure returned at least one result set. The
                // whole mapping is skipped when table 0 has no rows, even if later tables contain
                // data.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Field<string> yields null for a NULL cell, but Field<long> and Field<bool>
                    // throw InvalidCastException on NULL, so Ref_User_ID and User_Active must
                    // never be NULL in the result. DateOfJoining is read as a string, so the
                    // procedure formats the date.
                    IList<ClsUsersList> _users = ds.Tables[0].AsEnumerable().Select(row => new ClsUsersList
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("User_Email"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active")
                    }).ToList();
                    users.AddRange(_users);

                    // Table 1 is mapped without a row-count check; an empty table simply yields an
                    // empty list. Ref_User_ID here links each master entry back to a user in table
                    // 0, and UserMasterID must not be NULL.
                    IList<ClsUserMasterMap> _userMasters = ds.Tables[1].AsEnumerable().Select(Master => new ClsUserMasterMap
                    {
                        Ref_User_ID = Master.Field<long>("Ref_User_ID"),
                        MasterName = Master.Field<string>("MasterName"),
                        UserMasterID = Master.Field<long>("UserMasterID"),
                        UserMaster = Master.Field<string>("UserMaster"),
                    }).ToList();
                    userMasters.AddRange(_userMasters);

                    // Locked rows are mapped only when table 2 has rows; otherwise
                    // lockedAssessment stays as the empty list created above.
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Ref_UAssAign_ID fills AssessmentAssignIDs with one id per row. Those ids
                        // are what UnlockUserAssessment later receives as a string.
                        // AssesmentAttempt and OverdueCount use Field<int>, so the columns must be
                        // SQL int and not NULL; AssessmentActive and AssessmentMandatory must be
                        // non-NULL bits.
                        IList<ClsLockedAssessmentList> _lockedAssessment = ds.Tables[2].AsEnumerable().Select(Report => new ClsLockedAssessmentList
                        {
                            Ref_User_ID = Report.Field<long>("Ref_User_ID"),
                            Ref_Assessment_ID = Report.Field<long>("Ref_Assessment_ID"),
                            AssessmentAssignIDs = Report.Field<long>("Ref_UAssAign_ID"),
                            TopicName = Report.Field<string>("Topic_Name"),
                            AssessmentLevel = Report.Field<string>("AssessmentLevel"),
                            AssessmentName = Report.Field<string>("Assessment_Name"),
                            AssessmentLock = Report.Field<string>("AssessmentLock"),
                            AssesmentAttempt = Report.Field<int>("AssesmentAttempt"),
                            AssesmentScore = Report.Field<string>("AssesmentScore"),
                            AssessmentStatus = Report.Field<string>("AssessmentStatus"),
                            AssessmentSequenceName = Report.Field<string>("AssessmentSequenceName"),
                            ExpiryComment = Report.Field<string>("ExpiryComment"),
                            DueDate = Report.Field<string>("DueDate"),
                            OverdueCount = Report.Field<int>("OverdueCount"),
                            LastAccessedDate = Report.Field<string>("LastAccessedDate"),
                            AssessmentActive = Report.Field<bool>("AssessmentActive"),
                            AssessmentMandatory = Report.Field<bool>("AssessmentMandatory")
                        }).ToList();
                        lockedAssessment.AddRange(_lockedAssessment);
                    }
                    // All three lists are attached together, inside the branch, so a caller either
                    // gets all three lists or none of them set by this method.
                    ObjResponse.users = users;
                    ObjResponse.userMasters = userMasters;
                    ObjResponse.lockedAssessment = lockedAssessment;
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlocks assessment assignments through [API].[UnlockUserAssessment] and returns the
        /// procedure's first returned value as text. AssessmentAssignIDs is sent as one string in
        /// whatever list form the procedure parses, so one call can unlock several assignments in
        /// one domain.
        /// </summary>
        public async Task<string> UnlockUserAssessment(string UserCode, ClsUnlockAssessment ObjUnlockAssessment)
        {
            try
            {
                string Response = "";
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjUnlockAssessment.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentAssignIDs", ObjUnlockAssessment.AssessmentAssignIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // ExecuteScalar returns the first column of the first row. Convert.ToString turns
                // both a null reference and DBNull into an empty string, so "no result" reaches
                // the caller as "".
                Response = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[UnlockUserAssessment]", paramCol, CommandType.StoredProcedure)));
                return Response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Learning Interventions to users
        /// <summary>
        /// Assigns courses, documents, assessments, learning paths, forms, assignments, trainings,
        /// forums, chatbots and intervention groups to users in one
        /// [API].[AssignLearningInterventionsToUsers] call, then, when template mappings are
        /// supplied, records each mapping against the assignment that call produced. Returns one
        /// UserCode/Response pair per row the assignment procedure returned.
        /// </summary>
        public async Task<List<ClsLearningInterventionsAssignResponse>> AssignLearningInterventionsToUsers(string UserCode, ClsLearningInterventionsToUsers ObjectsToUser)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjectsToUser.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                // Here the caller's code is sent as @AssignedBy and the request's UserCode as
                // @UserCode, the reverse of most methods in this class, where the caller's code
                // goes to @UserCode.
                Parameter = new DB.DBParameter("@AssignedBy", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", ObjectsToUser.UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CourseIDs", ObjectsToUser.CourseIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DocumentIDs", ObjectsToUser.DocumentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentIDs", ObjectsToUser.AssessmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningPathIDs", ObjectsToUser.LearningPathIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@FormCodeOrIDs", ObjectsToUser.FormCodeOrIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@FormVersionCode", ObjectsToUser.FormVersionCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@FormWorkflowVersionCode", ObjectsToUser.FormWorkflowVersionCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentIDs", ObjectsToUser.AssignmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingIDs", ObjectsToUser.TrainingIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ForumIDs", ObjectsToUser.ForumIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AIChatBotIDs", ObjectsToUser.AIChatBotIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningInterventionGroupIDs", ObjectsToUser.LearningInterventionGroupIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Expiry, due and assignment timing are each sent twice: as a day count (Int32)
                // and as a date-time string. Both are passed unchanged; which one the procedure
                // applies is decided there.
                Parameter = new DB.DBParameter("@ExpiryInDays", ObjectsToUser.ExipryInDays, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDateTime", ObjectsToUser.ExipryDateTime, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDays", ObjectsToUser.DueDays, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDateTime", ObjectsToUser.DueDateTime, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentDays", ObjectsToUser.AssignmentDays, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentDateTIme", ObjectsToUser.AssignmentDateTime, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // IsCompulsory, IsMail and IsDeeplink go as strings, not booleans, so callers must
                // send the text form the procedure compares against.
                Parameter = new DB.DBParameter("@IsCompulsory", ObjectsToUser.IsCompulsory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsMail", ObjectsToUser.IsMail, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsDeeplink", ObjectsToUser.IsDeeplink, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DTTreeIds", ObjectsToUser.DTTreeIds, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // The result table carries the per-user outcome columns read below and an
                // AssignmentCode column that the template mappings depend on.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AssignLearningInterventionsToUsers]", paramCol, CommandType.StoredProcedure));

                List<ClsLearningInterventionsAssignResponse> ObjResponse = new List<ClsLearningInterventionsAssignResponse>();

                // Mappings are written only after the assignment call returns, because each needs
                // the assignment code from its result. A null templateMapping list skips this
                // step; an empty list runs no calls.
                if (ObjectsToUser.templateMapping != null)
                {
                    // List.ForEach runs the lambda synchronously, so the mapping calls run one
                    // after another on the current thread and reuse the same helper as the
                    // assignment call. ExecuteScalar's return value is not inspected, so a mapping
                    // failure shows only if the helper throws.
                    ObjectsToUser.templateMapping.ForEach(TemplateMapping =>
                    {
                        DB.DBParameterCollection TempParamCol = new DB.DBParameterCollection();
                        DB.DBParameter TempParameter = new DB.DBParameter("@DomainID", TemplateMapping.DomainID, System.Data.DbType.Int64);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        // Every mapping takes its ConfigureCode from row 0 of the assignment
                        // result, so the call requires a non-null table with at least one row and
                        // an AssignmentCode column. If the procedure returns rows for users A and
                        // B, both mappings still get A's row code.
                        TempParameter = new DB.DBParameter("@ConfigureCode", Result.Rows[0]["AssignmentCode"].ToString(), System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@ObjectType", TemplateMapping.ObjectType, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@ObjectID", TemplateMapping.ObjectID, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@EventType", TemplateMapping.EventType, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        // EventCode and TemplateCode are bound as Guid, so the request properties
                        // must hold values that bind as GUIDs.
                        TempParameter = new DB.DBParameter("@EventCode", TemplateMapping.EventCode, System.Data.DbType.Guid);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@TemplateCode", TemplateMapping.TemplateCode, System.Data.DbType.Guid);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        // DaysFormDate goes as Int32 alongside ReferencePoint and AbsoluteDate;
                        // the code forwards all three and leaves the choice between a relative and
                        // an absolute date to the procedure.
                        TempParameter = new DB.DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, System.Data.DbType.Int32);
                        TempParamCol.Add(TempParameter);
                        TempParameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                        TempParamCol.Add(TempParameter);
                        objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", TempParamCol, CommandType.StoredProcedure);
                    });
                }

                // Builds the response from every row of the assignment result, not only row 0.
                // With three targeted users and one row each, the caller gets three entries, each
                // holding that user's code and the procedure's response text.
                if (Result != null)
                {
                    IList<ClsLearningInterventionsAssignResponse> _ObjResponse = Result.AsEnumerable().Select(row => new ClsLearningInterventionsAssignResponse
                    {

                        UserCode = row.Field<string>("UserCode"),
                        Response = row.Field<string>("Response")
                    }).ToList();
                    ObjResponse.AddRange(_ObjResponse);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Batch Nomination and Assignment 
        /// <summary>
        /// Lists users' training batch nominations and assignments via
        /// [API].[GetAssignedBatchList], filtered by master data, category, training, venue, batch,
        /// language, trainer, status, nomination ranges and dates. Returns one ClsAssignedBatch per
        /// row of the first result table.
        /// </summary>
        public async Task<List<ClsAssignedBatch>> GetAssignedBatchList(string UserCode, ClsAssignedBatchFilter ObjAssignedBatchFilter)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjAssignedBatchFilter.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjAssignedBatchFilter.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjAssignedBatchFilter.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjAssignedBatchFilter.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldCode", ObjAssignedBatchFilter.UserFieldCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldValue", ObjAssignedBatchFilter.UserFieldValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CategoryIDs", ObjAssignedBatchFilter.CategoryIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingIDs", ObjAssignedBatchFilter.TrainingIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@VenueIDs", ObjAssignedBatchFilter.VenueIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingType", ObjAssignedBatchFilter.TrainingType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // The plural BatchIDs filter is sent under the singular name @BatchID; the
                // procedure's parameter name is what must match.
                Parameter = new DB.DBParameter("@BatchID", ObjAssignedBatchFilter.BatchIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LanguageIDs", ObjAssignedBatchFilter.LanguageIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Level", ObjAssignedBatchFilter.Level, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainerName", ObjAssignedBatchFilter.TrainerName, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@BatchStatus", ObjAssignedBatchFilter.BatchStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Acceptance and nomination ranges go as single strings, so any range syntax is
                // parsed by the procedure, not by this code.
                Parameter = new DB.DBParameter("@UserAcceptanceRange", ObjAssignedBatchFilter.UserAcceptanceRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SelfNominationRange", ObjAssignedBatchFilter.SelfNominationRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SendNominationRange", ObjAssignedBatchFilter.SendNominationRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingStartDate", ObjAssignedBatchFilter.TrainingStartDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingEndDate", ObjAssignedBatchFilter.TrainingEndDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsSendNomination", ObjAssignedBatchFilter.IsSendNomination, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsSelfNomination", ObjAssignedBatchFilter.IsSelfNomination, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsMandatory", ObjAssignedBatchFilter.IsMandatory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsActive", ObjAssignedBatchFilter.IsActive, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedBy", ObjAssignedBatchFilter.AssignedBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetAssignedBatchList]", paramCol, CommandType.StoredProcedure));


                List<ClsAssignedBatch> Result = new List<ClsAssignedBatch>();

                // This guard checks only that a table exists; an empty table maps to an empty
                // list, and a null DataSet also yields an empty list.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Ref_TBUND_ID fills Ref_Assignment_ID and must not be NULL. Every other
                    // column, including seat counts and status flags, is read as string, so NULL
                    // cells become null properties instead of throwing.
                    IList<ClsAssignedBatch> _User = ds.Tables[0].AsEnumerable().Select(row => new ClsAssignedBatch
                    {
                        Ref_Assignment_ID = row.Field<long>("Ref_TBUND_ID"),
                        TrainingBatch_ID = row.Field<string>("Ref_TrainingBatch_ID"),
                        BatchID = row.Field<string>("BatchID"),
                        TrainingName = row.Field<string>("TrainingName"),
                        Category_Name = row.Field<string>("Category_Name"),
                        NominationType = row.Field<string>("NominationType"),
                        IsAutoAccepted = row.Field<string>("IsAutoAccepted"),
                        User_Code = row.Field<string>("User_Code"),
                        UserName = row.Field<string>("UserName"),
                        User_Email = row.Field<string>("User_Email"),
                        TrainerName = row.Field<string>("TrainerName"),
                        AvailableSeats = row.Field<string>("AvailableSeats"),
                        WaitingSeats = row.Field<string>("WaitingSeats"),
                        BatchStatus = row.Field<string>("BatchStatus"),
                        UserConfirmed = row.Field<string>("UserConfirmed"),
                        UserStatus = row.Field<string>("UserStatus"),
                        UserRejectionReason = row.Field<string>("UserRejectionReason"),
                        ManagerRejectionReason = row.Field<string>("ManagerRejectionReason"),
                        ManagerStatus = row.Field<string>("ManagerStatus"),
                        AcceptanceRange = row.Field<string>("AcceptanceRange"),
                        IsSelfNominate = row.Field<string>("IsSelfNominate"),
                        IsSendNominate = row.Field<string>("IsSendNominate"),
                        SelfNominationRange = row.Field<string>("SelfNominationRange"),
                        SendNominationRange = row.Field<string>("SendNominationRange")
                    }).ToList();
                    Result.AddRange(_User);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Learning Trainer BOD
        /// <summary>
        /// Sends a trainer-assignment change to [API].[ManageTrainerLearningAssignments]: the
        /// assignment, the trainer, the affected users and steps, and an Action value that the
        /// procedure uses to choose the operation. Returns the procedure's scalar reply as text, or
        /// "" when it returns nothing.
        /// </summary>
        public async Task<string> ManageTrainerLearningAssignments(string UserCode, ClsManageLearningAssignmentTrainer ObjAssignLearning)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjAssignLearning.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningAssignmentID", ObjAssignLearning.LearningAssignmentID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningTrainerID", ObjAssignLearning.LearningTrainerID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserIDs", ObjAssignLearning.UserIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@StepIDs", ObjAssignLearning.StepIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Action", ObjAssignLearning.Action, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManageTrainerLearningAssignments]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates or updates a trainer's learning batch with [API].[AssignLearningBatchToTrainer],
        /// then stores each entry of assignmentPlan against the assignment id it returned. The
        /// final result is the assignment procedure's table serialized to JSON, not the plan
        /// results.
        /// </summary>
        public async Task<string> AssignLearningBatchToTrainer(string UserCode, ClsAssignLearningBatchToTrainer ObjAssignLearning)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjAssignLearning.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningAssignmentID", ObjAssignLearning.LearningAssignmentID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningTrainerID", ObjAssignLearning.LearningTrainerID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentName", ObjAssignLearning.AssignmentName, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@BatchNo", ObjAssignLearning.BatchNo, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectType", ObjAssignLearning.ObjectType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectID", ObjAssignLearning.ObjectID, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentStartDate", ObjAssignLearning.AssignmentStartDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentEndDate", ObjAssignLearning.AssignmentEndDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceMasterIDs", ObjAssignLearning.AudienceMasterIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserIDs", ObjAssignLearning.UserIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // The returned table must contain an AssignmentID column in row 0; the plan loop
                // below reads it.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AssignLearningBatchToTrainer]", paramCol, CommandType.StoredProcedure));

                // assignmentPlan must be non-null for the loop to run. Each plan entry becomes its
                // own [API].[AddModifyTrainerBatchPlan] call, awaited before the next starts, so
                // plan rows are written in list order. For assignment id 57 and three plan
                // entries, three calls go out, each with @Ref_LA_ID 57 and that entry's step, key
                // and value.
                foreach (var Plan in ObjAssignLearning.assignmentPlan)
                {
                    DB.DBParameterCollection paramCol2 = new DB.DBParameterCollection();
                    DB.DBParameter Parameter2 = new DB.DBParameter("@Ref_Domain_ID", ObjAssignLearning.DomainID, System.Data.DbType.Int64);
                    paramCol2.Add(Parameter2);
                    // Convert.ToInt64 accepts the cell's numeric or string form, but throws
                    // InvalidCastException on DBNull and fails if the table is null or has no
                    // rows. It is evaluated again for every plan entry, always from row 0.
                    Parameter2 = new DB.DBParameter("@Ref_LA_ID", Convert.ToInt64(Result.Rows[0]["AssignmentID"]), System.Data.DbType.Int64);
                    paramCol2.Add(Parameter2);
                    Parameter2 = new DB.DBParameter("@Ref_Step_ID", Plan.StepID, System.Data.DbType.Int64);
                    paramCol2.Add(Parameter2);
                    Parameter2 = new DB.DBParameter("@BatchPlanKey", Plan.BatchPlanKey, System.Data.DbType.String);
                    paramCol2.Add(Parameter2);
                    Parameter2 = new DB.DBParameter("@BatchPlanValue", Plan.BatchPlanValue, System.Data.DbType.String);
                    paramCol2.Add(Parameter2);
                    Parameter2 = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                    paramCol2.Add(Parameter2);

                    string Results = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyTrainerBatchPlan]", paramCol2, CommandType.StoredProcedure)));
                }

                // Newtonsoft serializes a DataTable as a JSON array with one object per row, keyed
                // by column name; an empty table becomes "[]", and a null table becomes "".
                if (Result != null)
                {
                    return JsonConvert.SerializeObject(Result);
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
        /// Reads a learning batch assignment with [API].[GetLearningBatchAssignments]; ViewType
        /// selects what the procedure returns. The table is returned as a JSON array of row
        /// objects, "[]" when it has no rows, and "" only when the helper returns null.
        /// </summary>
        public async Task<string> GetLearningBatchAssignments(string UserCode, long DomainID, long AssignmentID, string ViewType)
        {
            try
            {
                string ObjResponse = "";
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentID", AssignmentID, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ViewType", ViewType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLearningBatchAssignments]", paramCol, CommandType.StoredProcedure));

                if (Result != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists trainer learning batches through [API].[GetAssignedTrainerLearningBatchList],
        /// filtered by assignment, trainer, object and a set of date filters sent as strings. Each
        /// row of the first table becomes a ClsAssignLearningBatchToTrainer built for display.
        /// </summary>
        public async Task<List<ClsAssignLearningBatchToTrainer>> GetAssignedTrainerLearningBatchList(string UserCode, ClsLearningBatchFilter ObjAssignedBatchFilter)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjAssignedBatchFilter.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjAssignedBatchFilter.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjAssignedBatchFilter.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjAssignedBatchFilter.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningAssignmentIDs", ObjAssignedBatchFilter.LearningAssignmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningTrainerIDs", ObjAssignedBatchFilter.LearningTrainerIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectID", ObjAssignedBatchFilter.ObjectID, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectType", ObjAssignedBatchFilter.ObjectType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OJTDate", ObjAssignedBatchFilter.OJTDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentDate", ObjAssignedBatchFilter.AssignmentDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingDate", ObjAssignedBatchFilter.TrainingDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CertificationDate", ObjAssignedBatchFilter.CertificationDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ReCertificationDate", ObjAssignedBatchFilter.ReCertificationDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@BatchHandoverDate", ObjAssignedBatchFilter.BatchHandoverDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedBy", ObjAssignedBatchFilter.AssignedBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetAssignedTrainerLearningBatchList]", paramCol, CommandType.StoredProcedure));


                List<ClsAssignLearningBatchToTrainer> Result = new List<ClsAssignLearningBatchToTrainer>();

                if (ds != null && ds.Tables.Count > 0)
                {
                    // The request entity is reused as a list row: ObjectID receives the ObjectName
                    // column and UserIDs receives UserCount, so on this path those properties hold
                    // display text, not ids. BatchNo uses Field<int> and LearningAssignmentID
                    // Field<long>, so neither column may be NULL.
                    IList<ClsAssignLearningBatchToTrainer> _User = ds.Tables[0].AsEnumerable().Select(row => new ClsAssignLearningBatchToTrainer
                    {
                        LearningAssignmentID = row.Field<long>("Ref_LearningAssignment_ID"),
                        TrainerCode = row.Field<string>("TrainerCode"),
                        AssignmentName = row.Field<string>("AssignmentName"),
                        BatchNo = row.Field<int>("BatchNo"),
                        ObjectType = row.Field<string>("ObjectType"),
                        ObjectID = row.Field<string>("ObjectName"),
                        UserIDs = row.Field<string>("UserCount"),
                        AssignmentStartDate = row.Field<string>("AssignmentStartDate"),
                        AssignmentEndDate = row.Field<string>("AssignmentEndDate"),
                        IsActive = row.Field<string>("IsActive"),
                    }).ToList();
                    Result.AddRange(_User);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region User Assigned Course List
        /// <summary>
        /// Builds the per-user course report from [API].[GetUserAssignedCourseList]: users from
        /// table 0, master mappings from table 1, assigned course rows from table 2. As in the
        /// other report methods, the lists are attached only when table 0 has rows; otherwise the
        /// new ClsUserAssignedCourseList is returned untouched.
        /// </summary>
        public async Task<ClsUserAssignedCourseList> GetUserAssignedCourseList(string UserCode, ClsElearnFilters ObjReportFilters)
        {
            try
            {
                ClsUserAssignedCourseList ObjResponse = new ClsUserAssignedCourseList();
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldCode", ObjReportFilters.UserFieldCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldValue", ObjReportFilters.UserFieldValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CourseType", ObjReportFilters.CourseType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@RefCourseIDs", ObjReportFilters.RefCourseIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CourseIDs", ObjReportFilters.CourseIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Competency", ObjReportFilters.Competency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Proficiency", ObjReportFilters.Proficiency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningInterventionGroupIDs", ObjReportFilters.LearningInterventionGroupIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // The CourseLevel filter is sent under @Level; the other filter names mostly match
                // their parameter names.
                Parameter = new DB.DBParameter("@Level", ObjReportFilters.CourseLevel, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Catalogue", ObjReportFilters.Catalogue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Mandatory", ObjReportFilters.Mandatory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CertificateAvailable", ObjReportFilters.CertificateAvailable, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CourseStatus", ObjReportFilters.CourseStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCourseStatus", ObjReportFilters.UserCourseStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Keywords", ObjReportFilters.Keywords, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Orientation", ObjReportFilters.Orientation, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Compatibility", ObjReportFilters.Compatibility, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Rating", ObjReportFilters.Rating, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ManagerFeedback", ObjReportFilters.ManagerFeedback, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@StartDate", ObjReportFilters.StartDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDate", ObjReportFilters.DueDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AccessDate", ObjReportFilters.AccessDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Overdue, time-spent, duration, score and attempt bounds are Int32 and are
                // forwarded as given, with no check that each From is not above its To.
                Parameter = new DB.DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentFrom", ObjReportFilters.TimeSpentFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentTo", ObjReportFilters.TimeSpentTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationFrom", ObjReportFilters.DurationFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationTo", ObjReportFilters.DurationTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreFrom", ObjReportFilters.ScoreFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreTo", ObjReportFilters.ScoreTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsFrom", ObjReportFilters.AttemptsFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsTo", ObjReportFilters.AttemptsTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);

                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // The procedure must return users, mappings and course rows in that order, since
                // the code below reads the tables by index.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAssignedCourseList]", paramCol, CommandType.StoredProcedure));

                List<ClsUsersList> users = new List<ClsUsersList>();
                List<ClsUserMasterMap> userMasters = new List<ClsUserMasterMap>();
                List<ClsUserAssignedCourses> assignedCourses = new List<ClsUserAssignedCourses>();

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    IList<ClsUsersList> _users = ds.Tables[0].AsEnumerable().Select(row => new ClsUsersList
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("User_Email"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active")
                    }).ToList();
                    users.AddRange(_users);

                    // Table 1 is mapped only when it has rows; mappings link to users through
                    // Ref_User_ID.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsUserMasterMap> _userMasters = ds.Tables[1].AsEnumerable().Select(Master => new ClsUserMasterMap
                        {
                            Ref_User_ID = Master.Field<long>("Ref_User_ID"),
                            MasterName = Master.Field<string>("MasterName"),
                            UserMasterID = Master.Field<long>("UserMasterID"),
                            UserMaster = Master.Field<string>("UserMaster"),
                        }).ToList();
                        userMasters.AddRange(_userMasters);
                    }

                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Course rows link to users by Ref_User_ID and to their assignment by
                        // Ref_Assignment_ID; both use Field<long> and must not be NULL.
                        // OverdueCount is the only other non-string column; scores, access time,
                        // dates and flags arrive as preformatted strings.
                        IList<ClsUserAssignedCourses> _assignedCourses = ds.Tables[2].AsEnumerable().Select(Report => new ClsUserAssignedCourses
                        {
                            Ref_User_ID = Report.Field<long>("Ref_User_ID"),
                            Ref_Assignment_ID = Report.Field<long>("Ref_Assignment_ID"),
                            TopicName = Report.Field<string>("Topic_Name"),
                            CourseID = Report.Field<string>("Course_ID"),
                            CourseName = Report.Field<string>("Course_Name"),
                            CourseType = Report.Field<string>("Course_Type"),
                            CategoryName = Report.Field<string>("Category_Name"),
                            CourseLevel = Report.Field<string>("Level_Name"),
                            CourseLanguage = Report.Field<string>("Language_Name"),
                            CourseRating = Report.Field<string>("CourseRating"),
                            UserScore = Report.Field<string>("UserScore"),
                            CourseStatus = Report.Field<string>("CourseStatus"),
                            AssessmentStatus = Report.Field<string>("AssessmentStatus"),
                            AssessmentAttempts = Report.Field<string>("AssessmentAttempts"),
                            Pre_AssesmentStatus = Report.Field<string>("Pre_AssesmentStatus"),
                            Post_AssesmentStatus = Report.Field<string>("Post_AssesmentStatus"),
                            TotalAccessTime = Report.Field<string>("TotalAccessTime"),
                            LastAccessedDate = Report.Field<string>("LastAccessedDate"),
                            DueDate = Report.Field<string>("DueDate"),
                            OverdueCount = Report.Field<int>("OverdueCount"),
                            CourseCompletionDate = Report.Field<string>("CourseCompletionDate"),
                            CourseMandatory = Report.Field<string>("CourseMandatory"),
                            CourseActive = Report.Field<string>("CourseActive"),
                            AssignmentStatus = Report.Field<string>("AssignmentStatus"),
                        }).ToList();
                        assignedCourses.AddRange(_assignedCourses);
                    }
                    ObjResponse.users = users;
                    ObjResponse.userMasters = userMasters;
                    ObjResponse.assignedCourses = assignedCourses;
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region User Assigned Assessment List
        /// <summary>
        /// Builds the per-user assessment report from [API].[GetUserAssignedAssessmentList] in the
        /// same three-table shape as the course report. The extra ReportType filter is passed
        /// through for the procedure to use; the mapping below does not depend on its value.
        /// </summary>
        public async Task<ClsUserAssignedAssessmentList> GetUserAssignedAssessmentList(string UserCode, ClsAssessmentFilters ObjAssessmentFilters)
        {
            try
            {
                ClsUserAssignedAssessmentList ObjResponse = new ClsUserAssignedAssessmentList();
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjAssessmentFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjAssessmentFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjAssessmentFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjAssessmentFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldCode", ObjAssessmentFilters.UserFieldCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFieldValue", ObjAssessmentFilters.UserFieldValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceIDs", ObjAssessmentFilters.AudienceIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TopicIDs", ObjAssessmentFilters.TopicIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingIDs", ObjAssessmentFilters.TrainingIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentIDs", ObjAssessmentFilters.AssessmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionBank", ObjAssessmentFilters.QuestionBank, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionCategoryIDs", ObjAssessmentFilters.QuestionCategoryIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QuestionComplexityIDs", ObjAssessmentFilters.QuestionComplexityIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreDisplayType", ObjAssessmentFilters.ScoreDisplayType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MinimumPassingFrom", ObjAssessmentFilters.MinimumPassingFrom, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MinimumPassingTo", ObjAssessmentFilters.MinimumPassingTo, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Competency", ObjAssessmentFilters.Competency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Proficiency", ObjAssessmentFilters.Proficiency, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningInterventionGroupIDs", ObjAssessmentFilters.LearningInterventionGroupIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentLevel", ObjAssessmentFilters.AssessmentLevel, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Catalogue", ObjAssessmentFilters.Catalogue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CertificateAvailable", ObjAssessmentFilters.CertificateAvailable, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentMandatory", ObjAssessmentFilters.AssessmentMandatory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentStatus", ObjAssessmentFilters.AssessmentStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssessmentSequence", ObjAssessmentFilters.AssessmentSequence, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedDate", ObjAssessmentFilters.AssignedDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@StartDate", ObjAssessmentFilters.StartDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDate", ObjAssessmentFilters.DueDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDate", ObjAssessmentFilters.ExpiryDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AccessDate", ObjAssessmentFilters.AccessDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountFrom", ObjAssessmentFilters.OverdueCountFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountTo", ObjAssessmentFilters.OverdueCountTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentFrom", ObjAssessmentFilters.TimeSpentFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TimeSpentTo", ObjAssessmentFilters.TimeSpentTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationFrom", ObjAssessmentFilters.DurationFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DurationTo", ObjAssessmentFilters.DurationTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreFrom", ObjAssessmentFilters.ScoreFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ScoreTo", ObjAssessmentFilters.ScoreTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsFrom", ObjAssessmentFilters.AttemptsFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AttemptsTo", ObjAssessmentFilters.AttemptsTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserAssessmentStatus", ObjAssessmentFilters.UserAssessmentStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ReportType", ObjAssessmentFilters.ReportType, System.Data.DbType.String);
                paramCol.Add(Parameter);

                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // Tables are read by position: 0 users, 1 user-master mappings, 2 assessment
                // assignments.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAssignedAssessmentList]", paramCol, CommandType.StoredProcedure));

                List<ClsUsersList> users = new List<ClsUsersList>();
                List<ClsUserMasterMap> userMasters = new List<ClsUserMasterMap>();
                List<ClsUserAssignedAssessment> assignedAssessment = new List<ClsUserAssignedAssessment>();

                // If no user rows come back, the assessment and mapping tables are ignored and the
                // empty response object is returned.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    IList<ClsUsersList> _users = ds.Tables[0].AsEnumerable().Select(row => new ClsUsersList
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("User_Email"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active")
                    }).ToList();
                    users.AddRange(_users);

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsUserMasterMap> _userMasters = ds.Tables[1].AsEnumerable().Select(Master => new ClsUserMasterMap
                        {
                            Ref_User_ID = Master.Field<long>("Ref_User_ID"),
                            MasterName = Master.Field<string>("MasterName"),
                            UserMasterID = Master.Field<long>("UserMasterID"),
                            UserMaster = Master.Field<string>("UserMaster"),
                        }).ToList();
                        userMasters.AddRange(_userMasters);
                    }

                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Ref_UAssAign_ID fills Ref_Assignment_ID, the same column the
                        // locked-assessment report exposes as AssessmentAssignIDs. Attempts and
                        // overdue count must be non-NULL ints, and active and mandatory must be
                        // non-NULL bits, or Field throws InvalidCastException.
                        IList<ClsUserAssignedAssessment> _assignedAssessment = ds.Tables[2].AsEnumerable().Select(Report => new ClsUserAssignedAssessment
                        {
                            Ref_User_ID = Report.Field<long>("Ref_User_ID"),
                            Ref_Assignment_ID = Report.Field<long>("Ref_UAssAign_ID"),
                            TopicName = Report.Field<string>("Topic_Name"),
                            AssessmentLevel = Report.Field<string>("AssessmentLevel"),
                            AssessmentName = Report.Field<string>("Assessment_Name"),
                            AssessmentLock = Report.Field<string>("AssessmentLock"),
                            AssesmentAttempt = Report.Field<int>("AssesmentAttempt"),
                            AssesmentScore = Report.Field<string>("AssesmentScore"),
                            AssessmentStatus = Report.Field<string>("AssessmentStatus"),
                            AssessmentSequenceName = Report.Field<string>("AssessmentSequenceName"),
                            ExpiryComment = Report.Field<string>("ExpiryComment"),
                            DueDate = Report.Field<string>("DueDate"),
                            OverdueCount = Report.Field<int>("OverdueCount"),
                            LastAccessedDate = Report.Field<string>("LastAccessedDate"),
                            AssessmentActive = Report.Field<bool>("AssessmentActive"),
                            AssessmentMandatory = Report.Field<bool>("AssessmentMandatory"),
                            AssignmentStatus = Report.Field<string>("AssignmentStatus")
                        }).ToList();
                        assignedAssessment.AddRange(_assignedAssessment);
                    }
                    ObjResponse.users = users;
                    ObjResponse.userMasters = userMasters;
                    ObjResponse.assignedAssessment = assignedAssessment;
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region User Assigned learningPath List
        /// <summary>
        /// Builds the per-user learning path report from [API].[GetUserAssignedLearningPathList]
        /// using the same users, mappings and rows pattern, with learning-path filters such as
        /// steps, version range, rating and feedback.
        /// </summary>
        public async Task<ClsUserAssignedLearningPathList> GetUserAssignedLearningPathList(string UserCode, ClsLearningPathFilters ObjReportFilters)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LearningPathIDs", ObjReportFilters.LearningPathIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Level", ObjReportFilters.Level, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TopicIDs", ObjReportFilters.TopicIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TrainingIDs", ObjReportFilters.TrainingIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CategoryIDs", ObjReportFilters.CategoryIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LanguageIDs", ObjReportFilters.LanguageIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserLPStatus", ObjReportFilters.UserLPStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@CompletionDate", ObjReportFilters.CompletionDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LastAccessedDate", ObjReportFilters.LastAccessedDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedDate", ObjReportFilters.AssignedDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDate", ObjReportFilters.DueDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDate", ObjReportFilters.ExpiryDate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Step bounds go as strings while the version bounds below go as Int32, so each
                // pair reaches the procedure in a different type.
                Parameter = new DB.DBParameter("@StepsFrom", ObjReportFilters.StepsFrom, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@StepsTo", ObjReportFilters.StepsTo, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserFeedback", ObjReportFilters.UserFeedback, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // The request property MangerFeedback supplies @ManagerFeedback; the property name
                // is used as it stands.
                Parameter = new DB.DBParameter("@ManagerFeedback", ObjReportFilters.MangerFeedback, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountFrom", ObjReportFilters.OverdueCountFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@OverdueCountTo", ObjReportFilters.OverdueCountTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@VersionNoFrom", ObjReportFilters.VersionNoFrom, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@VersionNoTo ", ObjReportFilters.VersionNoTo, System.Data.DbType.Int32);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Rating", ObjReportFilters.Rating, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Catalouge", ObjReportFilters.Catalouge, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Certificate", ObjReportFilters.Certificate, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsMandatory", ObjReportFilters.IsMandatory, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ReportName", ObjReportFilters.ReportName, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedBy", ObjReportFilters.AssignedBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // The DataSet's tables are read by index as users, user-master mappings and
                // learning path assignments.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAssignedLearningPathList]", paramCol, CommandType.StoredProcedure));

                List<ClsUsersList> users = new List<ClsUsersList>();
                List<ClsUserMasterMap> userMasters = new List<ClsUserMasterMap>();
                // The response object is created up front and returned as is when table 0 has no
                // rows, so callers get an object whose lists this method left unset.
                ClsUserAssignedLearningPathList response = new ClsUserAssignedLearningPathList();
                List<ClsUserAssignedLearningPath> assignedLearningPath = new List<ClsUserAssignedLearningPath>();

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    IList<ClsUsersList> _users = ds.Tables[0].AsEnumerable().Select(row => new ClsUsersList
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("User_Email"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active")
                    }).ToList();
                    users.AddRange(_users);

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsUserMasterMap> _userMasters = ds.Tables[1].AsEnumerable().Select(Master => new ClsUserMasterMap
                        {
                            Ref_User_ID = Master.Field<long>("Ref_User_ID"),
                            MasterName = Master.Field<string>("MasterName"),
                            UserMasterID = Master.Field<long>("UserMasterID"),
                            UserMaster = Master.Field<string>("UserMaster"),
                        }).ToList();
                        userMasters.AddRange(_userMasters);
                    }

                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Ref_UserLPMap_ID fills Ref_Assignment_ID. Percentage is read with
                        // Field<int> and must be a non-NULL int; NoOfSteps and StageCompleted are
                        // strings and pass through as formatted by the procedure.
                        IList<ClsUserAssignedLearningPath> _assignedLearningPath = ds.Tables[2].AsEnumerable().Select(Report => new ClsUserAssignedLearningPath
                        {
                            Ref_User_ID = Report.Field<long>("Ref_User_ID"),
                            Ref_Assignment_ID = Report.Field<long>("Ref_UserLPMap_ID"),
                            LearningPathName = Report.Field<string>("LearningPath_Name"),
                            NoOfSteps = Report.Field<string>("NoOfSteps"),
                            Percentage = Report.Field<int>("Percentage"),
                            StageCompleted = Report.Field<string>("StageCompleted"),
                            LearningPathStatus = Report.Field<string>("LearningPathStatus"),
                            CompletionDate = Report.Field<string>("CompletionDate"),
                            LastAccessedDate = Report.Field<string>("LastAccessedDate"),
                            ExpiryDate = Report.Field<string>("ExpiryDate"),
                            DueDate = Report.Field<string>("DueDate"),
                            AssignedDate = Report.Field<string>("AssignedDate"),
                            AssignmentStatus = Report.Field<string>("AssignmentStatus")
                        }).ToList();
                        assignedLearningPath.AddRange(_assignedLearningPath);
                    }
                    response.users = users;
                    response.userMasters = userMasters;
                    response.assignedLearningPath = assignedLearningPath;
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Headcount
        /// <summary>
        /// Returns the objects assigned through audience rules, from
        /// [API].[GetAudienceRuleAssignedObjectList], as a JSON array of row objects. An empty
        /// result gives "", not "[]", because serialization runs only when rows exist.
        /// </summary>
        public async Task<string> GetAudienceRuleAssignedObjectList(string UserCode, ClsCommonReportFilters ObjFilter)
        {
            try
            {
                string ObjResponse = "";
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjFilter.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjFilter.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjFilter.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjFilter.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceRuleIDs", ObjFilter.AudienceRuleIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAudienceRuleAssignedObjectList]", paramCol, CommandType.StoredProcedure));

                if (ds != null && ds.Rows.Count > 0)
                {
                    ObjResponse = JsonConvert.SerializeObject(ds);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region User Assigned Library Document List
        /// <summary>
        /// Returns users' assigned library documents from [API].[GetUserAssignedLibraryList] as
        /// JSON. Unlike the audience-rule method, an empty table still serializes, so callers get
        /// "[]"; "" appears only when the helper returns null.
        /// </summary>
        public async Task<string> GetUserAssignedLibraryList(string UserCode, ClsLibraryReportFilters ObjLibraryFilters)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjLibraryFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjLibraryFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjLibraryFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjLibraryFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@TopicIDs", ObjLibraryFilters.TopicIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DocumentIDs", ObjLibraryFilters.DocumentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserAssignedLibraryList]", paramCol, CommandType.StoredProcedure));

                string ObjResponse = "";
                if (ds != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(ds);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Get Pending Assignments 
        /// <summary>
        /// Reads a domain's pending assignment queue, filtered by queue status and module code, and
        /// returns it as a JSON array; an empty table gives "[]", a null table "".
        /// </summary>
        public async Task<string> GetDomainPendingAssignmentQueue(string UserCode, long DomainID, string QueueStatus, string ModuleCode)
        {
            try
            {
                string ObjResponse = "";
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@QueueStatus", QueueStatus, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ModuleCode", ModuleCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainPendingAssignmentQueue]", paramCol, CommandType.StoredProcedure));

                if (ds != null)
                {
                    ObjResponse = JsonConvert.SerializeObject(ds);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies Action to one queued assignment identified by its Guid AssignmentCode through
        /// [API].[ManagePendingAssignmentQueue]. The queue entries from the method above carry the
        /// codes this method acts on. The scalar reply comes back as text, with "" for a null or
        /// DBNull result.
        /// </summary>
        public async Task<string> ManagePendingAssignmentQueue(string UserCode, long DomainID, Guid AssignmentCode, string Action)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentCode", AssignmentCode, System.Data.DbType.Guid);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@Action", Action, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);

                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManagePendingAssignmentQueue]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Get User List Assignment Filter
        /// <summary>
        /// Lists the users who match an object and a rule code, filtered by master data and search,
        /// by calling [API].[GetUserListForTrainingAssignments]. Returns a JSON array when at least
        /// one row comes back and "" when the table is empty.
        /// </summary>
        public async Task<string> GetUserListForAssignments(string UserCode, ClsUserAssignmentFilters objUserFilters)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", objUserFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", objUserFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", objUserFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", objUserFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectID", objUserFilters.ObjectID, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@RuleCode", objUserFilters.RuleCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserListForTrainingAssignments]", paramCol, CommandType.StoredProcedure));

                if (ds.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(ds);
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
        #endregion

        #region Assessment Driven Learning Path
        /// <summary>
        /// Assigns an assessment-driven learning path step by step: each entry in steps triggers
        /// one [API].[AssignAssessmentDrivenLearningPath] call with the same path, user list and
        /// deep-link flag, plus that step's number, hours, template and time window. Responses from
        /// all steps are gathered into one list in step order.
        /// </summary>
        public async Task<List<ClsLearningPathSteps>> AssignAssessmentDrivenLearningPath(string UserCode, ClsAssessmentDriven ObjLearningPath)
        {
            try
            {
                List<ClsLearningPathSteps> ObjResponse = new List<ClsLearningPathSteps>();
                // steps must be non-null. The calls are awaited one after another, so a step is
                // sent only after the previous one finished; an exception from one step stops the
                // loop, and earlier steps are not undone here.
                foreach (ClsLearningPathSteps steps in ObjLearningPath.steps)
                {
                    DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                    DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjLearningPath.DomainID, System.Data.DbType.Int64);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@LearningPathID", ObjLearningPath.learningPathID, System.Data.DbType.Int64);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@UserIDs", ObjLearningPath.userIDs, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    // IsDeepLink is bound as Boolean and the step window as DateTime, unlike most
                    // methods here, which send flags and dates as strings.
                    Parameter = new DB.DBParameter("@IsDeepLink", ObjLearningPath.isDeepLink, System.Data.DbType.Boolean);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@AssignBy", UserCode, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@StepNo", steps.stepNo, System.Data.DbType.Int32);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@Hours", steps.hours, System.Data.DbType.Int32);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@Template", steps.template, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@StartDateTime", steps.stepStartDateTime, System.Data.DbType.DateTime);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@EndDateTime", steps.stepEndDateTime, System.Data.DbType.DateTime);
                    paramCol.Add(Parameter);
                    // A fresh helper is made for each step; nothing carries over between
                    // iterations except the growing response list.
                    DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                    DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AssignAssessmentDrivenLearningPath]", paramCol, CommandType.StoredProcedure));

                    if (ds != null)
                    {
                        // The step type is reused for result rows, with only userCode and response
                        // set. With two steps and three users each, the list holds six entries,
                        // the first step's three followed by the second's.
                        IList<ClsLearningPathSteps> _ObjResult = ds.AsEnumerable().Select(row => new ClsLearningPathSteps
                        {
                            userCode = row.Field<string>("UserCode"),
                            response = row.Field<string>("Response"),
                        }).ToList();
                        ObjResponse.AddRange(_ObjResult);
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Reset User Assignment & Status
        /// <summary>
        /// Resets assignments or their status for one object through
        /// [API].[ResetUserAssignmentAndStatus]. ResetType chooses what the procedure resets, and
        /// the flags control mail, report visibility and history. Returns the scalar reply as text.
        /// </summary>
        public async Task<string> ResetUserAssignmentAndStatus(string UserCode, ClsResetAssignmentAndStatus ObjAssignmentAndStatus)
        {
            try
            {
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@DomainID", ObjAssignmentAndStatus.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ObjectCode", ObjAssignmentAndStatus.ObjectCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignmentIDs", ObjAssignmentAndStatus.AssignmentIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ResetType", ObjAssignmentAndStatus.ResetType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // IsMailSend goes as a string while IsReportView and KeepInHistory go as Boolean,
                // so the request must use the matching form for each.
                Parameter = new DB.DBParameter("@IsMailSend", ObjAssignmentAndStatus.IsMailSend, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@IsReportView", ObjAssignmentAndStatus.IsReportView, System.Data.DbType.Boolean);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@KeepInHistory", ObjAssignmentAndStatus.KeepInHistory, System.Data.DbType.Boolean);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ResetUserAssignmentAndStatus]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Activity Assignments
        public async Task<List<ModuleActivitiesPurchase>> ModuleActivitiesPurchase(long Ref_Domain_ID, Guid Assignment_Code)
        {
            try
            {
                List<ModuleActivitiesPurchase> response = new List<ModuleActivitiesPurchase>();
                DB.DBParameterCollection ObJParameterCOl = new DB.DBParameterCollection();
                DB.DBParameter _Ref_Domain_ID = new DB.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(_Ref_Domain_ID);
                DB.DBParameter _AssignmentModule_Code = new DB.DBParameter("@AssignmentModule_Code", Assignment_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(_AssignmentModule_Code);
                // The flag is the only thing that separates reading from saving in this procedure;
                // here it selects the module's options.
                DB.DBParameter _Flag = new DB.DBParameter("@Flag", "SELECT", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_Flag);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("Usp_ManageActivitiesPurchase", ObJParameterCOl, CommandType.StoredProcedure));

                if (dt != null && dt.Rows.Count > 0)
                {
                    // ActivityPurchase_Code uses Guid?, so a NULL code becomes null, but
                    // Is_Checked must be a non-NULL bit. A null or empty table leaves the empty
                    // list created above.
                    response = dt.AsEnumerable().Select(row => new ModuleActivitiesPurchase
                    {
                        ActivityPurchase_Code = row.Field<Guid?>("ActivityPurchase_Code"),
                        ActivityPurchase_Name = row.Field<string>("ActivityPurchase_Name"),
                        IsChecked = row.Field<bool>("Is_Checked"),
                    }).ToList();
                }
                return response;
            }
            catch
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        public async Task<string> ModuleActivitiesPurchase(ModuleActivitiesPurchase objModuleActivitiesPurchase, string UserCode)
        {
            string result = "";
            try
            {
                DB.DBParameterCollection ObJParameterCOl = new DB.DBParameterCollection();
                DB.DBParameter _Ref_Domain_ID = new DB.DBParameter("@Ref_Domain_ID", objModuleActivitiesPurchase.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(_Ref_Domain_ID);
                DB.DBParameter _Flag = new DB.DBParameter("@Flag", "INSERT", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_Flag);
                DB.DBParameter _UserCode = new DB.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_UserCode);
                DB.DBParameter _AssignmentModule_Code = new DB.DBParameter("@AssignmentModule_Code", objModuleActivitiesPurchase.AssignmentModule_Code, DbType.Guid, ParameterDirection.Input);
                ObJParameterCOl.Add(_AssignmentModule_Code);
                // All selected purchase codes travel together in one string, so the caller must
                // join them in the form the procedure splits.
                DB.DBParameter _ActivityPurchase_Code_Concatinated = new DB.DBParameter("@ActivityPurchase_Code_Concatinated", objModuleActivitiesPurchase.ActivityPurchase_Code_Concatinated, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_ActivityPurchase_Code_Concatinated);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("Usp_ManageActivitiesPurchase", ObJParameterCOl, CommandType.StoredProcedure));

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only row 0, column 0 is read; further rows or columns are ignored.
                    // DBNull.ToString gives "", so a NULL cell also yields an empty result.
                    result = dt.Rows[0][0].ToString();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Assign Module Types
        public async Task<List<ModuleTypeAssignment>> ModuleTypes(long Ref_Domain_ID)
        {
            try
            {
                List<ModuleTypeAssignment> response = new List<ModuleTypeAssignment>();
                DB.DBParameterCollection ObJParameterCOl = new DB.DBParameterCollection();
                DB.DBParameter _Ref_Domain_ID = new DB.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(_Ref_Domain_ID);
                DB.DBParameter _Flag = new DB.DBParameter("@Flag", "SELECT", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_Flag);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("SP_GetAssignmentModuleTypes", ObJParameterCOl, CommandType.StoredProcedure));

                if (dt != null && dt.Rows.Count > 0)
                {
                    response = dt.AsEnumerable().Select(row => new ModuleTypeAssignment
                    {
                        Module_Type = row.Field<string>("Module_Type"),
                        IsChecked = row.Field<bool>("Is_Checked"),
                    }).ToList();
                }
                return response;
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> AssignModuleTypes(ModuleTypeAssignment obj, string UserCode)
        {
            string result = "";
            try
            {
                DB.DBParameterCollection ObJParameterCOl = new DB.DBParameterCollection();
                DB.DBParameter _Ref_Domain_ID = new DB.DBParameter("@Ref_Domain_ID", obj.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(_Ref_Domain_ID);
                DB.DBParameter _Flag = new DB.DBParameter("@Flag", "INSERT", DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_Flag);
                DB.DBParameter _UserCode = new DB.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_UserCode);
                DB.DBParameter _ModuleTypes = new DB.DBParameter("@ModuleTypes", obj.ModuleTypeValues, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(_ModuleTypes);
                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("SP_GetAssignmentModuleTypes", ObJParameterCOl, CommandType.StoredProcedure));

                if (dt != null && dt.Rows.Count > 0)
                {
                    result = dt.Rows[0][0].ToString();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region SyncUserCourseMissingData
        /// <summary>
        /// Writes corrected course progress for several assignments in one round trip. It builds a
        /// text batch with one EXEC [API].[SyncUserCourseMissingData] per item in missingData and
        /// runs the batch with ExecuteNonQuery. Returns "SyncUserCourseMissingData" when a batch
        /// ran, "" when there was nothing to send.
        /// </summary>
        public async Task<string> SyncUserCourseMissingData(string UserCode, ClsSyncUserCourseMissingData ObjMissingData)
        {
            try
            {
                // Holds the growing batch text; each item appends a statement that starts with two
                // spaces, so consecutive EXEC statements stay separated.
                StringBuilder questionOptionSting = new StringBuilder();
                ObjMissingData.missingData.ForEach(data =>
                {
                    // Text values are wrapped in single quotes after EscapeSqlText doubles any
                    // quote inside them; Ref_Assignment_ID, RawScore and DomainID are appended
                    // unquoted. For id 42, CourseStatus Completed, AssessmentStatus Passed,
                    // RawScore 80 and domain 3, the statement starts "  EXEC
                    // [API].[SyncUserCourseMissingData] 42,'Completed', 'Passed', 80," and ends ",
                    // 3".
                    questionOptionSting.Append("  EXEC [API].[SyncUserCourseMissingData] " + data.Ref_Assignment_ID + ",'" + EscapeSqlText(data.CourseStatus) + "', '" + EscapeSqlText(data.AssessmentStatus) + "', " + data.RawScore + ", '" + EscapeSqlText(data.TotalAccessTime) + "', '" + EscapeSqlText(data.CourseCompletionDate) + "', '" + EscapeSqlText(data.LastAccessedDate) + "', '" + EscapeSqlText(data.Reason) + "', '" + EscapeSqlText(UserCode) + "', " + data.DomainID + "");
                });

                string response = "";
                // An empty missingData list leaves the builder empty, so no database call is made
                // and "" is returned. A null list throws before reaching this point.
                if (Convert.ToString(questionOptionSting) != "")
                {
                    DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                    // The whole batch runs as one CommandType.Text command; the affected-row count
                    // is not read, so the only failure signal is an exception from the helper.
                    await Task.Run(() => objDBHelper.ExecuteNonQuery(Convert.ToString(questionOptionSting), System.Data.CommandType.Text));
                    response = "SyncUserCourseMissingData";
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns any value into text for a single-quoted SQL literal: Convert.ToString gives "" for
        /// null, and each single quote is doubled, so "it's" becomes "it''s", which SQL Server
        /// reads back as the original text.
        /// </summary>
        private static string EscapeSqlText(object Value)
        {
            return Convert.ToString(Value).Replace("'", "''");
        }
        #endregion

        #region Survey Report
        /// <summary>
        /// Builds the per-user survey report from [API].[GetUserAssignedSurvey] in the same users,
        /// mappings and rows shape. Several request properties are sent under different parameter
        /// names, so the procedure's names, not the property names, decide which filter each value
        /// feeds.
        /// </summary>
        public async Task<ClsUserAssignedSurveyList> GetUserAssignedSurvey(string UserCode, SurveyQuestionWiseReportFilters ObjReportFilters)
        {
            try
            {
                ClsUserAssignedSurveyList ObjResponse = new ClsUserAssignedSurveyList();
                DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                DB.DBParameter Parameter = new DB.DBParameter("@Ref_Domain_ID", ObjReportFilters.DomainID, System.Data.DbType.Int64);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchBy", ObjReportFilters.SearchBy, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SearchValue", ObjReportFilters.SearchValue, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@MasterDataIDs", ObjReportFilters.MasterDataIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AudienceIDs", ObjReportFilters.AudienceIDs, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ReportType", ObjReportFilters.ReportType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                // Ref_Language_ID is sent as the string @LanguageCode, FormCode as @SurveyName and
                // StatusCode as @SurveySurveyStatus's sibling @SurveyStatus; status_Code below is
                // a separate property feeding @UserSurveyStatus.
                Parameter = new DB.DBParameter("@LanguageCode", ObjReportFilters.Ref_Language_ID, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@FormType", ObjReportFilters.FormType, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SurveyName", ObjReportFilters.FormCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@SurveyStatus", ObjReportFilters.StatusCode, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@DueDateRange", ObjReportFilters.DueDateRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@ExpiryDateRange", ObjReportFilters.ExpiryDateRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@LastAttemptDateRange", ObjReportFilters.LastAttemptDateRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@AssignedDateRange", ObjReportFilters.AssignedDateRange, System.Data.DbType.String);
                paramCol.Add(Parameter);
                Parameter = new DB.DBParameter("@UserSurveyStatus", ObjReportFilters.status_Code, System.Data.DbType.String);
                paramCol.Add(Parameter);

                DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                // Tables are read by index: 0 users, 1 user-master mappings, 2 survey assignments.
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAssignedSurvey]", paramCol, CommandType.StoredProcedure));

                List<ClsUsersList> users = new List<ClsUsersList>();
                List<ClsUserMasterMap> userMasters = new List<ClsUserMasterMap>();
                List<ClsUserAssignedSurvey> assignedSurvey = new List<ClsUserAssignedSurvey>();

                // Lists are attached only when table 0 has rows; otherwise the new
                // ClsUserAssignedSurveyList is returned as constructed.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    IList<ClsUsersList> _users = ds.Tables[0].AsEnumerable().Select(row => new ClsUsersList
                    {
                        Ref_User_ID = row.Field<long>("Ref_User_ID"),
                        UserCode = row.Field<string>("User_Code"),
                        UserEmail = row.Field<string>("User_Email"),
                        Salutation = row.Field<string>("Salutation"),
                        FirstName = row.Field<string>("User_FirstName"),
                        MiddleName = row.Field<string>("User_MiddleName"),
                        LastName = row.Field<string>("User_SurName"),
                        UserType = row.Field<string>("User_Type"),
                        DateOfJoining = row.Field<string>("User_Date_Of_Joining"),
                        Active = row.Field<bool>("User_Active")
                    }).ToList();
                    users.AddRange(_users);

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsUserMasterMap> _userMasters = ds.Tables[1].AsEnumerable().Select(Master => new ClsUserMasterMap
                        {
                            Ref_User_ID = Master.Field<long>("Ref_User_ID"),
                            MasterName = Master.Field<string>("MasterName"),
                            UserMasterID = Master.Field<long>("UserMasterID"),
                            UserMaster = Master.Field<string>("UserMaster"),
                        }).ToList();
                        userMasters.AddRange(_userMasters);
                    }

                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        // Only seven columns map to a survey row; both ids use Field<long> and
                        // must not be NULL, and all dates arrive as strings formatted by the
                        // procedure.
                        IList<ClsUserAssignedSurvey> _assignedSurvey = ds.Tables[2].AsEnumerable().Select(Report => new ClsUserAssignedSurvey
                        {
                            Ref_User_ID = Report.Field<long>("Ref_User_ID"),
                            Ref_Assignment_ID = Report.Field<long>("Ref_Assignment_ID"),
                            SurveyName = Report.Field<string>("SurveyName"),
                            AssignmentDate = Report.Field<string>("AssignmentDate"),
                            DueDate = Report.Field<string>("DueDate"),
                            ExpiryDate = Report.Field<string>("ExpiryDate"),
                            LastAttemptDate = Report.Field<string>("LastAttemptDate")
                        }).ToList();
                        assignedSurvey.AddRange(_assignedSurvey);
                    }
                    ObjResponse.users = users;
                    ObjResponse.userMasters = userMasters;
                    ObjResponse.assignedSurvey = assignedSurvey;
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Updates users' training batch nominations one entry at a time: each item in training
        /// makes one [API].[AssignTrainingBatchToUser] call with its domain, batch, user and the
        /// user and manager statuses. All returned rows are gathered into one list in input order.
        /// </summary>
        public async Task<List<ClsTrainingsAndUers>> AssignTrainingBatchToUser(string UserCode, ClsAssignedTrainingBatch objAssignedTraining)
        {
            try
            {
                List<ClsTrainingsAndUers> ObjResponse = new List<ClsTrainingsAndUers>();
                // training must be non-null. Calls are awaited one after another, so an exception
                // partway through stops the loop after earlier entries were already sent.
                foreach (ClsTrainingsAndUers training in objAssignedTraining.training)
                {
                    DB.DBParameterCollection paramCol = new DB.DBParameterCollection();
                    DB.DBParameter Parameter = new DB.DBParameter("@DomainID", training.DomainID, System.Data.DbType.Int64);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@TrainingBatchID", training.TrainingBatchID, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@UserStatus", training.UserStatus, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@ManagerStatus", training.ManagerStatus, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    // The caller is recorded as @AcceptedBy while the nominated user's code comes
                    // from each entry, so one caller can accept on behalf of many users.
                    Parameter = new DB.DBParameter("@AcceptedBy", UserCode, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    Parameter = new DB.DBParameter("@UserCode", training.UserCode, System.Data.DbType.String);
                    paramCol.Add(Parameter);
                    DB.MSSqlDBHelper objDBHelper = new DB.MSSqlDBHelper(_configuration);
                    DataTable ds = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AssignTrainingBatchToUser]", paramCol, CommandType.StoredProcedure));

                    if (ds != null)
                    {
                        // Reuses the input type for result rows: UserCode, TrainingBatchID (from
                        // the TrainingBatch column) and Response are set, and other properties
                        // keep their defaults.
                        IList<ClsTrainingsAndUers> _ObjResult = ds.AsEnumerable().Select(row => new ClsTrainingsAndUers
                        {
                            UserCode = row.Field<string>("UserCode"),
                            TrainingBatchID = row.Field<string>("TrainingBatch"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                        ObjResponse.AddRange(_ObjResult);
                    }
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Empty because the class owns nothing disposable; each method creates its own
        /// MSSqlDBHelper, so disposing an instance releases nothing and callers may still use it in
        /// a using block.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
