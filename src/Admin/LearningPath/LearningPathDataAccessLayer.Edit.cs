/*
 * Loads one learning path and all its related settings with a single stored procedure call, then
 * reshapes the returned tables into a nested object graph. GetLearningPathDetailss sends the
 * domain, path and user code as parameters and receives a DataSet. It maps each table by its
 * position: table 0 holds the path rows, table 1 the steps, tables 2 to 6 the assessments with
 * their questions and question-selection rules, and tables 7 to 15 the other lists attached to the
 * path. The only state it shares with the rest of the partial class is _configuration, which it
 * passes to the database helper.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns one ClsMasterLearningPathDetails per row of the first result table, or an empty
        /// list when the call yields nothing the guard accepts. The three arguments are passed
        /// straight through as procedure parameters without checks. The await covers only the
        /// database call; all mapping runs synchronously after it completes.
        /// </summary>
        public async Task<List<ClsMasterLearningPathDetails>> GetLearningPathDetailss(string UserCode, long DomainID,long LearningPathID)
        {
            // The try block covers both the database call and the mapping, so exceptions from
            // either leave through the catch below.
            try
            {
                // Parameters are collected first and handed to the helper together. The procedure
                // is invoked by name with CommandType.StoredProcedure, so these names must match
                // the parameters that [API].[GetLearningPathDetails] declares.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // One variable is reused for every parameter. Each instance is added to the
                // collection right after it is built, so overwriting the reference afterwards
                // loses nothing.
                DataHelper.DataHelper.DBParameter param;
                // The long arguments are sent as DbType.Int64, so a value such as 1200 goes over
                // as a 64-bit integer without narrowing.
                param = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64); paramCol.Add(param);
                // The mapping below never compares any returned row against LearningPathID, so the
                // rows of table 0 are taken exactly as the procedure returns them.
                param = new DataHelper.DataHelper.DBParameter("@LearningPathID", LearningPathID, DbType.Int64); paramCol.Add(param);
                // DbType.String is the ADO.NET type for a variable-length Unicode string
                // parameter.
                param = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String); paramCol.Add(param);
                // A new helper is built on every call from the class's _configuration. The
                // reference is local, so nothing from it outlives this method.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataSet is synchronous, so Task.Run moves it onto a thread pool thread
                // and the await frees the calling thread while it runs. The database work itself
                // does not become asynchronous, and an exception thrown inside surfaces at this
                // await.
                var _result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[GetLearningPathDetails]", paramCol, CommandType.StoredProcedure); });
                // Result is the same DataSet reference as _result, and every later table lookup
                // goes through it.
                DataSet Result = _result;                                
                // The list starts empty so that every path past the guard below returns a list
                // rather than null.
                var integrationType = new List<ClsMasterLearningPathDetails>();
                // A null DataSet, a DataSet with zero or one table, or a first table with no rows
                // all skip the mapping and return the empty list. Once the guard passes, the
                // projection still indexes tables 1 through 15 by position and reads the first row
                // of table 12. The procedure is therefore expected to return all sixteen tables in
                // this order. If it returns fewer, the Tables indexer throws instead of returning
                // an empty result.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {
                    // Each row of table 0 becomes one object whose child lists are built fresh.
                    // Tables 1 and 7 to 15 are not filtered by path, so each path row receives all
                    // of their rows; only assessments and their parts are matched by id. Example:
                    // a step with Ref_Object_ID 42 and Ref_Topic_ID 7 gets the table 2 rows with
                    // Ref_Assessment_ID 42 and Ref_Topic_ID 7. That assessment's config row with
                    // Selection 2 then gets the table 5 and 6 rows with Selection 2 and
                    // Ref_Assestment_ID 42, the column spelled that way in those tables.
                    var lpData = Result.Tables[0].AsEnumerable().Select(row => new ClsMasterLearningPathDetails
                    {
                        id = row.Field<long>("Ref_LP_ID"),
                        categoryID = row.Field<long>("Ref_Category_ID"),
                        trainingID = row.Field<long>("Ref_Training_ID"),
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        levelID = row.Field<long>("Ref_Level_ID"),
                        ratingID = row.Field<long>("Ref_Rating_ID"),
                        feedbackID = row.Field<long>("Ref_FF_ID"),
                        templateID = row.Field<long>("Ref_Template_ID"),
                        pageTemplateID = row.Field<long>("Ref_PageTemplate_ID"),
                        contentTypeID = row.Field<long>("Ref_ContentType_ID"),
                        certificateID = row.Field<long>("Ref_Certificate_ID"),
                        languageID = row.Field<long>("Ref_Language_ID"),
                        pathID = row.Field<string>("LearningPathID"),
                        name = row.Field<string>("LearningPath_Name"),
                        description = row.Field<string>("Description"),
                        imagePath = row.Field<string>("ImagePath"),
                        imageName = row.Field<string>("LP_ImageName"),
                        expiryDate = row.Field<string>("ExpiryDate"),
                        dueDate = row.Field<string>("DueDate"),
                        displayType = row.Field<string>("DisplayType"),
                        displayVersion = row.Field<bool>("DisplayVersion"),
                        keywords = row.Field<string>("Search_Keywords"),
                        manDays = row.Field<decimal>("ManDays"),
                        isCertificate = row.Field<bool>("IsCertificate"),
                        isFeedbackMandatory = row.Field<bool>("IsFeedbackMandatory"),
                        feedbackAppearInPopUp = row.Field<bool>("FeedbackAppearInPopUp"),
                        visibleInCatelogue = row.Field<bool>("VisibleInCatelogue"),
                        isAutoPlayOn = row.Field<bool>("IsAutoPlayOn"),
                        IsRatingMandatory = row.Field<bool>("IsRatingMandatory"),
                        RatingAppearInPopUp = row.Field<bool>("RatingAppearInPopUp"),
                        isActiveVersion = row.Field<bool>("IsActiveVersion"),
                        IsAskToExpert = row.Field<Boolean>("IsAskToExpert"),
                        ExpertType = row.Field<String>("ExpertType"),
                        ExpertEmailIds = row.Field<String>("ExpertEmailIds"),
                        stepDetails = Result.Tables[1].AsEnumerable().Select(Step => new ClsMasterLearningPathStepDetails
                        {
                            ref_Step_Id = Step.Field<long>("Ref_Step_ID"),
                            stepNo = Step.Field<int>("LP_StepNo"),
                            step = Step.Field<string>("LP_Step"),
                            condition = Step.Field<string>("Condition"),
                            topicID = Step.Field<long>("Ref_Topic_ID"),
                            objectID = Step.Field<long>("Ref_Object_ID"),
                            trainigSessionID = Step.Field<long>("Ref_TBTiming_ID"),
                            stepObjectCode = Step.Field<string>("StepObjectCode"),
                            stepObjectVersionCode = Step.Field<string>("StepObjectVersionCode"),
                            stepWorkflowVersionCode = Step.Field<string>("StepWorkflowVersionCode"),
                            isLinear = Step.Field<bool>("IsLinear"),
                            isActive = Step.Field<bool>("IsActive"),
                            isMandatory = Step.Field<bool>("IsMandatory"),
                            isTemporaryLock = Step.Field<bool>("IsTemporaryLock"),
                            aboveAllCompleted = Step.Field<bool>("AboveAllCompleted"),
                            skip_If_Expire = Step.Field<bool>("Skip_If_Expire"),
                            skip_If_Locked = Step.Field<bool>("Skip_If_Locked"),
                            addSkipStepPercentage = Step.Field<bool>("AddSkipStepPercentage"),
                            stepVisibleDate = Step.Field<DateTime?>("StepVisibleDate"),
                            stepVisibleAfterDays = Step.Field<int>("stepVisibleAfterDays"),
                            stepVisibleCondition = Step.Field<string>("StepVisibleCondition"),
                            trainerStatusConsider = Step.Field<bool>("TrainerStatusConsider"),
                            visibleTo = Step.Field<string>("VisibleTo"),
                            actionBy = Step.Field<string>("ActionBy"),
                            stepNotStartedImage = Step.Field<string>("StepNotStartedImage"),
                            stepInProgressImage = Step.Field<string>("StepInProgressImage"),
                            stepCompletedImage = Step.Field<string>("StepCompletedImage"),
                            assessment = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Ref_Assessment_ID") == Step.Field<long>("Ref_Object_ID") && x.Field<long>("Ref_Topic_ID") == Step.Field<long>("Ref_Topic_ID")).Select(assessment => new ClsLearningPathAssessment
                            {
                                assessID = assessment.Field<long>("Ref_Assessment_ID"),
                                topicID = assessment.Field<long>("Ref_Topic_ID"),
                                condition = assessment.Field<string>("Condition"),
                                imagePath = assessment.Field<string>("R_image"),
                                imageName = assessment.Field<string>("ImageName"),
                                isPreview = assessment.Field<bool>("IsPreview"),
                                isCertificate = assessment.Field<bool>("HasCertificate"),
                                duration = assessment.Field<int>("Assessment_Duration"),
                                description = assessment.Field<string>("Assessment_Description"),
                                noOfQuestions = assessment.Field<int>("Assessment_Noof_Questions"),
                                noOfAttempt = assessment.Field<int>("AssessmentLockOnAttempts"),
                                scoreDisplayType = assessment.Field<string>("ScoreDisplayType"),
                                passignScore = assessment.Field<int>("Assessment_Mastery_Score"),
                                passFeedback = assessment.Field<string>("Assessment_Pass_feedback"),
                                failFeedback = assessment.Field<string>("Assessment_Fail_feedback"),
                                isRepeatAllowed = assessment.Field<bool>("IsRepeatAllowed"),
                                isShowReport = assessment.Field<bool>("IsShowReport"),
                                report = assessment.Field<string>("DisplayShowReport"),
                                questions = Result.Tables[3].AsEnumerable().Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID")).Select(questions => new ClsAssessmentQuestion
                                {
                                    questionsID = questions.Field<long>("Ref_QuestionsBank_ID"),
                                    question = questions.Field<string>("Question_Title"),
                                    questionBankName = questions.Field<string>("QuestionBankName"),
                                    categoryName = questions.Field<string>("Category_Name"),
                                    complexityName = questions.Field<string>("ComplexityName")
                                }).ToList(),
                                assessmentConfig = Result.Tables[4].AsEnumerable().Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID")).Select(assessmentConfig => new ClsQuestionsConfig
                                {
                                    selection = assessmentConfig.Field<int>("Selection"),
                                    condition = assessmentConfig.Field<string>("Condition"),
                                    leftCondition = assessmentConfig.Field<string>("LeftCondition"),
                                    category = Result.Tables[5].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID")).Select(category => new ClsAssessmentCategory
                                    {
                                        categoryID = category.Field<long>("Ref_Category_ID"),
                                        questionBankName = category.Field<string>("QuestionBankName"),
                                        noOfQuestions = category.Field<int>("NoOfQuestions")
                                    }).ToList(),
                                    complexity = Result.Tables[6].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID")).Select(complexity => new ClsAssessmentComplexity
                                    {
                                        complexityID = complexity.Field<long>("Ref_Complexity_ID"),
                                        questionBankName = complexity.Field<string>("QuestionBankName"),
                                        noOfQuestions = complexity.Field<int>("NoOfQuestions")
                                    }).ToList()
                                }).ToList()
                            }).ToList()
                        }).ToList(),
                        managerFeedBack = Result.Tables[7].AsEnumerable().Select(Feedback => new ClsManagerFeedBack
                        {
                            ManagerFeedBackID = Feedback.Field<Int64>("Ref_FF_ID"),
                            ManagerFeedBackPeriod = Feedback.Field<Int32>("Period"),
                        }).ToList(),
                        equivalence = Result.Tables[8].AsEnumerable().Select(Equivalence => new ClsLearningPathEquivalence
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
                        multilingual = Result.Tables[9].AsEnumerable().Select(Objects => new ClsObjectLanguageMapping
                        {
                            LanguageID = Objects.Field<Int64>("Ref_Language_ID"),
                            ObjectType = Objects.Field<string>("ObjectType"),
                            ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                            ObjectName = Objects.Field<string>("ObjectName"),
                            Description = Objects.Field<string>("Description"),
                            ImageUrl = Objects.Field<string>("ImageUrl"),
                        }).ToList(),
                        competency = Result.Tables[10].AsEnumerable().Select(Competency => new ClsLearningPathCompetency
                        {
                            competencyType = Competency.Field<string>("Competency_Type"),
                            competencyCode = Competency.Field<string>("CompetencyCode"),
                            competencyName = Competency.Field<string>("Competency_Name"),
                            proficiencyCode = Competency.Field<string>("ProficiencyCode"),
                            proficiencyName = Competency.Field<string>("Proficiency_Name")
                        }).ToList(),

                        documents = Result.Tables[11].AsEnumerable().Select(Doc => new ClsLearningPathDocuments
                        {
                            Step = Doc.Field<string>("Step"),
                            StepNo = Doc.Field<int>("StepNo"),
                            DocumentID = Doc.Field<long>("DocumentID"),
                            DocumentVersionID = Doc.Field<long>("DocumentVersionID"),
                            DocumentUrl = Doc.Field<string>("DocumentUrl"),
                        }).ToList(),
                        assignStatus = Result.Tables[12].AsEnumerable().Select(Status => new ClsLearningPathAssignStatus
                        {
                            Assigned = Status.Field<int>("Assigned"),
                            Completed = Status.Field<int>("Completed"),
                            InProgress = Status.Field<int>("InProgress"),
                            NotStarted = Status.Field<int>("NotStarted"),
                        }).ToList()[0],
                        multiImages = Result.Tables[13].AsEnumerable().Select(Images => new ClsLearningObjectImages
                        {
                            ObjectType = Images.Field<string>("ObjectType"),
                            ObjectID = Images.Field<string>("ObjectID"),
                            ImageUrl = Images.Field<string>("ImageUrl"),
                            ImagePixel = Images.Field<string>("ImagePixel")
                        }).ToList(),
                        parametersMapping = Result.Tables[14].AsEnumerable().Select(parameters => new ClsObjectParametersDataList
                        {
                            ObjectParameterCode = parameters.Field<Guid>("ObjectParameterCode"),
                            ObjectParameterDataCode = parameters.Field<Guid>("ObjectParameterDataCode"),
                            FieldValue = parameters.Field<string>("FieldValue"),
                            FieldValue1 = parameters.Field<string>("FieldValue1"),
                        }).ToList(),
                        templateMapping = Result.Tables[15].AsEnumerable().Select(parameters => new ClsObjectTemplateList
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
                            DaysFormDate = parameters.Field<int>("DaysFormDate"),
                        }).ToList(),
                    }).ToList();
                    // Every Select in the projection ends in ToList, so the whole graph is already
                    // built here rather than when a caller enumerates it. Any conversion failure
                    // has therefore been thrown before this line. Columns read as long, int, bool,
                    // decimal or Guid throw on DBNull, while string columns and the nullable
                    // StepVisibleDate become null. assignStatus takes element 0 of table 12, so an
                    // empty table 12 throws ArgumentOutOfRangeException. For each step the nested
                    // filters rescan table 2, each assessment rescans tables 3 and 4, and each
                    // config rescans tables 5 and 6.
                    integrationType.AddRange(lpData);
                }
                // Row order is kept throughout: the objects appear in the same order as the rows
                // of table 0, and each child list follows the order of its source table.
                return integrationType;
            }
            catch
            {
                // A bare throw rethrows the same exception with its original stack trace. The
                // catch adds no handling, so callers receive helper and cast exceptions unchanged.
                throw;
            }
        }
    }
}
