/*
 * Reads assessment data for the admin side from SQL Server stored procedures and turns the results
 * into entity objects or JSON. Each method follows the same path: it builds a DataHelper parameter
 * collection, creates an MSSqlDBHelper from the class's _configuration, runs one procedure inside
 * Task.Run, and then shapes the result. GetAssessmentDetails builds a nested object graph from a
 * multi-table DataSet. GetAssessmentList maps one DataTable to flat rows.
 * GetUserCameraCaptureAttempts returns its table as a JSON string. The methods share only
 * _configuration, build a new helper on every call, and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {

        #region GetAssessmentDetails
        /// <summary>
        /// Loads one assessment with all of its related lists by calling
        /// [API].[GetIndividualAssessmentDetails]. The procedure must return its result sets in a
        /// fixed order, because tables are read by position: 0 holds the assessment header and 1 to
        /// 6 and 8 to 11 hold the child lists. Each header row becomes one AdminClsAssessment. The
        /// child lists are not filtered by assessment ID, so every header row receives every child
        /// row. The result is an empty list, not null, when the header table has no rows.
        /// </summary>
        public async Task<List<Entity.Admin.Assessment.AdminClsAssessment>> GetAssessmentDetails(string UserCode, long DomainID, long AssessmentID)
        {
            // Any failure in parameter building, the database call or the row mapping propagates
            // to the caller.
            try
            {
                // The parameter names must match the procedure's declared parameters exactly,
                // since that is how the values are bound.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // The domain ID is sent as Int64 under the name @Ref_Domain_ID, which the list
                // procedure below also uses.
                DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                paramCol.Add(param);
                // The user code is passed through unchanged, so a null UserCode reaches the helper
                // as null.
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                // A fresh helper is created for each call from the injected configuration, so no
                // connection state is shared between calls.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Task.Run moves the synchronous ExecuteDataSet call onto a thread-pool thread so
                // the awaiting caller is not blocked. The query itself still runs synchronously on
                // that pool thread, and the await resumes once the whole DataSet has been filled.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetIndividualAssessmentDetails]", paramCol, CommandType.StoredProcedure));

                // Initialize the list
                List<Entity.Admin.Assessment.AdminClsAssessment> assessmentList = new List<Entity.Admin.Assessment.AdminClsAssessment>();
                // Tables[0] is read only after the null check. A DataSet that comes back with no
                // tables at all would throw at this index instead of producing an empty list.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // Field<T> does no type conversion. Each column must already hold exactly the
                    // CLR type requested, such as bigint for long, int for int and bit for bool,
                    // or an InvalidCastException is thrown. The same exception is thrown when a
                    // value-type column holds DBNull, while string columns simply become null. For
                    // questionsConfig, each row of table 4 collects only those rows of tables 5
                    // and 6 whose Selection equals its own. For example, a config row with
                    // Selection 2 gets only the category and complexity rows marked 2, and rows
                    // whose Selection has no config row are dropped. The tables are read by index
                    // rather than by property order: parametersMapping comes from 8,
                    // templateMapping from 10, ManagerFeedBack from 9 and multiImages from 11.
                    // Every nested Select ends in ToList, so all mapping runs, and can throw,
                    // inside the try block.
                    var assessmentDetails = Result.Tables[0].AsEnumerable().Select(assessment => new Entity.Admin.Assessment.AdminClsAssessment()
                    {
                        assessID = assessment.Field<long>("Ref_Assessment_ID"),
                        topicID = assessment.Field<long>("Ref_Topic_ID"),
                        categoryID = assessment.Field<long>("Ref_Category_ID"),
                        trainingID = assessment.Field<long>("Ref_Training_ID"),
                        templateID = assessment.Field<long>("Ref_Template_ID"),
                        certificateID = assessment.Field<long>("Ref_Certificate_ID"),
                        feedbackID = assessment.Field<long>("Ref_FF_ID"),
                        authorID = assessment.Field<long>("Ref_Author_ID"),
                        level = assessment.Field<string>("Level_Name"),
                        name = assessment.Field<string>("Assessment_Name"),
                        description = assessment.Field<string>("Assessment_Description"),
                        duration = assessment.Field<int>("Assessment_Duration"),
                        manDays = assessment.Field<decimal>("ManDays"),
                        imagePath = assessment.Field<string>("R_image"),
                        imageName = assessment.Field<string>("ImageName"),
                        startDateTime = assessment.Field<string>("Assessment_StartDateTime"),
                        endDateTime = assessment.Field<string>("Assessment_EndDateTime"),
                        noOfQuestions = assessment.Field<int>("NoOfQuestions"),
                        noOfAttempt = assessment.Field<int>("AssessmentLockOnAttempts"),
                        scoreDisplayType = assessment.Field<string>("ScoreDisplay_Text"),
                        scoreCalculationType = assessment.Field<string>("ScoreCalculationType_Text"),
                        passignScore = assessment.Field<int>("Assessment_Mastery_Score"),
                        passFeedback = assessment.Field<string>("Assessment_Pass_feedback"),
                        failFeedback = assessment.Field<string>("Assessment_Fail_feedback"),
                        report = assessment.Field<string>("DisplayShowReport"),
                        questionSelectionStrategy = assessment.Field<string>("QuestionSelectionStrategy"),
                        instructions = assessment.Field<string>("Instructions"),
                        assignedUserCount = assessment.Field<int>("AssignedUserCount"),
                        isLinearMode = assessment.Field<bool>("LinearMode"),
                        isCompetencyBasedQuestion = assessment.Field<bool>("IsCompetencyBasedQuestion"),
                        displayResultType = assessment.Field<string>("DisplayResultType"),
                        resultDateAndTime = assessment.Field<string>("ResultDateAndTime"),
                        isMailSend = assessment.Field<bool>("IsMailSend"),
                        TimeBaseAssessment = assessment.Field<string>("TimeBaseAssessment"),
                        QuestionTime = assessment.Field<long>("QuestionTime"),
                        coolingPeriod = assessment.Field<int>("CoolingPeriod"),
                        categoryGrouping = assessment.Field<bool>("CategoryGrouping"),
                        showCategory = assessment.Field<bool>("ShowCategory"),
                        showComplexity = assessment.Field<bool>("ShowComplexity"),
                        showCategoryCutOff = assessment.Field<bool>("ShowCategoryCutOff"),
                        lockAfterPassed = assessment.Field<bool>("LockAfterPassed"),
                        skipQuestions = assessment.Field<bool>("SkipQuestions"),
                        isCertificate = assessment.Field<bool>("HasCertificate"),
                        isMandatory = assessment.Field<bool>("IsMandatory"),
                        isQuestionRandomize = assessment.Field<bool>("IsQuesRandomize"),
                        isOptionsRandomize = assessment.Field<bool>("Randomize_Options"),
                        isRepeatAllowed = assessment.Field<bool>("IsRepeatAllowed"),
                        cameraEnable = assessment.Field<bool>("CameraEnable"),
                        captureContinuous = assessment.Field<bool>("CaptureContinuous"),
                        captureType = assessment.Field<string>("CaptureType"),
                        captureTiming = assessment.Field<int>("CaptureTiming"),
                        resolutionValue = assessment.Field<int>("ResolutionValue"),
                        imageCaptureInterval = assessment.Field<int>("ImageCaptureInterval"),
                        videoCaptureInterval = assessment.Field<int>("VideoCaptureInterval"),
                        isFeedBackMandatory = assessment.Field<bool>("IsFeedBackMandatory"),
                        isFeedBackInPopUp = assessment.Field<bool>("IsFeedBackInPopUp"),
                        isActive = assessment.Field<bool>("ACTIVE_FLAG"),
                        isVisible = assessment.Field<bool>("IsVisible"),
                        isPreview = assessment.Field<bool>("IsPreview"),
                        isResume = assessment.Field<bool>("IsResume"),
                        isShowRank = assessment.Field<bool>("IsShowRank"),
                        isVisibleInCatalogue = assessment.Field<bool>("IsVisibleInCatalogue"),
                        isShowReport = assessment.Field<bool>("IsShowReport"),

                        assessmentCompetency = Result.Tables[1].AsEnumerable().Select(Competency => new Entity.Admin.Assessment.ClsAssessmentCompetency()
                        {
                            competencyCode = Competency.Field<string>("CompetencyCode"),
                            competencyName = Competency.Field<string>("Competency_Name"),
                            competencyTypeCode = Competency.Field<string>("competencyTypeCode"),
                            competencyType = Competency.Field<string>("Competency_Type"),
                            proficiencyCode = Competency.Field<string>("ProficiencyCode"),
                            proficiencyName = Competency.Field<string>("Proficiency_Name"),
                        }).ToList(),

                        equivalence = Result.Tables[2].AsEnumerable().Select(Equivalence => new Entity.Admin.Assessment.ClsAssessmentEquivalence()
                        {
                            equivalentModuleID = Equivalence.Field<long>("Ref_EquivalentModule_ID"),
                            equivalentModuleCode = Equivalence.Field<string>("EquivalentModuleCode"),
                            equivalenceapproch = Equivalence.Field<string>("EquivalenceApproch"),
                            moduleApplicableFromDate = Equivalence.Field<string>("ModuleApplicableFromDate"),
                            moduleApplicableToDate = Equivalence.Field<string>("ModuleApplicableToDate"),
                            applicableFromDate = Equivalence.Field<string>("ApplicableFromDate"),
                            applicableToDate = Equivalence.Field<string>("ApplicableToDate"),
                            applicableOnUsers = Equivalence.Field<string>("ApplicableOnUsers"),
                            isMailSendOn = Equivalence.Field<bool>("IsMailSendOn"),
                            equivalentToElearn = Equivalence.Field<bool>("EquivalentToElearn"),
                            equivalentToAssessment = Equivalence.Field<bool>("EquivalentToAssessment"),
                            equivalentToLearningPath = Equivalence.Field<bool>("EquivalentToLearningPath"),
                            equivalentToTrainingBatch = Equivalence.Field<bool>("EquivalentToTrainingBatch")
                        }).ToList(),

                        questions = Result.Tables[3].AsEnumerable().Select(questions => new Entity.Admin.Assessment.ClsAssessmentQuestion()
                        {
                            questionsID = questions.Field<long>("Ref_QuestionsBank_ID"),
                            question = questions.Field<string>("Question_Title"),
                            questionBankName = questions.Field<string>("QuestionBankName"),
                            categoryName = questions.Field<string>("Category_Name"),
                            complexityName = questions.Field<string>("ComplexityName")
                        }).ToList(),

                        questionsConfig = Result.Tables[4].AsEnumerable().Select(assessmentConfig => new Entity.Admin.Assessment.ClsQuestionsConfig()
                        {
                            selection = assessmentConfig.Field<int>("Selection"),
                            condition = assessmentConfig.Field<string>("Condition"),
                            leftCondition = assessmentConfig.Field<string>("LeftCondition"),
                            category = Result.Tables[5].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection")).Select(category => new Entity.Admin.Assessment.ClsAssessmentCategory()
                            {
                                categoryID = category.Field<long>("Ref_Category_ID"),
                                questionBankName = category.Field<string>("QuestionBankName"),
                                noOfQuestions = category.Field<int>("NoOfQuestions"),
                                categorySequence = category.Field<int>("CategorySequence"),
                                categoryCutOff = category.Field<int>("CategoryCutOff")
                            }).ToList(),
                            complexity = Result.Tables[6].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection")).Select(complexity => new Entity.Admin.Assessment.ClsAssessmentComplexity()
                            {
                                complexityID = complexity.Field<long>("Ref_Complexity_ID"),
                                questionBankName = complexity.Field<string>("QuestionBankName"),
                                noOfQuestions = complexity.Field<int>("NoOfQuestions")
                            }).ToList()
                        }).ToList(),

                        parametersMapping = Result.Tables[8].AsEnumerable().Select(Competency => new Entity.Admin.Shared.ClsObjectParametersDataList()
                        {
                            ObjectParameterCode = Competency.Field<Guid>("ObjectParameterCode"),
                            ObjectParameterDataCode = Competency.Field<Guid>("ObjectParameterDataCode"),
                            FieldValue = Competency.Field<string>("FieldValue"),
                            FieldValue1 = Competency.Field<string>("FieldValue1"),
                        }).ToList(),

                        templateMapping = Result.Tables[10].AsEnumerable().Select(parameters => new Entity.Admin.Shared.ClsObjectTemplateList()
                        {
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
                            DaysFormDate = parameters.Field<int>("DaysFormDate")
                        }).ToList(),

                        ManagerFeedBack = Result.Tables[9].AsEnumerable().Select(Feedback => new Entity.Admin.Assessment.ClsManagerFeedBackOnAssessment()
                        {
                            ManagerFeedBackID = Feedback.Field<long>("Ref_FF_ID"),
                            ManagerFeedBackPeriod = Feedback.Field<int>("Period")
                        }).ToList(),

                        multiImages = Result.Tables[11].AsEnumerable().Select(Images => new Entity.Admin.Shared.ClsLearningObjectImages()
                        {
                            ObjectType = Images.Field<string>("ObjectType"),
                            ObjectID = Images.Field<string>("ObjectID"),
                            ImageUrl = Images.Field<string>("ImageUrl"),
                            ImagePixel = Images.Field<string>("ImagePixel")
                        }).ToList()

                    }).ToList();

                    // Convert to IList and add to the list
                    IList<Entity.Admin.Assessment.AdminClsAssessment> assessments = assessmentDetails;
                    // The IList variable is the same list instance, so AddRange simply copies the
                    // mapped items into assessmentList.
                    assessmentList.AddRange(assessments);
                }
                // Callers get an empty list both when the procedure returns no header rows and
                // when the DataSet is null.
                return assessmentList;
            }
            catch (Exception ex)
            {
                // Errors are rethrown to the caller; nothing is logged or wrapped here.
                throw ex;
            }
        }
        #endregion

        #region GetAssessmentList
        /// <summary>
        /// Returns assessment summaries for a domain from [API].[GetAssessmentList]. Every filter
        /// is optional and defaults to null, and it is passed to the procedure unchanged, so how a
        /// null filter is treated depends on the procedure. Dates and the topic ID list travel as
        /// strings, so their format has to be whatever the procedure parses.
        /// </summary>
        public async Task<List<Entity.Admin.Assessment.ClsAssessmentList>> GetAssessmentList(string UserCode, long DomainID, string? Name = null, string? TopicIDs = null, string? Status = null, string? Sequence = null, string? StartDateTime = null, string? EndDateTime = null)
        {
            // Exceptions from the call or from the row mapping propagate to the caller.
            try
            {
                // Eight parameters are added, and each name has to match the procedure's
                // signature. The order in which they are added here has no effect when binding by
                // name.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                // A null Name is handed to the helper as null instead of being replaced with an
                // empty string.
                param = new DataHelper.DataHelper.DBParameter("@Name", Name, DbType.String);
                paramCol.Add(param);
                // TopicIDs is a single string, so several topics must already be combined into the
                // form the procedure expects before this call.
                param = new DataHelper.DataHelper.DBParameter("@TopicIDs", TopicIDs, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@Status", Status, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@Sequence", Sequence, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@StartDateTime", StartDateTime, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@EndDateTime", EndDateTime, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // As in the details method, a new helper is built from _configuration for this one
                // call.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataTable returns a single result set, so only the procedure's first
                // table is used. The synchronous call is wrapped in Task.Run for the same reason
                // as above.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAssessmentList]", paramCol, CommandType.StoredProcedure));

                // The list is created before the checks, so the method returns an empty list
                // rather than null when there is nothing to map.
                List<Entity.Admin.Assessment.ClsAssessmentList> assessmentList = new List<Entity.Admin.Assessment.ClsAssessmentList>();
                // Both a null table and a table with zero rows lead to the empty list.
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Column names must match the procedure's output exactly as spelled, including
                    // "Ref_Assestment_ID" for the ID. The Field<T> calls require exact types and
                    // non-null values for the long, int and bool columns, or an
                    // InvalidCastException is thrown during mapping.
                    var res = Result.AsEnumerable().Select(row => new Entity.Admin.Assessment.ClsAssessmentList()
                    {
                        assessmentID = row.Field<long>("Ref_Assestment_ID"),
                        name = row.Field<string>("Assessment_Name"),
                        topicName = row.Field<string>("Topic_Name"),
                        scoreDisplayType = row.Field<string>("ScoreDisplay_Text"),
                        linkCourse = row.Field<string>("LinkCourse"),
                        description = row.Field<string>("Assessment_Description"),
                        noOfQuestions = row.Field<int>("NoOfQuestions"),
                        masteryScore = row.Field<int>("Assessment_Mastery_Score"),
                        startDateTime = row.Field<string>("Assessment_StartDateTime"),
                        endDateTime = row.Field<string>("Assessment_EndDateTime"),
                        duration = row.Field<int>("Assessment_Duration"),
                        sequence = row.Field<string>("Sequence"),
                        noOfAttempt = row.Field<int>("AssessmentLockOnAttempts"),
                        isCategorize = row.Field<bool>("IsCategorize"),
                        isActive = row.Field<bool>("ACTIVE_FLAG")
                    }).ToList();

                    // Assigning to IList keeps the same list instance; no copy is made at this
                    // step.
                    IList<Entity.Admin.Assessment.ClsAssessmentList> assessments = res;
                    // AddRange copies the mapped rows into the list that is returned.
                    assessmentList.AddRange(assessments);
                }
                // The list keeps the row order of the procedure's result set, because no sorting
                // is done here.
                return assessmentList;
            }
            catch (Exception ex)
            {
                // Errors are rethrown to the caller, just as in the details method.
                throw ex;
            }
        }
        #endregion

        #region GetUserCameraCaptureAttempts
        public async Task<string> GetUserCameraCaptureAttempts(string UserCode, long DomainID, long UserID, long AssessmentID)
        {
            // Any error from the call or from serialization propagates to the caller.
            try
            {
                // Four parameters are bound by name: the domain, the user, the assessment and the
                // user code.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserID", UserID, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@AssessmentID", AssessmentID, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // A new helper is built from the injected configuration for this call.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Only the first result set is used, and the synchronous query runs on a
                // thread-pool thread through Task.Run.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserCameraCaptureAttempts]", paramCol, CommandType.StoredProcedure));

                // Unlike the list methods, an empty table is not treated as "no result"; only a
                // null table takes the else branch.
                if (Result != null)
                {
                    // Newtonsoft.Json serializes a DataTable as a JSON array with one object per
                    // row, keyed by column name. A table with no rows therefore yields "[]".
                    var jsonResult = JsonConvert.SerializeObject(Result);
                    return jsonResult;
                }
                else
                {
                    // Callers can tell a null table, which returns an empty string, apart from a
                    // table with no rows, which returns "[]".
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown unchanged to the caller.
                throw ex;
            }
        }
        #endregion
    }
}
