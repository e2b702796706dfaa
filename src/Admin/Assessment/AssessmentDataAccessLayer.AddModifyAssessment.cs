/*
 * Saves an assessment and its related settings through a series of stored-procedure calls, then
 * turns the outcome into a status code for the caller. AddModifyAssessment first sends the main
 * record, and the scalar it returns becomes the assessment ID. Only a positive ID lets the
 * optional child collections be written, each keyed by that ID: questions, language texts, images,
 * competencies, equivalences, parameter and template mappings, and category and complexity rules.
 * For any question-selection strategy other than "static", a validation procedure then reports
 * whether enough questions are available. A fallback fills the status when none was set yet. One
 * MSSqlDBHelper created for the main save is reused by every later call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Add or modify is decided by objAssessment.assessID: zero means add and a positive value
        /// means modify. The ID returned by the database then decides success. Response ends as
        /// ASSESSMENTADDED, ASSESSMENTMODIFIED, INSUFFICIENTQUESTIONS or
        /// ASSESSMENTNAMEALREADYEXISTS. AssessmentID is filled for all of these except the last.
        /// </summary>
        public async Task<ClsAssessmentResponse> AddModifyAssessment(string UserCode, ClsAdminAssessment objAssessment)
        {
            try
            {
                // The closing checks treat an empty or null Response as meaning no outcome yet.
                // Only the validation block or those checks fill it in.
                ClsAssessmentResponse ObjResponse = new ClsAssessmentResponse();
                // Collects the question rows that the validation procedure reports. It is attached
                // to the response only when validation returned rows.
                List<ClsAssessmentQuestionList> QuestionList = new List<ClsAssessmentQuestionList>();
                // Left unassigned until the main save. The same instance then serves every child
                // procedure and the validation call, so it must exist before any of those run.
                MSSqlDBHelper objDBHelper;
                // These parameter names are what bind the values to [API].[AddModifyAssessment],
                // so renaming one here without changing the procedure breaks that binding.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                // The same domainID is passed again to every child write below, except the
                // template mappings, which carry their own.
                paramCol.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                paramCol.Add(new DBParameter("@AssessmentName", objAssessment.name, DbType.String));
                // assessID is sent as given. The procedure therefore receives 0 for a new
                // assessment and the existing ID for an edit, and the status logic at the end
                // reads the same value.
                paramCol.Add(new DBParameter("@AssessmentID", objAssessment.assessID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Topic_ID", objAssessment.topicID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Category_ID", objAssessment.categoryID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Training_ID", objAssessment.trainingID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Template_ID", objAssessment.templateID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Certificate_ID", objAssessment.certificateID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_FF_ID", objAssessment.feedbackID, DbType.Int64));
                paramCol.Add(new DBParameter("@Ref_Author_ID", objAssessment.authorID, DbType.Int64));
                paramCol.Add(new DBParameter("@Level", objAssessment.level, DbType.String));
                paramCol.Add(new DBParameter("@ImagePath", objAssessment.imagePath, DbType.String));
                paramCol.Add(new DBParameter("@ImageName", objAssessment.imageName, DbType.String));
                // Six free-text fields go through ClsEncryption.Decode before storage:
                // description, report, pass and fail feedback, question bank name and
                // instructions. All other strings are sent as received, so a caller must supply
                // those six in the form Decode expects.
                paramCol.Add(new DBParameter("@Description", ClsEncryption.Decode(objAssessment.description), DbType.String));
                paramCol.Add(new DBParameter("@ScoreDisplayType", objAssessment.scoreDisplayType, DbType.String));
                paramCol.Add(new DBParameter("@ScoreCalculationType ", objAssessment.scoreCalculationType, DbType.String));
                paramCol.Add(new DBParameter("@PassignScore", objAssessment.passignScore, DbType.Int32));
                paramCol.Add(new DBParameter("@Duration", objAssessment.duration, DbType.Int32));
                paramCol.Add(new DBParameter("@ManDays", objAssessment.manDays, DbType.Decimal));
                // Dates and times are passed as strings, and no parsing or format check happens in
                // this method.
                paramCol.Add(new DBParameter("@StartDateTime", objAssessment.startDateTime, DbType.String));
                paramCol.Add(new DBParameter("@EndDateTime", objAssessment.endDateTime, DbType.String));
                paramCol.Add(new DBParameter("@NoOfAttempt", objAssessment.noOfAttempt, DbType.Int32));
                paramCol.Add(new DBParameter("@Report", ClsEncryption.Decode(objAssessment.report), DbType.String));
                paramCol.Add(new DBParameter("@PassFeedback", ClsEncryption.Decode(objAssessment.passFeedback), DbType.String));
                paramCol.Add(new DBParameter("@FailFeedback", ClsEncryption.Decode(objAssessment.failFeedback), DbType.String));
                paramCol.Add(new DBParameter("@NoOfQuestions", objAssessment.noOfQuestions, DbType.Int32));
                paramCol.Add(new DBParameter("@QuestionSelectionStrategy", objAssessment.questionSelectionStrategy, DbType.String));
                paramCol.Add(new DBParameter("@QuestionBankName", ClsEncryption.Decode (objAssessment.questionBankName), DbType.String));
                // userMasterDataIDs, and later managerFeedBackIDs and managerFeedBackPeriods, each
                // travel as a single string. This method does not split or check them.
                paramCol.Add(new DBParameter("@UserMasterDataIDs", objAssessment.userMasterDataIDs, DbType.String));
                paramCol.Add(new DBParameter("@Instructions", ClsEncryption.Decode(objAssessment.instructions), DbType.String));
                paramCol.Add(new DBParameter("@DisplayResultType", objAssessment.displayResultType, DbType.String));
                paramCol.Add(new DBParameter("@ResultDateAndTime", objAssessment.resultDateAndTime, DbType.String));
                paramCol.Add(new DBParameter("@TimeBaseAssessment", objAssessment.TimeBaseAssessment, DbType.String));
                paramCol.Add(new DBParameter("@QuestionTime", objAssessment.QuestionTime, DbType.Int32));
                paramCol.Add(new DBParameter("@IsPreview", objAssessment.isPreview, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsShowReport", objAssessment.isShowReport, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsRepeatAllowed", objAssessment.isRepeatAllowed, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsRandomizeQuestion", objAssessment.isQuestionRandomize, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsRandomizeOptions", objAssessment.isOptionsRandomize, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsCertificate", objAssessment.isCertificate, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsMandatory", objAssessment.isMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsVisibleInCatalogue", objAssessment.isVisibleInCatalogue, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsLinearMode", objAssessment.isLinearMode, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsCompetencyBasedQuestion", objAssessment.isCompetencyBasedQuestion, DbType.Boolean));
                paramCol.Add(new DBParameter("@CategoryGrouping", objAssessment.categoryGrouping, DbType.Boolean));
                paramCol.Add(new DBParameter("@ShowCategory", objAssessment.showCategory, DbType.Boolean));
                paramCol.Add(new DBParameter("@ShowComplexity", objAssessment.showComplexity, DbType.Boolean));
                paramCol.Add(new DBParameter("@ShowCategoryCutOff", objAssessment.showCategoryCutOff, DbType.Boolean));
                paramCol.Add(new DBParameter("@LockAfterPassed", objAssessment.lockAfterPassed, DbType.Boolean));
                paramCol.Add(new DBParameter("@CoolingPeriod", objAssessment.coolingPeriod, DbType.Int32));
                paramCol.Add(new DBParameter("@SkipQuestions", objAssessment.skipQuestions, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsResume", objAssessment.isResume, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsShowRank", objAssessment.isShowRank, DbType.Boolean));
                paramCol.Add(new DBParameter("@CameraEnable", objAssessment.cameraEnable, DbType.Boolean));
                paramCol.Add(new DBParameter("@CaptureContinuous", objAssessment.captureContinuous, DbType.Boolean));
                paramCol.Add(new DBParameter("@CaptureType", objAssessment.captureType, DbType.String));
                paramCol.Add(new DBParameter("@CaptureTiming", objAssessment.captureTiming, DbType.Int32));
                paramCol.Add(new DBParameter("@ResolutionValue", objAssessment.resolutionValue, DbType.Int32));
                paramCol.Add(new DBParameter("@ImageCaptureInterval", objAssessment.imageCaptureInterval, DbType.Int32));
                paramCol.Add(new DBParameter("@VideoCaptureInterval", objAssessment.videoCaptureInterval, DbType.Int32));
                paramCol.Add(new DBParameter("@IsFeedBackInPopUp", objAssessment.isFeedBackInPopUp, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsFeedBackMandatory", objAssessment.isFeedBackMandatory, DbType.Boolean));
                paramCol.Add(new DBParameter("@ManagerFeedBackIDs", objAssessment.managerFeedBackIDs, DbType.String));
                paramCol.Add(new DBParameter("@ManagerFeedBackPeriods", objAssessment.managerFeedBackPeriods, DbType.String));
                paramCol.Add(new DBParameter("@IsMailSend", objAssessment.isMailSend, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsVisible", objAssessment.isVisible, DbType.Boolean));
                paramCol.Add(new DBParameter("@IsActive", objAssessment.isActive, DbType.Boolean));
                // The helper is built from the class's _configuration. It is created here, after
                // all parameters are ready but before any use, including the uses inside the
                // lambdas below.
                objDBHelper = new MSSqlDBHelper(_configuration);
                // Only the main save is awaited through Task.Run. Every child write and the
                // validation call below run synchronously on whatever thread resumes after this
                // await. The returned scalar is taken as the assessment's ID.
                var Output = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyAssessment]", paramCol, CommandType.StoredProcedure));
                // Convert.ToInt64 turns a null scalar into 0. That takes the same path as an
                // explicit zero: every child write is skipped, and the final status becomes
                // ASSESSMENTNAMEALREADYEXISTS unless validation set one.
                Int64 AssessmentID = Convert.ToInt64(Output);
                // Every child collection below is keyed by this ID, so none of them is written
                // unless the main save produced a positive value. For example, an Output of 0 goes
                // straight to the strategy check.
                if (AssessmentID > 0)
                {
                    // Each collection is optional: a null one is skipped and an empty list makes
                    // no calls. Items are written one call each, in list order, and an exception
                    // from any call stops the remaining items and leaves ForEach.
                    if (objAssessment.questions != null)
                    {
                        objAssessment.questions.ForEach(questions =>
                        {
                            // A fresh collection is built for each item and shadows the outer
                            // paramCol, so parameters from one call never carry into the next.
                            DBParameterCollection paramCol = new DBParameterCollection();
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            paramCol.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                            // Each question entry contributes only its questionsID. The user,
                            // domain and new assessment ID come from the outer call.
                            paramCol.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                            paramCol.Add(new DBParameter("@QuestionsID", questions.questionsID, DbType.Int64));
                            objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    if (objAssessment.multilingual != null)
                    {
                        // Each language entry sends its own name, long description, image,
                        // feedback and report texts, together with LanguageID and the new
                        // AssessmentID. Unlike the main record, these texts are not passed through
                        // ClsEncryption.Decode.
                        objAssessment.multilingual.ForEach(multilingual =>
                        {
                            DBParameterCollection paramCol = new DBParameterCollection();
                            paramCol.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                            paramCol.Add(new DBParameter("@LanguageID", multilingual.LanguageID, DbType.String));
                            paramCol.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                            paramCol.Add(new DBParameter("@AssessmentName", multilingual.Assessment_Name, DbType.String));
                            paramCol.Add(new DBParameter("@LongDescription", multilingual.LongDescription, DbType.String));
                            paramCol.Add(new DBParameter("@Image", multilingual.Image, DbType.String));
                            paramCol.Add(new DBParameter("@PassFeedback", multilingual.PassFeedback, DbType.String));
                            paramCol.Add(new DBParameter("@FailFeedback", multilingual.FailFeedback, DbType.String));
                            paramCol.Add(new DBParameter("@ShowReportText", multilingual.ShowReportText, DbType.String));
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    if (objAssessment.multiImages != null)
                    {
                        objAssessment.multiImages.ForEach(Objects =>
                        {
                            // A new SharedDataAccessLayer is created for every image and receives
                            // the record through AddModifyLearningObjectImages. The owner is
                            // identified by ObjectType "Assessment" and the ID as text, for
                            // example 4521 becomes "4521".
                            Shared.SharedDataAccessLayer objShared = new Shared.SharedDataAccessLayer(_configuration);
                            Entity.Admin.Shared.ClsLearningObjectImages LearningObject = new Entity.Admin.Shared.ClsLearningObjectImages();
                            LearningObject.DomainID = objAssessment.domainID;
                            LearningObject.ObjectType = "Assessment";
                            LearningObject.ObjectID = Convert.ToString(AssessmentID);
                            LearningObject.ImageUrl = Objects.ImageUrl;
                            LearningObject.ImagePixel = Objects.ImagePixel;
                            objShared.AddModifyLearningObjectImages(UserCode, LearningObject);
                        });
                    }
                    if (objAssessment.assessmentCompetency != null)
                    {
                        // AssessmentID is passed as @Ref_Module_ID, so the assessment stands in
                        // the module slot of this mapping. The module, competency and proficiency
                        // codes come straight from each entry.
                        objAssessment.assessmentCompetency.ForEach(Competency =>
                        {
                            DBParameterCollection paramCol = new DBParameterCollection();
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            paramCol.Add(new DBParameter("@Ref_Module_ID", AssessmentID, DbType.Int64));
                            paramCol.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                            paramCol.Add(new DBParameter("@ModuleCode", Competency.moduleCode, DbType.String));
                            paramCol.Add(new DBParameter("@CompetencyCode", Competency.competencyCode, DbType.String));
                            paramCol.Add(new DBParameter("@ProficiencyCode", Competency.proficiencyCode, DbType.String));
                            objDBHelper.ExecuteScalar("[API].[AddModifyModuleCompetencyMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    if (objAssessment.equivalence != null)
                    {
                        objAssessment.equivalence.ForEach(Equivalent =>
                        {
                            // Entries whose equivalentModuleID is 0 are dropped without a call, so
                            // a row with no chosen module is ignored. Any other value, including a
                            // negative one, is sent.
                            if (Equivalent.equivalentModuleID != 0) { 
                            DBParameterCollection paramCol = new DBParameterCollection();
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            paramCol.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                            paramCol.Add(new DBParameter("@Ref_Module_ID", AssessmentID, DbType.Int64));
                            paramCol.Add(new DBParameter("@ModuleCode", Equivalent.moduleCode, DbType.String));
                            paramCol.Add(new DBParameter("@EquivalentModuleCode", Equivalent.equivalentModuleCode, DbType.String));
                            paramCol.Add(new DBParameter("@Ref_EquivalentModule_ID", Equivalent.equivalentModuleID, DbType.Int64));
                            paramCol.Add(new DBParameter("@EquivalenceApproch", Equivalent.equivalenceapproch, DbType.String));
                            // The four date bounds and applicableOnUsers go as strings and are not
                            // checked here.
                            paramCol.Add(new DBParameter("@ModuleApplicableFromDate", Equivalent.moduleApplicableFromDate, DbType.String));
                            paramCol.Add(new DBParameter("@ModuleApplicableToDate", Equivalent.moduleApplicableToDate, DbType.String));
                            paramCol.Add(new DBParameter("@ApplicableFromDate", Equivalent.applicableFromDate, DbType.String));
                            paramCol.Add(new DBParameter("@ApplicableToDate", Equivalent.applicableToDate, DbType.String));
                            paramCol.Add(new DBParameter("@ApplicableOnUsers", Equivalent.applicableOnUsers, DbType.String));
                            paramCol.Add(new DBParameter("@IsMailSendOn", Equivalent.isMailSendOn, DbType.Boolean));
                            paramCol.Add(new DBParameter("@EquivalentToElearn", Equivalent.equivalentToElearn, DbType.Boolean));
                            paramCol.Add(new DBParameter("@EquivalentToAssessment", Equivalent.equivalentToAssessment, DbType.Boolean));
                            paramCol.Add(new DBParameter("@EquivalentToLearningPath", Equivalent.equivalentToLearningPath, DbType.Boolean));
                            paramCol.Add(new DBParameter("@EquivalentToTrainingBatch", Equivalent.equivalentToTrainingBatch, DbType.Boolean));
                            objDBHelper.ExecuteScalar("[API].[AddModifyModuleEquivalenceMapping]", paramCol, CommandType.StoredProcedure);
                            }
                        });
                    }
                    if (objAssessment.parametersMapping != null)
                    {
                        objAssessment.parametersMapping.ForEach(ParametersMapping =>
                        {
                            DBParameterCollection paramCol = new DBParameterCollection();
                            paramCol.Add(new DBParameter("@DomainID", objAssessment.domainID, DbType.Int64));
                            paramCol.Add(new DBParameter("@ObjectType", ParametersMapping.ObjectType, DbType.String));
                            // The assessment ID is sent under @ObjectCodeOrID with DbType.String,
                            // while the two codes below use DbType.Guid. ObjectParameterCode and
                            // ObjectParameterDataCode must therefore hold values that fit a Guid
                            // parameter.
                            paramCol.Add(new DBParameter("@ObjectCodeOrID", AssessmentID, DbType.String));
                            paramCol.Add(new DBParameter("@ObjectParameterCode", ParametersMapping.ObjectParameterCode, DbType.Guid));
                            paramCol.Add(new DBParameter("@ObjectParameterDataCode", ParametersMapping.ObjectParameterDataCode, DbType.Guid));
                            paramCol.Add(new DBParameter("@FieldValue", ParametersMapping.FieldValue, DbType.String));
                            paramCol.Add(new DBParameter("@FieldValue1", ParametersMapping.FieldValue1, DbType.String));
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectParameterDataMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    if (objAssessment.templateMapping != null)
                    {
                        objAssessment.templateMapping.ForEach(TemplateMapping =>
                        {
                            DBParameterCollection paramCol = new DBParameterCollection();
                            // DomainID here comes from each template entry rather than from
                            // objAssessment.domainID, so a caller must fill it in for every entry.
                            paramCol.Add(new DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64));
                            paramCol.Add(new DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String));
                            paramCol.Add(new DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String));
                            paramCol.Add(new DBParameter("@ObjectID", AssessmentID, DbType.String));
                            paramCol.Add(new DBParameter("@EventType", TemplateMapping.EventType, DbType.String));
                            paramCol.Add(new DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid));
                            paramCol.Add(new DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid));
                            paramCol.Add(new DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String));
                            paramCol.Add(new DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String));
                            // AbsoluteDate goes as a string and DaysFormDate as an Int32. This
                            // method does not check which one applies for a given ReferencePoint.
                            paramCol.Add(new DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32));
                            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                            objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", paramCol, CommandType.StoredProcedure);
                        });
                    }
                    // Each configuration entry supplies selection, condition and leftCondition,
                    // which are copied onto every category and complexity row it holds. For
                    // example, one entry with two categories and three complexities makes five
                    // calls that share those three values.
                    if (objAssessment.questionsConfig != null)
                    {
                        objAssessment.questionsConfig.ForEach(questionConfig =>
                        {
                            if (questionConfig.category != null)
                            {
                                questionConfig.category.ForEach(category =>
                                {
                                    // Category rows without a categoryID are skipped. Each
                                    // remaining row sets the question bank, number of questions,
                                    // sequence and cut-off for its category.
                                    if (category.categoryID != null)
                                    {
                                        DBParameterCollection paramCol = new DBParameterCollection();
                                        paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                                        paramCol.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                                        paramCol.Add(new DBParameter("@CategoryID", category.categoryID, DbType.Int64));
                                        paramCol.Add(new DBParameter("@Selection", questionConfig.selection, DbType.Int32));
                                        paramCol.Add(new DBParameter("@Condition", questionConfig.condition, DbType.String));
                                        paramCol.Add(new DBParameter("@LeftCondition", questionConfig.leftCondition, DbType.String));
                                        paramCol.Add(new DBParameter("@QuestionBankName", category.questionBankName, DbType.String));
                                        paramCol.Add(new DBParameter("@NoOfQuestions", category.noOfQuestions, DbType.Int32));
                                        paramCol.Add(new DBParameter("@CategorySequence", category.categorySequence, DbType.Int32));
                                        paramCol.Add(new DBParameter("@CategoryCutOff", category.categoryCutOff, DbType.Int32));
                                        objDBHelper.ExecuteScalar("[API].[AddAssessmentCategoryConfiguration]", paramCol, CommandType.StoredProcedure);
                                    }
                                });
                            }
                            if (questionConfig.complexity != null)
                            {
                                questionConfig.complexity.ForEach(complexity =>
                                {
                                    // Complexity rows follow the same rule: with no complexityID
                                    // no call is made. These rows carry no sequence or cut-off.
                                    if (complexity.complexityID != null)
                                    {
                                        DBParameterCollection paramCol = new DBParameterCollection();
                                        paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                                        paramCol.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                                        paramCol.Add(new DBParameter("@ComplexityID", complexity.complexityID, DbType.Int64));
                                        paramCol.Add(new DBParameter("@Selection", questionConfig.selection, DbType.Int32));
                                        paramCol.Add(new DBParameter("@Condition", questionConfig.condition, DbType.String));
                                        paramCol.Add(new DBParameter("@LeftCondition", questionConfig.leftCondition, DbType.String));
                                        paramCol.Add(new DBParameter("@QuestionBankName", complexity.questionBankName, DbType.String));
                                        paramCol.Add(new DBParameter("@NoOfQuestions", complexity.noOfQuestions, DbType.Int32));
                                        objDBHelper.ExecuteScalar("[API].[AddAssessmentComplexityConfiguration]", paramCol, CommandType.StoredProcedure);
                                    }
                                });
                            }
                        });
                    }
                }
                // This check sits outside the positive-ID block, so it runs even when the main
                // save returned 0. The comparison is exact and case-sensitive: "Static" or a null
                // strategy count as non-static and trigger validation.
                if (objAssessment.questionSelectionStrategy != "static")
                {
                    DBParameterCollection parameter = new DBParameterCollection();
                    parameter.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                    parameter.Add(new DBParameter("@Ref_Domain_ID", objAssessment.domainID, DbType.Int64));
                    parameter.Add(new DBParameter("@UserCode", UserCode, DbType.String));
                    // The first table of the result holds the question rows, and its first row
                    // also holds the Response column read below.
                    var ds = objDBHelper.ExecuteDataSet("[API].[ValidateAssessmentQuestionBank]", parameter, CommandType.StoredProcedure);
                    // With a null dataset or no rows, nothing is set here and the fallback further
                    // down decides the status. A non-static assessment can then still be reported
                    // as added or modified.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one list entry built from Step, Question_Title,
                        // Category_Name and ComplexityName. Field<string> yields null for a DBNull
                        // cell.
                        IList<ClsAssessmentQuestionList> UsedQuestionList = ds.Tables[0].AsEnumerable().Select(row => new ClsAssessmentQuestionList()
                        {
                            Step = row.Field<string>("Step"),
                            Question = row.Field<string>("Question_Title"),
                            Category = row.Field<string>("Category_Name"),
                            Complexity = row.Field<string>("ComplexityName")
                        }).ToList();
                        QuestionList.AddRange(UsedQuestionList);
                        // The edit path needs assessID > 0 and any non-zero returned ID. The add
                        // path below needs a positive ID, so an add that returns a negative ID
                        // leaves Response unset for the fallback.
                        if (objAssessment.assessID > 0 && AssessmentID != 0)
                        {
                            // Only the first row's Response decides availability, and ToUpper lets
                            // "available" or "Available" match too. Any other value, including an
                            // empty one, is treated as too few questions.
                            if (ds.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
                            {
                                ObjResponse.AssessmentID = AssessmentID;
                                ObjResponse.Response = "ASSESSMENTMODIFIED";
                                // The cached copy is dropped only after a successful modification,
                                // using "Assessment_" plus the ID, for example "Assessment_4521".
                                // An INSUFFICIENTQUESTIONS result leaves the cache as it is.
                                _cache.RemoveCache("Assessment_" + Convert.ToString(AssessmentID));
                            }
                            else
                            {
                                ObjResponse.AssessmentID = AssessmentID;
                                // The main record and its children are already written at this
                                // point. This status reports the shortage but does not undo those
                                // writes.
                                ObjResponse.Response = "INSUFFICIENTQUESTIONS";
                            }
                        }
                        else if (objAssessment.assessID == 0 && AssessmentID > 0)
                        {

                            // For a new assessment, the same first-row test chooses between
                            // ASSESSMENTADDED and INSUFFICIENTQUESTIONS. No cache key is cleared
                            // on this path.
                            if (ds.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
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
                        // The list is attached whatever status was chosen, so the caller sees
                        // which questions validation counted even when the status is
                        // INSUFFICIENTQUESTIONS.
                        ObjResponse.QuestionList = QuestionList;
                    }

                }
                // This fallback runs only when no status was set above. That covers a static
                // strategy, validation returning no rows, or ID combinations that neither
                // validation branch matched. It mirrors the validation outcome without the
                // question check and clears the same cache key on modify.
                if (objAssessment.assessID > 0 && AssessmentID != 0 && (ObjResponse.Response == "" || ObjResponse.Response == null))
                {
                    ObjResponse.AssessmentID = AssessmentID;
                    ObjResponse.Response = "ASSESSMENTMODIFIED";
                    _cache.RemoveCache("Assessment_" + Convert.ToString(AssessmentID));
                }
                else if (objAssessment.assessID == 0 && AssessmentID > 0 && (ObjResponse.Response == "" || ObjResponse.Response == null))
                {
                    // This add branch is reached when assessID is 0 and the save returned a
                    // positive ID. No cache removal is done on add.
                    ObjResponse.AssessmentID = AssessmentID;
                    ObjResponse.Response = "ASSESSMENTADDED";
                }
                else if (ObjResponse.Response == "" || ObjResponse.Response == null)
                {
                    // Every remaining unset case lands here, for example assessID 0 with a
                    // returned ID of 0, or assessID 7 with a returned ID of 0. AssessmentID in the
                    // response keeps its default.
                    ObjResponse.Response = "ASSESSMENTNAMEALREADYEXISTS";
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Every failure reaches the caller as an exception rather than a status, including
                // a failed child write after a successful main save. Nothing in this method
                // reverses the steps that already ran.
                throw ex;
            }
        }
    }
}
