/*
 * Writes the child records of one learning path to the database: steps and their assessments,
 * competency and equivalence mappings, documents, retain-and-reset rules, language text, parameter
 * data and template mappings. Each method handles a single item, so a caller saving a learning
 * path calls the right method once per child item. Every method keys its rows to the shared
 * Ref_LP_ID, so that value must hold the saved learning path's ID before any of them runs. Most
 * calls also take the acting user code, the domain and the learning path name from the shared
 * ObjLearningPath. All database work goes through objDBHelper.ExecuteScalar against stored
 * procedures, and only the assessment save reads the returned value.
 */
using System;
using System.Data;
using System.Web;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer
    {
        private sealed partial class LearningPathChildRows
        {
            /// <summary>
            /// Saves one step in one of two mutually exclusive ways: as a plain step row pointing
            /// at a content object, or, when the step has no object, as the assessments it holds
            /// along with their question and selection settings.
            /// </summary>
            internal void ManageLearningPathStep(ClsLearningPathStepDetails step)
            {
                // A step counts as object-backed when it has a positive objectID or a
                // stepObjectCode other than the empty string. A null stepObjectCode is also
                // unequal to "", so it takes this branch too. Only a step with objectID 0 or less
                // and an empty code falls through to the assessment branch.
                if (step.objectID > 0 || step.stepObjectCode != "")
                {
                    // A new collection is built per call, so no parameters carry over from an
                    // earlier step.
                    DBParameterCollection stepParams = new DBParameterCollection();
                    stepParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                    stepParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                    // Ties the step to the learning path whose ID is held in the shared Ref_LP_ID,
                    // not to any ID carried on the step itself.
                    stepParams.Add(new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64));
                    // ref_Step_Id goes to the procedure unchanged; judging by the procedure name,
                    // it decides whether an existing step is modified or a new one added.
                    stepParams.Add(new DBParameter("@Ref_Step_ID", step.ref_Step_Id, DbType.Int64));
                    stepParams.Add(new DBParameter("@TotalStep", step.totalStep, DbType.Int32));
                    stepParams.Add(new DBParameter("@LP_StepNo", step.stepNo, DbType.Int32));
                    stepParams.Add(new DBParameter("@LP_Step", step.step, DbType.String));
                    stepParams.Add(new DBParameter("@Condition", step.condition, DbType.String));
                    stepParams.Add(new DBParameter("@TopicID", step.topicID, DbType.Int64));
                    stepParams.Add(new DBParameter("@LP_Object_ID", step.objectID, DbType.Int64));
                    stepParams.Add(new DBParameter("@StepObjectCode", step.stepObjectCode, DbType.String));
                    stepParams.Add(new DBParameter("@StepObjectVersionCode", step.stepObjectVersionCode, DbType.String));
                    stepParams.Add(new DBParameter("@StepWorkflowVersionCode", step.stepWorkflowVersionCode, DbType.String));
                    stepParams.Add(new DBParameter("@Ref_TrainigSession_ID", step.trainigSessionID, DbType.Int64));
                    stepParams.Add(new DBParameter("@IsLinear", step.isLinear, DbType.Boolean));
                    stepParams.Add(new DBParameter("@IsActive", step.isActive, DbType.Boolean));
                    stepParams.Add(new DBParameter("@IsMandatory", step.isMandatory, DbType.Boolean));
                    stepParams.Add(new DBParameter("@IsTemporaryLock", step.isTemporaryLock, DbType.Boolean));
                    stepParams.Add(new DBParameter("@AboveAllCompleted", step.aboveAllCompleted, DbType.Boolean));
                    stepParams.Add(new DBParameter("@Skip_If_Expire", step.skip_If_Expire, DbType.Boolean));
                    stepParams.Add(new DBParameter("@Skip_If_Locked", step.skip_If_Locked, DbType.Boolean));
                    stepParams.Add(new DBParameter("@AddSkipStepPercentage", step.addSkipStepPercentage, DbType.Boolean));
                    // Visibility can come from a fixed date, a day offset or a condition string,
                    // and all three are passed as they are; which one applies is left to the
                    // stored procedure.
                    stepParams.Add(new DBParameter("@StepVisibleDate", step.stepVisibleDate, DbType.DateTime));
                    stepParams.Add(new DBParameter("@StepVisibleAfterDays", step.stepVisibleAfterDays, DbType.Int32));
                    stepParams.Add(new DBParameter("@StepVisibleCondition", step.stepVisibleCondition, DbType.String));
                    stepParams.Add(new DBParameter("@TrainerStatusConsider", step.trainerStatusConsider, DbType.Boolean));
                    stepParams.Add(new DBParameter("@VisibleTo", step.visibleTo, DbType.String));
                    stepParams.Add(new DBParameter("@ActionBy", step.actionBy, DbType.String));
                    stepParams.Add(new DBParameter("@StepNotStartedImage", step.stepNotStartedImage, DbType.String));
                    stepParams.Add(new DBParameter("@StepInProgressImage", step.stepInProgressImage, DbType.String));
                    stepParams.Add(new DBParameter("@StepCompletedImage", step.stepCompletedImage, DbType.String));
                    // The scalar result is discarded, so the caller gets no step ID back from this
                    // branch.
                    objDBHelper.ExecuteScalar("[API].[AddModifyLearningPathStep]", stepParams, CommandType.StoredProcedure);
                }
                else
                {
                    // Runs once per assessment in the step's list. An empty list writes nothing,
                    // so the step leaves no row at all in this branch.
                    step.assessment.ForEach((ClsLearningPathAssessment assessment) =>
                    {
                        DBParameterCollection assessmentParams = new DBParameterCollection();
                        assessmentParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                        assessmentParams.Add(new DBParameter("@Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                        assessmentParams.Add(new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64));
                        // The step number, not a step ID, links the assessment to its place in the
                        // learning path.
                        assessmentParams.Add(new DBParameter("@LP_StepNo", step.stepNo, DbType.Int32));
                        // The learning path name is sent with every assessment row, taken from the
                        // shared ObjLearningPath rather than from the step.
                        assessmentParams.Add(new DBParameter("@LearningPath", ObjLearningPath.name, DbType.String));
                        assessmentParams.Add(new DBParameter("@AssessmentID", assessment.assessID, DbType.Int64));
                        assessmentParams.Add(new DBParameter("@Ref_Topic_ID", assessment.topicID, DbType.Int64));
                        assessmentParams.Add(new DBParameter("@Condition", assessment.condition, DbType.String));
                        assessmentParams.Add(new DBParameter("@QuestionBankName", assessment.questionBankName, DbType.String));
                        assessmentParams.Add(new DBParameter("@ImagePath", assessment.imagePath, DbType.String));
                        assessmentParams.Add(new DBParameter("@ImageName", assessment.imageName, DbType.String));
                        assessmentParams.Add(new DBParameter("@Description", assessment.description, DbType.String));
                        assessmentParams.Add(new DBParameter("@NoOfQuestions", assessment.noOfQuestions, DbType.Int32));
                        assessmentParams.Add(new DBParameter("@ScoreDisplayType", assessment.scoreDisplayType, DbType.String));
                        assessmentParams.Add(new DBParameter("@PassignScore", assessment.passignScore, DbType.Int32));
                        assessmentParams.Add(new DBParameter("@Duration", assessment.duration, DbType.Int32));
                        assessmentParams.Add(new DBParameter("@NoOfAttempt", assessment.noOfAttempt, DbType.Int32));
                        assessmentParams.Add(new DBParameter("@IsPreview", assessment.isPreview, DbType.Boolean));
                        assessmentParams.Add(new DBParameter("@IsShowReport", assessment.isShowReport, DbType.Boolean));
                        // The report text is URL-decoded before saving, so "%3Cb%3E+x" is stored
                        // as "<b> x". HttpUtility.UrlDecode turns "+" into a space and %XX
                        // sequences into characters.
                        assessmentParams.Add(new DBParameter("@Report", HttpUtility.UrlDecode(assessment.report), DbType.String));
                        assessmentParams.Add(new DBParameter("@IsRepeatAllowed", assessment.isRepeatAllowed, DbType.Boolean));
                        assessmentParams.Add(new DBParameter("@PassFeedback", assessment.passFeedback, DbType.String));
                        assessmentParams.Add(new DBParameter("@FailFeedback", assessment.failFeedback, DbType.String));
                        assessmentParams.Add(new DBParameter("@IsCertificate", assessment.isCertificate, DbType.Boolean));
                        // The returned scalar is stored in the shared AssessmentID field, not in a
                        // local. The question, category and complexity rows below read that field,
                        // so they must run after this call, and each assessment in the loop
                        // overwrites the value left by the one before.
                        AssessmentID = Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyLearningPathAssessmentStep]", assessmentParams, CommandType.StoredProcedure));
                        // Explicit question and configuration rows are written only when the
                        // assessment names neither a question count nor a question bank. For
                        // example, noOfQuestions 10 or questionBankName "Bank A" skips this block
                        // entirely. A null questionBankName is unequal to "" and also skips it.
                        if (assessment.noOfQuestions == 0 && assessment.questionBankName == "")
                        {
                            // Each chosen question is linked to the assessment just saved by its
                            // questionsID. Only the question ID is sent, so the question's content
                            // must already exist.
                            assessment.questions.ForEach(new Action<ClsAssessmentQuestion>((ClsAssessmentQuestion questions) =>
                            {
                                DBParameterCollection questionParams = new DBParameterCollection();
                                questionParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                                questionParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                                // Reads the shared field set by the assessment save above. This is
                                // what ties each question to the right assessment.
                                questionParams.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                                questionParams.Add(new DBParameter("@QuestionsID", questions.questionsID, DbType.Int64));
                                objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", questionParams, CommandType.StoredProcedure);
                            }));
                            // Each configuration entry can hold both category and complexity
                            // rules, and the two are written as separate row sets under the same
                            // assessment.
                            assessment.assessmentConfig.ForEach(new Action<ClsQuestionsConfig>((ClsQuestionsConfig assessmentConfig) =>
                            {
                                // One row is written per category. The category's own bank name
                                // and question count are combined with the selection and
                                // conditions of the enclosing configuration entry.
                                assessmentConfig.category.ForEach(new Action<ClsAssessmentCategory>((ClsAssessmentCategory category) =>
                                {
                                    DBParameterCollection categoryParams = new DBParameterCollection();
                                    categoryParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                                    categoryParams.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                                    categoryParams.Add(new DBParameter("@CategoryID", category.categoryID, DbType.Int64));
                                    // Selection, Condition and LeftCondition come from the
                                    // configuration entry, so every category row in one entry
                                    // repeats the same values.
                                    categoryParams.Add(new DBParameter("@Selection", assessmentConfig.selection, DbType.Int32));
                                    categoryParams.Add(new DBParameter("@Condition", assessmentConfig.condition, DbType.String));
                                    categoryParams.Add(new DBParameter("@LeftCondition", assessmentConfig.leftCondition, DbType.String));
                                    categoryParams.Add(new DBParameter("@QuestionBankName", category.questionBankName, DbType.String));
                                    categoryParams.Add(new DBParameter("@NoOfQuestions", category.noOfQuestions, DbType.Int32));
                                    objDBHelper.ExecuteScalar("[API].[AddAssessmentCategoryConfiguration]", categoryParams, CommandType.StoredProcedure);
                                }));
                                // Mirrors the category loop for complexity levels. It sends the
                                // same entry-level selection and conditions, with each
                                // complexity's own ID, bank name and question count.
                                assessmentConfig.complexity.ForEach(new Action<ClsAssessmentComplexity>((ClsAssessmentComplexity complexity) =>
                                {
                                    DBParameterCollection complexityParams = new DBParameterCollection();
                                    complexityParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                                    complexityParams.Add(new DBParameter("@AssessmentID", AssessmentID, DbType.Int64));
                                    complexityParams.Add(new DBParameter("@ComplexityID", complexity.complexityID, DbType.Int64));
                                    complexityParams.Add(new DBParameter("@Selection", assessmentConfig.selection, DbType.Int32));
                                    complexityParams.Add(new DBParameter("@Condition", assessmentConfig.condition, DbType.String));
                                    complexityParams.Add(new DBParameter("@LeftCondition", assessmentConfig.leftCondition, DbType.String));
                                    complexityParams.Add(new DBParameter("@QuestionBankName", complexity.questionBankName, DbType.String));
                                    complexityParams.Add(new DBParameter("@NoOfQuestions", complexity.noOfQuestions, DbType.Int32));
                                    objDBHelper.ExecuteScalar("[API].[AddAssessmentComplexityConfiguration]", complexityParams, CommandType.StoredProcedure);
                                }));
                            }));
                        }
                    });
                }
            }

            /// <summary>
            /// Maps one competency and proficiency pair to this learning path, storing the learning
            /// path ID in the generic module-ID slot.
            /// </summary>
            internal void ManageModuleCompetencyMapping(ClsObjectCompetency Competency)
            {
                DBParameterCollection competencyParams = new DBParameterCollection();
                competencyParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                competencyParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                competencyParams.Add(new DBParameter("@Ref_Module_ID", Ref_LP_ID, DbType.Int64));
                // The module code is the fixed text "LearningPath". This is what marks the
                // Ref_Module_ID as a learning path ID within the shared module mapping procedure.
                competencyParams.Add(new DBParameter("@ModuleCode", "LearningPath", DbType.String));
                competencyParams.Add(new DBParameter("@CompetencyCode", Competency.CompetencyCode, DbType.String));
                competencyParams.Add(new DBParameter("@ProficiencyCode", Competency.ProficiencyCode, DbType.String));
                objDBHelper.ExecuteScalar("[API].[AddModifyModuleCompetencyMapping]", competencyParams, CommandType.StoredProcedure);
            }

            /// <summary>
            /// Records that this learning path is equivalent to another module, together with the
            /// date windows, target users and flags that control the equivalence.
            /// </summary>
            internal void ManageModuleEquivalanceMapping(ClsObjectEquivalence Equivalent)
            {
                DBParameterCollection equivalenceParams = new DBParameterCollection();
                equivalenceParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                equivalenceParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                equivalenceParams.Add(new DBParameter("@Ref_Module_ID", Ref_LP_ID, DbType.Int64));
                // Unlike the competency mapping, the module code here comes from the caller's
                // object rather than being fixed to "LearningPath".
                equivalenceParams.Add(new DBParameter("@ModuleCode", Equivalent.moduleCode, DbType.String));
                equivalenceParams.Add(new DBParameter("@EquivalentModuleCode", Equivalent.equivalentModuleCode, DbType.String));
                equivalenceParams.Add(new DBParameter("@Ref_EquivalentModule_ID", Equivalent.equivalentModuleID, DbType.Int64));
                equivalenceParams.Add(new DBParameter("@EquivalenceApproch", Equivalent.equivalenceapproch, DbType.String));
                // All four date values are sent typed as strings, so their format must be one the
                // stored procedure can read.
                equivalenceParams.Add(new DBParameter("@ModuleApplicableFromDate", Equivalent.moduleApplicableFromDate, DbType.String));
                equivalenceParams.Add(new DBParameter("@ModuleApplicableToDate", Equivalent.moduleApplicableToDate, DbType.String));
                equivalenceParams.Add(new DBParameter("@ApplicableFromDate", Equivalent.applicableFromDate, DbType.String));
                equivalenceParams.Add(new DBParameter("@ApplicableToDate", Equivalent.applicableToDate, DbType.String));
                equivalenceParams.Add(new DBParameter("@ApplicableOnUsers", Equivalent.applicableOnUsers, DbType.String));
                // The five flags are passed through unchanged; which module kinds the equivalence
                // covers is decided by the stored procedure.
                equivalenceParams.Add(new DBParameter("@IsMailSendOn", Equivalent.isMailSendOn, DbType.Boolean));
                equivalenceParams.Add(new DBParameter("@EquivalentToElearn", Equivalent.equivalentToElearn, DbType.Boolean));
                equivalenceParams.Add(new DBParameter("@EquivalentToAssessment", Equivalent.equivalentToAssessment, DbType.Boolean));
                equivalenceParams.Add(new DBParameter("@EquivalentToLearningPath", Equivalent.equivalentToLearningPath, DbType.Boolean));
                equivalenceParams.Add(new DBParameter("@EquivalentToTrainingBatch", Equivalent.equivalentToTrainingBatch, DbType.Boolean));
                objDBHelper.ExecuteScalar("[API].[AddModifyModuleEquivalenceMapping]", equivalenceParams, CommandType.StoredProcedure);
            }

            /// <summary>
            /// Links one document, by ID and URL, to a step of this learning path, identified by
            /// the step label and step number.
            /// </summary>
            internal void ManageLearningPathDocumentMapping(ClsLearningPathDocuments Documents)
            {
                DBParameterCollection documentParams = new DBParameterCollection();
                documentParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                documentParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                documentParams.Add(new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64));
                documentParams.Add(new DBParameter("@Step", Documents.Step, DbType.String));
                // StepNo is sent here as Int64, while the step and assessment saves send their
                // step numbers as Int32.
                documentParams.Add(new DBParameter("@StepNo", Documents.StepNo, DbType.Int64));
                documentParams.Add(new DBParameter("@DocumentID", Documents.DocumentID, DbType.Int64));
                documentParams.Add(new DBParameter("@DocumentUrl", Documents.DocumentUrl, DbType.String));
                objDBHelper.ExecuteScalar("[API].[AddModifyLearningPathDocumentMapping]", documentParams, CommandType.StoredProcedure);
            }

            /// <summary>
            /// Saves one retain-or-reset rule for this learning path. The rule names the object by
            /// type and code-or-ID, the audience type and the action, all as strings.
            /// </summary>
            internal void ManageLearningRetainAndReset(ClsLearningRetainAndReset Status)
            {
                DBParameterCollection retainAndResetParams = new DBParameterCollection();
                retainAndResetParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                retainAndResetParams.Add(new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64));
                retainAndResetParams.Add(new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64));
                retainAndResetParams.Add(new DBParameter("@ObjectType", Status.objectType, DbType.String));
                retainAndResetParams.Add(new DBParameter("@ObjectCodeOrID", Status.objectCodeOrID, DbType.String));
                retainAndResetParams.Add(new DBParameter("@AudienceType", Status.audienceType, DbType.String));
                retainAndResetParams.Add(new DBParameter("@Action", Status.action, DbType.String));
                objDBHelper.ExecuteScalar("[API].[ManageLearningPathRetainAndReset]", retainAndResetParams, CommandType.StoredProcedure);
            }

            /// <summary>
            /// Delegates to the shared data access layer instead of calling a procedure directly. A
            /// new SharedDataAccessLayer is built from mqm._configuration on every call.
            /// </summary>
            internal void ManageLPObjectLanguage(ClsObjectLanguageMapping Objects)
            {
                Shared.SharedDataAccessLayer objLPMaster = new Shared.SharedDataAccessLayer(mqm._configuration);
                // A fresh mapping object is built rather than passing the caller's one through.
                // Its DomainID always comes from the learning path, and its ObjectCodeOrID is the
                // learning path ID as text, for example Ref_LP_ID 42 becomes "42". Any domain or
                // object code on the incoming item is ignored.
                objLPMaster.AddModifyObjectLanguageMapping(ObjLearningPath.userCode, new ClsObjectLanguageMapping()
                {
                    DomainID = ObjLearningPath.domainID,
                    LanguageID = Objects.LanguageID,
                    ObjectType = Objects.ObjectType,
                    ObjectCodeOrID = Convert.ToString(Ref_LP_ID),
                    ObjectName = Objects.ObjectName,
                    Description = Objects.Description,
                    ImageUrl = Objects.ImageUrl
                });
            }

            /// <summary>
            /// Stores one parameter value, or a value pair, for this learning path. The parameter
            /// and data entry are identified by GUID codes.
            /// </summary>
            internal void ManageLPObjectParameterMapping(ClsObjectParametersDataList ParametersMapping)
            {
                DBParameterCollection parameterMappingParams = new DBParameterCollection();
                parameterMappingParams.Add(new DBParameter("@DomainID", ObjLearningPath.domainID, DbType.Int64));
                parameterMappingParams.Add(new DBParameter("@ObjectType", ParametersMapping.ObjectType, DbType.String));
                // The learning path ID is sent typed as a string, since the procedure's
                // ObjectCodeOrID slot accepts either a code or a numeric ID.
                parameterMappingParams.Add(new DBParameter("@ObjectCodeOrID", Ref_LP_ID, DbType.String));
                // Both codes are sent as GUIDs, so their values must be valid GUIDs.
                parameterMappingParams.Add(new DBParameter("@ObjectParameterCode", ParametersMapping.ObjectParameterCode, DbType.Guid));
                parameterMappingParams.Add(new DBParameter("@ObjectParameterDataCode", ParametersMapping.ObjectParameterDataCode, DbType.Guid));
                parameterMappingParams.Add(new DBParameter("@FieldValue", ParametersMapping.FieldValue, DbType.String));
                parameterMappingParams.Add(new DBParameter("@FieldValue1", ParametersMapping.FieldValue1, DbType.String));
                parameterMappingParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                objDBHelper.ExecuteScalar("[API].[AddModifyObjectParameterDataMapping]", parameterMappingParams, CommandType.StoredProcedure);
            }

            /// <summary>
            /// Attaches one template to an event on this learning path. The send time is set by a
            /// reference point, an absolute date or a day offset.
            /// </summary>
            internal void ManageLPObjectTemplateMapping(ClsObjectTemplateList TemplateMapping)
            {
                DBParameterCollection templateMappingParams = new DBParameterCollection();
                // DomainID is taken from the template item itself, unlike the other methods here,
                // which use the learning path's domainID.
                templateMappingParams.Add(new DBParameter("@DomainID", TemplateMapping.DomainID, DbType.Int64));
                templateMappingParams.Add(new DBParameter("@ConfigureFrom", TemplateMapping.ConfigureFrom, DbType.String));
                templateMappingParams.Add(new DBParameter("@ObjectType", TemplateMapping.ObjectType, DbType.String));
                // The learning path ID fills ObjectID, typed as a string in the same way as in the
                // parameter mapping above.
                templateMappingParams.Add(new DBParameter("@ObjectID", Ref_LP_ID, DbType.String));
                templateMappingParams.Add(new DBParameter("@EventType", TemplateMapping.EventType, DbType.String));
                templateMappingParams.Add(new DBParameter("@EventCode", TemplateMapping.EventCode, DbType.Guid));
                templateMappingParams.Add(new DBParameter("@TemplateCode", TemplateMapping.TemplateCode, DbType.Guid));
                templateMappingParams.Add(new DBParameter("@ReferencePoint", TemplateMapping.ReferencePoint, DbType.String));
                templateMappingParams.Add(new DBParameter("@AbsoluteDate", TemplateMapping.AbsoluteDate, DbType.String));
                // DaysFormDate is a whole number of days relative to the chosen reference point,
                // passed through without checks.
                templateMappingParams.Add(new DBParameter("@DaysFormDate", TemplateMapping.DaysFormDate, DbType.Int32));
                templateMappingParams.Add(new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String));
                objDBHelper.ExecuteScalar("[API].[AddModifyObjectTemplateMapping]", templateMappingParams, CommandType.StoredProcedure);
            }
        }
    }
}
