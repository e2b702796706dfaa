/*
 * Saves an assessment and everything attached to it through a chain of SQL Server stored
 * procedures, then builds a response code for the caller. The main procedure runs first, and its
 * scalar result becomes the assessment ID. Every child write uses that ID: questions, competency
 * and equivalence mappings, parameter and template mappings, and category and complexity question
 * configuration. All of these writes reuse one MSSqlDBHelper, and they run only when that ID is
 * positive. A question-bank check then runs unless the selection strategy is exactly "static", and
 * the final block fills in the response only if that check left it unset.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.Shared;

#endregion

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns a ClsAssessmentResponse that carries the saved ID and a Response string. The
        /// string is ASSESSMENTADDED, ASSESSMENTMODIFIED, INSUFFICIENTQUESTIONS or
        /// ASSESSMENTNAMEALREADYEXISTS. objAssessment must not be null, because its fields are read
        /// straight away. All of its child lists may be null; a null list just skips that step.
        /// </summary>
        public async Task<ClsAssessmentResponse> AddModifyAssessment(string UserCode, AdminClsAssessment objAssessment)
        {
            try
            {
                // Response starts unset. The closing branches test it for null or empty to tell
                // whether the question-bank check already decided the outcome, so any new step
                // that sets Response earlier will stop those fallback branches from running.
                ClsAssessmentResponse ObjResponse = new ClsAssessmentResponse();
                // Only the question-bank check fills this list, with one entry per result row. It
                // reaches the response only when that check returned at least one row.
                List<ClsAssessmentQuestionList> QuestionList = new List<ClsAssessmentQuestionList>();

                #region Add/Modify Assessment

                // Each DBParameter pairs a stored-procedure argument name with a value and a
                // DbType. The names here must match the parameters of [API].[AddModifyAssessment],
                // because the helper sends them by name.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter paramItem;

                paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@AssessmentName", objAssessment.name, DbType.String);
                paramCol.Add(paramItem);
                // The incoming assessID is sent as given. The closing logic then compares it with
                // the returned ID. For example, assessID 0 with a result of 57 yields
                // ASSESSMENTADDED, and assessID 12 with a result of 12 yields ASSESSMENTMODIFIED.
                paramItem = new DBParameter("@AssessmentID", objAssessment.assessID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Topic_ID", objAssessment.topicID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Category_ID", objAssessment.categoryID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Training_ID", objAssessment.trainingID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Template_ID", objAssessment.templateID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Certificate_ID", objAssessment.certificateID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_FF_ID", objAssessment.feedbackID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Ref_Author_ID", objAssessment.authorID, DbType.Int64);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Level", objAssessment.level, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ImagePath", objAssessment.imagePath, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ImageName", objAssessment.imageName, DbType.String);
                paramCol.Add(paramItem);
                // Description, report, pass and fail feedback, question bank name and instructions
                // all go through ClsBase64.Decode before binding. The procedure therefore receives
                // the decoded text, while every other field is bound exactly as the caller sent
                // it.
                paramItem = new DBParameter("@Description", ClsBase64.Decode(objAssessment.description), DbType.String);
                paramCol.Add(paramItem);

                paramItem = new DBParameter("@ScoreDisplayType", objAssessment.scoreDisplayType, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ScoreCalculationType ", objAssessment.scoreCalculationType, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@PassignScore", objAssessment.passignScore, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Duration", objAssessment.duration, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ManDays", objAssessment.manDays, DbType.Decimal);
                paramCol.Add(paramItem);
                // Start and end date-times are bound as strings. This method does no parsing or
                // format conversion, so the procedure has to accept whatever text format the
                // caller used. The same applies to ResultDateAndTime and to the date fields of the
                // equivalence mapping.
                paramItem = new DBParameter("@StartDateTime", objAssessment.startDateTime, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@EndDateTime", objAssessment.endDateTime, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@NoOfAttempt", objAssessment.noOfAttempt, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Report", ClsBase64.Decode(objAssessment.report), DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@PassFeedback", ClsBase64.Decode(objAssessment.passFeedback), DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@FailFeedback", ClsBase64.Decode(objAssessment.failFeedback), DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@NoOfQuestions", objAssessment.noOfQuestions, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@QuestionSelectionStrategy", objAssessment.questionSelectionStrategy, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@QuestionBankName", ClsBase64.Decode(objAssessment.questionBankName), DbType.String);
                paramCol.Add(paramItem);
                // UserMasterDataIDs is passed as one string rather than a table or list parameter.
                // Any splitting into separate IDs is left to the procedure.
                paramItem = new DBParameter("@UserMasterDataIDs", objAssessment.userMasterDataIDs, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@Instructions", ClsBase64.Decode(objAssessment.instructions), DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@DisplayResultType", objAssessment.displayResultType, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ResultDateAndTime", objAssessment.resultDateAndTime, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@TimeBaseAssessment", objAssessment.TimeBaseAssessment, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@QuestionTime", objAssessment.QuestionTime, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsPreview", objAssessment.isPreview, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsShowReport", objAssessment.isShowReport, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsRepeatAllowed", objAssessment.isRepeatAllowed, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsRandomizeQuestion", objAssessment.isQuestionRandomize, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsRandomizeOptions", objAssessment.isOptionsRandomize, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsCertificate", objAssessment.isCertificate, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsMandatory", objAssessment.isMandatory, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsVisibleInCatalogue", objAssessment.isVisibleInCatalogue, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsLinearMode", objAssessment.isLinearMode, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsCompetencyBasedQuestion", objAssessment.isCompetencyBasedQuestion, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CategoryGrouping", objAssessment.categoryGrouping, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ShowCategory", objAssessment.showCategory, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ShowComplexity", objAssessment.showComplexity, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ShowCategoryCutOff", objAssessment.showCategoryCutOff, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@LockAfterPassed", objAssessment.lockAfterPassed, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CoolingPeriod", objAssessment.coolingPeriod, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@SkipQuestions", objAssessment.skipQuestions, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsResume", objAssessment.isResume, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CameraEnable", objAssessment.cameraEnable, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CaptureContinuous", objAssessment.captureContinuous, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CaptureType", objAssessment.captureType, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@CaptureTiming", objAssessment.captureTiming, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ResolutionValue", objAssessment.resolutionValue, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ImageCaptureInterval", objAssessment.imageCaptureInterval, DbType.Int32);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@VideoCaptureInterval", objAssessment.videoCaptureInterval, DbType.Int32);
                paramCol.Add(paramItem);

                paramItem = new DBParameter("@IsFeedBackInPopUp", objAssessment.isFeedBackInPopUp, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsFeedBackMandatory", objAssessment.isFeedBackMandatory, DbType.Boolean);
                paramCol.Add(paramItem);
                // The manager feedback IDs and periods also travel as single strings, in the same
                // way as UserMasterDataIDs.
                paramItem = new DBParameter("@ManagerFeedBackIDs", objAssessment.managerFeedBackIDs, DbType.String);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@ManagerFeedBackPeriods", objAssessment.managerFeedBackPeriods, DbType.String);
                paramCol.Add(paramItem);

                paramItem = new DBParameter("@IsMailSend", objAssessment.isMailSend, DbType.Boolean);
                paramCol.Add(paramItem);

                paramItem = new DBParameter("@IsVisible", objAssessment.isVisible, DbType.Boolean);
                paramCol.Add(paramItem);
                paramItem = new DBParameter("@IsActive", objAssessment.isActive, DbType.Boolean);
                paramCol.Add(paramItem);

                // One helper, built from the injected configuration, serves the main call, every
                // child mapping call and the validation query.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Task.Run moves the blocking call onto the thread pool, so this is the only
                // awaited step. Every later database call runs synchronously on the continuation.
                // Convert.ToInt64 turns a null scalar into 0, which then takes the not-positive
                // path.
                var ExecuteScalar = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyAssessment]", paramCol, CommandType.StoredProcedure)));

                long AssessmentID;
                AssessmentID = ExecuteScalar;

                #endregion

                // Child rows are written only when the main procedure returned a positive ID. With
                // a result of 0 or below, no questions, mappings or configuration are saved,
                // although the question-bank check further down can still run.
                if ((AssessmentID > 0))
                {
                    #region Add/Modify Assessment Questions

                    // A null list is skipped and an empty list makes no calls. Otherwise there is
                    // one [API].[AddModifyAssessmentQuestions] call per question, made in list
                    // order.
                    if (objAssessment.questions != null)
                    {
                        objAssessment.questions.ForEach((questions =>
                        {
                            #region Declarations

                            // A new collection is built for each item, so every call carries only
                            // that item's parameters and none left over from the previous one.
                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                            paramCol.Add(paramItem);
                            // The returned AssessmentID is used here, not objAssessment.assessID.
                            // That way a newly created assessment, whose incoming ID was 0, gets
                            // its questions linked to the ID just generated.
                            paramItem = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@QuestionsID", questions.questionsID, DbType.Int64);
                            paramCol.Add(paramItem);

                            objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", paramCol,
                                CommandType.StoredProcedure);
                        }));
                    }

                    #endregion

                    #region Add/Modify Multilingual Assessment

                    if (objAssessment.multilingual != null)
                    {
                        objAssessment.multilingual.ForEach((multilingual =>
                        {
                            #region Declarations

                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            paramItem = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@LanguageID", multilingual.LanguageID, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@AssessmentName", multilingual.Assessment_Name, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@LongDescription", multilingual.LongDescription, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@Image", multilingual.Image, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@PassFeedback", multilingual.PassFeedback, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@FailFeedback", multilingual.FailFeedback, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ShowReportText", multilingual.ShowReportText, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(paramItem);

                            objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", paramCol,
                                CommandType.StoredProcedure);
                        }));
                    }

                    #endregion

                    #region Add/Modify Assessment Competency Mapping

                    // Competency mappings identify the assessment through @Ref_Module_ID, using
                    // the returned ID. Module, competency and proficiency codes are passed as
                    // strings, one call per list item.
                    if (objAssessment.assessmentCompetency != null)
                    {
                        objAssessment.assessmentCompetency.ForEach((Competency =>
                        {
                            #region Declarations

                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@Ref_Module_ID", AssessmentID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ModuleCode", Competency.moduleCode, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@CompetencyCode", Competency.competencyCode, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ProficiencyCode", Competency.proficiencyCode, DbType.String);
                            paramCol.Add(paramItem);

                            objDBHelper.ExecuteScalar("[API].[AddModifyModuleCompetencyMapping]", paramCol,
                                CommandType.StoredProcedure);
                        }));
                    }

                    #endregion

                    #region Add/Modify Assessment Equivalence Mapping

                    if (objAssessment.equivalence != null)
                    {
                        objAssessment.equivalence.ForEach((Equivalent =>
                        {
                            #region Declarations

                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            // An equivalence item whose equivalentModuleID is 0 gets no call at
                            // all; its new parameter collection is simply discarded. For example,
                            // a list with IDs 0, 8 and 9 makes two calls to
                            // [API].[AddModifyModuleEquivalenceMapping].
                            if (Equivalent.equivalentModuleID != 0)
                            {
                                paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@Ref_Module_ID", AssessmentID, DbType.Int64);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ModuleCode", Equivalent.moduleCode, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalentModuleCode", Equivalent.equivalentModuleCode, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@Ref_EquivalentModule_ID", Equivalent.equivalentModuleID, DbType.Int64);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalenceApproch", Equivalent.equivalenceapproch, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ModuleApplicableFromDate", Equivalent.moduleApplicableFromDate, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ModuleApplicableToDate", Equivalent.moduleApplicableToDate, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ApplicableFromDate", Equivalent.applicableFromDate, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ApplicableToDate", Equivalent.applicableToDate, DbType.String);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@ApplicableOnUsers", Equivalent.applicableOnUsers, DbType.String);
                                paramCol.Add(paramItem);
                                // The five flags at the end are bound as Boolean. They are taken
                                // from each equivalence item as they stand, with no check that at
                                // least one target type is set.
                                paramItem = new DBParameter("@IsMailSendOn", Equivalent.isMailSendOn, DbType.Boolean);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalentToElearn", Equivalent.equivalentToElearn, DbType.Boolean);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalentToAssessment", Equivalent.equivalentToAssessment, DbType.Boolean);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalentToLearningPath", Equivalent.equivalentToLearningPath, DbType.Boolean);
                                paramCol.Add(paramItem);
                                paramItem = new DBParameter("@EquivalentToTrainingBatch", Equivalent.equivalentToTrainingBatch, DbType.Boolean);
                                paramCol.Add(paramItem);

                                objDBHelper.ExecuteScalar("[API].[AddModifyModuleEquivalenceMapping]", paramCol,
                                    CommandType.StoredProcedure);
                            }
                        }));
                    }

                    #endregion

                    #region Add/Modify Assessment Parameters Mapping

                    // Parameter mappings are written through a generic object-parameter procedure.
                    // The procedure receives the assessment as an object code or ID, together with
                    // an ObjectType taken from each mapping item.
                    if (objAssessment.parametersMapping != null)
                    {
                        objAssessment.parametersMapping.ForEach((ParametersMapping =>
                        {
                            #region Declarations

                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            paramItem = new DBParameter("@DomainID", objAssessment.domainID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ObjectType", ParametersMapping.ObjectType, DbType.String);
                            paramCol.Add(paramItem);
                            // The numeric assessment ID is bound here with DbType.String, because
                            // the procedure's argument is a code-or-ID text value. For example, an
                            // ID of 57 is sent as the text "57".
                            paramItem = new DBParameter("@ObjectCodeOrID", AssessmentID, DbType.String);
                            paramCol.Add(paramItem);
                            // ObjectParameterCode and ObjectParameterDataCode are bound as Guid.
                            // The item values must therefore be GUIDs, or text that the data layer
                            // can convert to one.
                            paramItem = new DBParameter("@ObjectParameterCode", ParametersMapping.ObjectParameterCode, DbType.Guid);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ObjectParameterDataCode", ParametersMapping.ObjectParameterDataCode, DbType.Guid);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@FieldValue", ParametersMapping.FieldValue, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@FieldValue1", ParametersMapping.FieldValue1, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(paramItem);

                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectParameterDataMapping]", paramCol,
                                CommandType.StoredProcedure);
                        }));
                    }

                    #endregion

                    #region Add/Modify Assessment Templates Mapping

                    // Template mappings take DomainID from each mapping item, unlike the other
                    // child lists, which all use objAssessment.domainID. A mapping can therefore
                    // be stored under whatever domain its item carries.
                    if (objAssessment.templateMapping != null)
                    {
                        objAssessment.templateMapping.ForEach((TemplateMapping =>
                        {
                            #region Declarations

                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter paramItem;

                            #endregion

                            paramItem = new DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String);
                            paramCol.Add(paramItem);
                            // ObjectID is bound as a string holding the returned assessment ID, in
                            // the same way as ObjectCodeOrID above. EventCode and TemplateCode
                            // below are bound as Guid.
                            paramItem = new DBParameter("@ObjectID", AssessmentID, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@EventType", TemplateMapping.EventType, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String);
                            paramCol.Add(paramItem);
                            // ReferencePoint, AbsoluteDate and DaysFormDate are passed through
                            // unchanged. Any choice between a fixed date and a day offset from a
                            // reference point happens inside the procedure.
                            paramItem = new DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32);
                            paramCol.Add(paramItem);
                            paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(paramItem);

                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", paramCol,
                                CommandType.StoredProcedure);
                        }));
                    }

                    #endregion

                    #region Add/Modify Questions Configuration Mapping

                    // questionsConfig is nested: each entry holds its own category and complexity
                    // lists. Each category or complexity row is written separately, carrying its
                    // parent entry's selection, condition and leftCondition values.
                    if (objAssessment.questionsConfig != null)
                    {
                        objAssessment.questionsConfig.ForEach((questionConfig =>
                        {
                            if (questionConfig.category != null)
                            {
                                questionConfig.category.ForEach((category =>
                                {
                                    // Category rows with a null categoryID are skipped. For
                                    // example, one config entry with categories [5, null] and
                                    // three complexities that all have IDs makes one category call
                                    // and three complexity calls.
                                    if (category.categoryID != null)
                                    {
                                        #region Declarations

                                        DBParameterCollection paramCol = new DBParameterCollection();
                                        DBParameter paramItem;

                                        #endregion

                                        paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@CategoryID", category.categoryID, DbType.Int64);
                                        paramCol.Add(paramItem);
                                        // Selection, Condition and LeftCondition come from the
                                        // parent config entry. All categories under one entry
                                        // therefore share these three values, while bank name,
                                        // question count, sequence and cut-off come from each
                                        // category.
                                        paramItem = new DBParameter("@Selection", questionConfig.selection, DbType.Int32);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@Condition", questionConfig.condition, DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@LeftCondition", questionConfig.leftCondition, DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@QuestionBankName", category.questionBankName, DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@NoOfQuestions", category.noOfQuestions, DbType.Int32);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@CategorySequence", category.categorySequence, DbType.Int32);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@CategoryCutOff", category.categoryCutOff, DbType.Int32);
                                        paramCol.Add(paramItem);

                                        objDBHelper.ExecuteScalar("[API].[AddAssessmentCategoryConfiguration]", paramCol,
                                            CommandType.StoredProcedure);
                                    }
                                }));
                            }

                            if (questionConfig.complexity != null)
                            {
                                questionConfig.complexity.ForEach((complexity =>
                                {
                                    // Complexity rows with a null complexityID are skipped, just
                                    // like categories. Each complexity row has no sequence or
                                    // cut-off value, only a bank name and a question count.
                                    if (complexity.complexityID != null)
                                    {
                                        #region Declarations

                                        DBParameterCollection paramCol = new DBParameterCollection();
                                        DBParameter paramItem;

                                        #endregion

                                        paramItem = new DBParameter("@UserCode", UserCode, DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@ComplexityID", complexity.complexityID,
                                            DbType.Int64);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@Selection", questionConfig.selection,
                                            DbType.Int32);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@Condition", questionConfig.condition,
                                            DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@LeftCondition", questionConfig.leftCondition,
                                            DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@QuestionBankName", complexity.questionBankName,
                                            DbType.String);
                                        paramCol.Add(paramItem);
                                        paramItem = new DBParameter("@NoOfQuestions", complexity.noOfQuestions, DbType.Int32);
                                        paramCol.Add(paramItem);

                                        objDBHelper.ExecuteScalar("[API].[AddAssessmentComplexityConfiguration]", paramCol,
                                            CommandType.StoredProcedure);
                                    }
                                }));
                            }
                        }));
                    }

                    #endregion
                }

                // The comparison is exact and case-sensitive. Any value other than "static",
                // including null or "Static", runs the question-bank check. The check also does
                // not depend on the ID test above, so it runs even when the main procedure
                // returned 0.
                if (objAssessment.questionSelectionStrategy != "static")
                {
                    #region Check Assessment Overall Question And Question Config Qns Available In Question Bank

                    DBParameterCollection paramCol1 = new DBParameterCollection();
                    DBParameter paramItem1;

                    // The check gets its own parameter collection, with the returned AssessmentID.
                    // It is therefore looked up after all the child configuration rows above have
                    // been written.
                    paramItem1 = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                    paramCol1.Add(paramItem1);
                    paramItem1 = new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64);
                    paramCol1.Add(paramItem1);
                    paramItem1 = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol1.Add(paramItem1);

                    // Only the first table of the returned DataSet is read. From it, every row
                    // supplies a question list entry, and the first row's Response column decides
                    // the outcome.
                    var validation = objDBHelper.ExecuteDataSet("[API].[ValidateAssessmentQuestionBank]", paramCol1, CommandType.StoredProcedure);
                    if (validation != null)
                    {
                        // If the first table is empty, no response is set and no question list is
                        // attached. The closing branches then decide between added, modified and
                        // name-already-exists.
                        if (validation.Tables[0].Rows.Count > 0)
                        {
                            // Each row is projected into a ClsAssessmentQuestionList from the
                            // columns Step, Question_Title, Category_Name and ComplexityName, read
                            // as strings.
                            var QuestionLists = validation.Tables[0].AsEnumerable()
                                             .Select(row => new ClsAssessmentQuestionList
                                             {
                                                 Step = row.Field<string>("Step"),
                                                 Question = row.Field<string>("Question_Title"),
                                                 Category = row.Field<string>("Category_Name"),
                                                 Complexity = row.Field<string>("ComplexityName")
                                             })
                                             .ToList();

                            QuestionList.AddRange(QuestionLists);

                            // This is the modify path: the caller sent an existing ID and the
                            // procedure returned a non-zero one. Only a new assessment, with
                            // assessID 0, requires a positive result to count as added.
                            if (objAssessment.assessID > 0 && AssessmentID != 0)
                            {
                                // Only the first row's Response is compared, after ToUpper, so
                                // "available" and "Available" both count. Any other value,
                                // including an empty string, gives INSUFFICIENTQUESTIONS, but the
                                // saved ID is still returned.
                                if (validation.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
                                {
                                    ObjResponse.AssessmentID = AssessmentID;
                                    ObjResponse.Response = "ASSESSMENTMODIFIED";
                                    // Removing the "Assessment_<id>" entry, for example
                                    // "Assessment_57", makes the next read of this assessment miss
                                    // the cache. Only a modify that passes validation removes it
                                    // here; the insufficient branch leaves the cache as it was.
                                    _cache.RemoveCache("Assessment_" + Convert.ToString(AssessmentID));
                                }
                                else
                                {
                                    ObjResponse.AssessmentID = AssessmentID;
                                    ObjResponse.Response = "INSUFFICIENTQUESTIONS";
                                }
                            }
                            else if (objAssessment.assessID == 0 && AssessmentID > 0)
                            {
                                // This is the new-assessment path. A positive ID with available
                                // questions is reported as ASSESSMENTADDED. There is no cache
                                // removal, because a new ID has nothing cached under its key.
                                if (validation.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
                                {
                                    ObjResponse.AssessmentID = AssessmentID;
                                    ObjResponse.Response = "ASSESSMENTADDED";
                                }
                                else
                                {
                                    ObjResponse.AssessmentID = AssessmentID;
                                    ObjResponse.Response = "INSUFFICIENTQUESTIONS";
                                }
                            }

                            // The question list is attached whenever the table had rows, whatever
                            // the outcome, so an INSUFFICIENTQUESTIONS response still lists the
                            // rows the check returned.
                            ObjResponse.QuestionList = QuestionList;
                        }
                    }

                    #endregion
                }

                // These fallbacks apply only when Response is still unset, which happens with a
                // static strategy or an empty validation table. For example, a static modify of
                // assessID 12 that returns 12 yields ASSESSMENTMODIFIED and clears cache key
                // "Assessment_12".
                if (objAssessment.assessID > 0 && AssessmentID != 0 && (ObjResponse.Response == "" || ObjResponse.Response == null))
                {
                    ObjResponse.AssessmentID = AssessmentID;
                    ObjResponse.Response = "ASSESSMENTMODIFIED";
                    // This is the same cache key that the validated modify path removes, so a
                    // modify clears the cached entry whether or not the question-bank check ran.
                    _cache.RemoveCache("Assessment_" + Convert.ToString(AssessmentID));
                }
                else if (objAssessment.assessID == 0 && AssessmentID > 0 && (ObjResponse.Response == "" || ObjResponse.Response == null))
                {
                    ObjResponse.AssessmentID = AssessmentID;
                    ObjResponse.Response = "ASSESSMENTADDED";
                }
                else if (ObjResponse.Response == "" || ObjResponse.Response == null)
                {
                    // This is reached when nothing else matched. For example, assessID 0 with a
                    // result of 0, or assessID 12 with a result of 0. Here AssessmentID is left
                    // unset in the response, so only the Response string carries the outcome.
                    ObjResponse.Response = "ASSESSMENTNAMEALREADYEXISTS";
                }

                // By this point Response holds one of the four codes. AssessmentID is filled in on
                // every path except the last fallback.
                return ObjResponse;
            }
            catch (Exception EX)
            {
                // Any failure from the parameters, decoding or any procedure call reaches the
                // caller. Writes made before the failure are not undone by this method, because it
                // opens no transaction of its own.
                throw EX;
            }
        }
    }
}
