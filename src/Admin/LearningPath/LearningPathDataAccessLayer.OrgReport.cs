/*
 * Loads learning-path data from two SQL Server stored procedures and maps the returned DataSets
 * into entity lists. GetMasterLearningPathDetails builds a nested tree. Path rows come from table
 * 0 and steps from table 1. Each step then gets its assessments, their questions, their selection
 * rules and those rules' category and complexity rows, all linked by matching IDs, plus feedback,
 * equivalence, language, competency and document lists taken whole from tables 7 to 11.
 * GetLearningPathOrgReport maps one flat table of per-path figures. Both methods build a new
 * MSSqlDBHelper from the class's _configuration on every call, run the procedure inside a
 * thread-pool task, return an empty list when no rows come back, and let any exception reach the
 * caller.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns the full definition of a learning path as a list of path objects built from a
        /// multi-table result. Table 0 supplies the path rows, and every path in the list receives
        /// the same step list built from all rows of table 1. Each step then receives every row of
        /// tables 7 through 11. So with one path row, three step rows and two feedback rows, the
        /// result is one path whose three steps each hold both feedback entries.
        /// </summary>
        public async Task<List<ClsMasterLearningPathDetails>> GetMasterLearningPathDetails(string UserCode, long DomainID, long LearningPathID)
        {
            try
            {
                // One DBParameter variable is reused: each new instance is assigned to it and
                // added before the next is created, so the collection ends up holding three
                // distinct parameters, with the domain and path IDs typed as 64-bit integers and
                // the user code as a string.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbParam;
                dbParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@LearningPathID", LearningPathID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);
                // A new helper is built from the class's _configuration on every call, so no
                // helper state is shared between calls.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is synchronous, so Task.Run moves the query onto a thread-pool
                // thread; the caller's thread is released while that pool thread waits for the
                // database.
                var result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetMasterLearningPathDetails]", paramCol, CommandType.StoredProcedure));
                // The list is created before the row check, so the method returns an empty list
                // rather than null when the procedure returns no data.
                List<ClsMasterLearningPathDetails> lstResult = new List<ClsMasterLearningPathDetails>();
                // Proceeds only when a second table exists and table 0 has rows. The mapping below
                // reads tables 0 through 11 by index, so whenever table 0 has rows the procedure
                // must return twelve result tables in this fixed order.
                if (result != null && result.Tables.Count > 1 && result.Tables[0].Rows.Count > 0)
                {
                    // Field<T> casts each column directly. Non-nullable long, int, bool and
                    // decimal columns throw InvalidCastException if the database returns NULL,
                    // while string columns come back as null. ExpiryDate is read as a string, so
                    // the procedure must send it as character data.
                    var learningPath = result.Tables[0].AsEnumerable().Select(row => new ClsMasterLearningPathDetails
                    {
                        id = row.Field<long>("Ref_LP_ID"),
                        categoryID = row.Field<long>("Ref_Category_ID"),
                        trainingID = row.Field<long>("Ref_Training_ID"),
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        levelID = row.Field<long>("Ref_Level_ID"),
                        ratingID = row.Field<long>("Ref_Rating_ID"),
                        feedbackID = row.Field<long>("Ref_FF_ID"),
                        templateID = row.Field<long>("Ref_Template_ID"),
                        languageID = row.Field<long>("Ref_Language_ID"),
                        name = row.Field<string>("LearningPath_Name"),
                        description = row.Field<string>("Description"),
                        imagePath = row.Field<string>("ImagePath"),
                        imageName = row.Field<string>("LP_ImageName"),
                        isCertificate = row.Field<bool>("IsCertificate"),
                        expiryDate = row.Field<string>("ExpiryDate"),
                        displayType = row.Field<string>("DisplayType"),
                        manDays = row.Field<decimal>("ManDays"),
                        isFeedbackMandatory = row.Field<bool>("IsFeedbackMandatory"),
                        feedbackAppearInPopUp = row.Field<bool>("FeedbackAppearInPopUp"),
                        visibleInCatelogue = row.Field<bool>("VisibleInCatelogue"),
                        isAutoPlayOn = row.Field<bool>("IsAutoPlayOn"),
                        isDirectLaunch = row.Field<bool>("IsDirectLaunch"),
                        isAssign = row.Field<string>("IsAssign"),
                        IsRatingMandatory = row.Field<bool>("IsRatingMandatory"),
                        RatingAppearInPopUp = row.Field<bool>("RatingAppearInPopUp"),
                        keywords = row.Field<string>("Search_Keywords"),

                        stepDetails = (from Step in result.Tables[1].AsEnumerable()
                                       select new ClsMasterLearningPathStepDetails
                                       {
                                           // Steps are not filtered by path ID, so every row of
                                           // table 1 becomes a step of each path. A step's object
                                           // and topic IDs are the keys matched against table 2 to
                                           // find its assessments, and a step whose IDs match no
                                           // row gets an empty assessment list, not null.
                                           // StepVisibleDate is the only column read as a nullable
                                           // DateTime.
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
                                           isTemporaryLock = Step.Field<bool>("IsTemporaryLock"),
                                           aboveAllCompleted = Step.Field<bool>("AboveAllCompleted"),
                                           skip_If_Expire = Step.Field<bool>("Skip_If_Expire"),
                                           skip_If_Locked = Step.Field<bool>("Skip_If_Locked"),
                                           addSkipStepPercentage = Step.Field<bool>("AddSkipStepPercentage"),
                                           stepVisibleDate = Step.Field<DateTime?>("StepVisibleDate"),
                                           stepVisibleAfterDays = Step.Field<int>("stepVisibleAfterDays"),
                                           stepVisibleCondition = Step.Field<string>("StepVisibleCondition"),
                                           stepNotStartedImage = Step.Field<string>("StepNotStartedImage"),
                                           stepInProgressImage = Step.Field<string>("StepInProgressImage"),
                                           stepCompletedImage = Step.Field<string>("StepCompletedImage"),

                                           assessment = (from assessment in result.Tables[2].AsEnumerable()
                                                         .Where(x => x.Field<long>("Ref_Assessment_ID") == Step.Field<long>("Ref_Object_ID") && x.Field<long>("Ref_Topic_ID") == Step.Field<long>("Ref_Topic_ID"))
                                                         select new ClsLearningPathAssessment
                                                         {
                                                             // Each step receives the rows of table 2 whose
                                                             // assessment and topic are the step's object and
                                                             // topic.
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
                                                             questions = (from questions in result.Tables[3].AsEnumerable()
                                                                          .Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID"))
                                                                          select new ClsAssessmentQuestion
                                                                          {
                                                                              // Each assessment receives the question rows of
                                                                              // table 3 that carry its own assessment ID.
                                                                              questionsID = questions.Field<long>("Ref_QuestionsBank_ID"),
                                                                              question = questions.Field<string>("Question_Title"),
                                                                              questionBankName = questions.Field<string>("QuestionBankName"),
                                                                              categoryName = questions.Field<string>("Category_Name"),
                                                                              complexityName = questions.Field<string>("ComplexityName"),
                                                                          }).ToList(),
                                                             assessmentConfig = (from assessmentConfig in result.Tables[4].AsEnumerable()
                                                                                 .Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID"))
                                                                                 select new ClsQuestionsConfig
                                                                                 {
                                                                                     // Each question-selection rule gets only the
                                                                                     // category and complexity rows whose Selection value
                                                                                     // and assessment ID equal its own. Those rows must
                                                                                     // carry an int Selection column and a bigint column
                                                                                     // spelled "Ref_Assestment_ID", or the comparison throws.
                                                                                     selection = assessmentConfig.Field<int>("Selection"),
                                                                                     condition = assessmentConfig.Field<string>("Condition"),
                                                                                     leftCondition = assessmentConfig.Field<string>("LeftCondition"),
                                                                                     category = (from category in result.Tables[5].AsEnumerable()
                                                                                                 .Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID"))
                                                                                                 select new ClsAssessmentCategory
                                                                                                 {
                                                                                                     // Each nested query ends in ToList, so its rows are
                                                                                                     // copied into a new list as soon as the parent
                                                                                                     // object is built. Two selection rules therefore
                                                                                                     // never share a list instance, even when they match
                                                                                                     // the same rows.
                                                                                                     categoryID = category.Field<long>("Ref_Category_ID"),
                                                                                                     questionBankName = category.Field<string>("QuestionBankName"),
                                                                                                     noOfQuestions = category.Field<int>("NoOfQuestions"),
                                                                                                 }).ToList(),
                                                                                     complexity = (from complexity in result.Tables[6].AsEnumerable()
                                                                                                 .Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID"))
                                                                                                   select new ClsAssessmentComplexity
                                                                                                   {
                                                                                                       // Complexity rows are matched the same way as
                                                                                                       // category rows. A rule whose Selection and
                                                                                                       // assessment ID appear in table 5 but not in table 6
                                                                                                       // gets its categories and an empty complexity list.
                                                                                                       complexityID = complexity.Field<long>("Ref_Complexity_ID"),
                                                                                                       questionBankName = complexity.Field<string>("QuestionBankName"),
                                                                                                       noOfQuestions = complexity.Field<int>("NoOfQuestions"),
                                                                                                   }).ToList(),
                                                                                 }).ToList()
                                                         }).ToList(),
                                           managerFeedBack = (from Feedback in result.Tables[7].AsEnumerable()
                                                              select new ClsManagerFeedBack
                                                              {
                                                                  // Table 7 is read whole for every step. With three
                                                                  // steps and two feedback rows, six
                                                                  // ClsManagerFeedBack objects are created, two per
                                                                  // step. Both Ref_FF_ID and Period must be non-null.
                                                                  ManagerFeedBackID = Feedback.Field<long>("Ref_FF_ID"),
                                                                  ManagerFeedBackPeriod = Feedback.Field<int>("Period")
                                                              }).ToList(),
                                           equivalence = (from Equivalence in result.Tables[8].AsEnumerable()
                                                          select new ClsLearningPathEquivalence
                                                          {
                                                              // Equivalence rows from table 8 are likewise copied
                                                              // into every step. The four applicability dates are
                                                              // read as strings and passed through unparsed, and
                                                              // the five flags must be non-null bits.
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
                                           multilingual = (from Objects in result.Tables[9].AsEnumerable()
                                                           select new ClsObjectLanguageMapping
                                                           {
                                                               // Language mappings from table 9 are attached to
                                                               // each step unfiltered, with the object type and
                                                               // code or ID carried through as text, so each entry
                                                               // still names its own object.
                                                               LanguageID = Objects.Field<long>("Ref_Language_ID"),
                                                               ObjectType = Objects.Field<string>("ObjectType"),
                                                               ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                                                               ObjectName = Objects.Field<string>("ObjectName"),
                                                               Description = Objects.Field<string>("Description"),
                                                               ImageUrl = Objects.Field<string>("ImageUrl"),
                                                           }).ToList(),

                                           competency = (from Competency in result.Tables[10].AsEnumerable()
                                                         select new ClsLearningPathCompetency
                                                         {
                                                             // Competency rows from table 10 are read only as
                                                             // strings, so a NULL in any of these columns becomes
                                                             // a null property instead of throwing.
                                                             competencyType = Competency.Field<string>("Competency_Type"),
                                                             competencyCode = Competency.Field<string>("CompetencyCode"),
                                                             competencyName = Competency.Field<string>("Competency_Name"),
                                                             proficiencyCode = Competency.Field<string>("ProficiencyCode"),
                                                             proficiencyName = Competency.Field<string>("Proficiency_Name")
                                                         }).ToList(),
                                           documents = (from Doc in result.Tables[11].AsEnumerable()
                                                        select new ClsLearningPathDocuments
                                                        {
                                                            // Each document row keeps its own Step and StepNo,
                                                            // while the whole of table 11 is copied into every
                                                            // step. With two steps and four documents, both
                                                            // steps hold all four. StepNo, DocumentID and
                                                            // DocumentVersionID must be non-null.
                                                            Step = Doc.Field<string>("Step"),
                                                            StepNo = Doc.Field<int>("StepNo"),
                                                            DocumentID = Doc.Field<long>("DocumentID"),
                                                            DocumentVersionID = Doc.Field<long>("DocumentVersionID"),
                                                            DocumentUrl = Doc.Field<string>("DocumentUrl"),
                                                        }).ToList()
                                       }).ToList(),

                    }).ToList();
                    // The ToList above has already run every nested query, so a missing column, or
                    // a NULL in a non-nullable field, throws before anything is added to the list.
                    lstResult.AddRange(learningPath);
                }
                // Returns an empty list when the result is null, has fewer than two tables, or
                // table 0 has no rows.
                return lstResult;
            }
            catch
            {
                // The bare throw rethrows with the original stack trace, so database and mapping
                // errors reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Returns one summary row per learning path for the organisation report. The rows are
        /// chosen by the procedure from the domain, path, search, flag and master-data values in
        /// objReportParams together with the caller's user code. Only table 0 of the result is
        /// read.
        /// </summary>
        public async Task<List<ClsLearningPathOrgReport>> GetLearningPathOrgReport(ClsReportParams objReportParams, string UserCode)
        {
            try
            {
                // Seven named parameters are built. The domain ID is typed as a 64-bit integer,
                // and the user code, path ID, search, flag and master-data values are typed as
                // strings.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbParam;

                dbParam = new DBParameter("@Ref_Domain_ID", objReportParams.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);
                // Unlike the domain ID, the path ID is declared as a string parameter, so the
                // procedure receives it as text.
                dbParam = new DBParameter("@Ref_LP_ID", objReportParams.Ref_LP_ID, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@SearchBy", objReportParams.SearchBy, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@SearchParam", objReportParams.SearchParam, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@Flag", objReportParams.Flag, DbType.String);
                paramCol.Add(dbParam);
                dbParam = new DBParameter("@MasterData", objReportParams.MasterData, DbType.String);
                paramCol.Add(dbParam);

                // As in the detail query, a new helper is created per call and the synchronous
                // dataset call runs inside Task.Run, freeing the caller's thread while a pool
                // thread waits.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathOrgReport]", paramCol, CommandType.StoredProcedure));

                // Created before the check, so an empty result yields an empty list rather than
                // null.
                List<ClsLearningPathOrgReport> lstResult = new List<ClsLearningPathOrgReport>();

                // Only one table is needed here, so the guard requires at least one table with
                // rows; otherwise the empty list is returned.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Every column except Ref_LP_ID is read as a string, including the ones named
                    // for counts and averages. The procedure must therefore return those figures
                    // as character columns, because a numeric column would make Field<string>
                    // throw InvalidCastException. A NULL Ref_LP_ID also throws, while NULL text
                    // columns become null.
                    var Report = ds.Tables[0].AsEnumerable().Select(row => new ClsLearningPathOrgReport
                    {
                        Ref_LP_ID = row.Field<long>("Ref_LP_ID"),
                        LearningPathName = row.Field<string>("LearningPathName"),
                        LPType = row.Field<string>("LPType"),
                        NoOfSteps = row.Field<string>("NoOfSteps"),
                        Level = row.Field<string>("Level"),
                        ExpiryDate = row.Field<string>("ExpiryDate"),
                        AssignedUser = row.Field<string>("AssignedUser"),
                        NotStartedUser = row.Field<string>("NotStartedUser"),
                        InProgressUser = row.Field<string>("InProgressUser"),
                        CompletedUser = row.Field<string>("CompletedUser"),
                        AverageFeedback = row.Field<string>("AverageFeedback"),
                        FeedbackSubmittedUser = row.Field<string>("FeedbackSubmittedUser"),
                        FeedbackNotSubmittedUser = row.Field<string>("FeedbackNotSubmittedUser"),
                        AverageRating = row.Field<string>("AverageRating"),
                        RatingSubmittedUser = row.Field<string>("RatingSubmittedUser"),
                        RatingNotSubmittedUser = row.Field<string>("RatingNotSubmittedUser"),

                    }).ToList();
                    // Each report row maps to one ClsLearningPathOrgReport, kept in the order the
                    // procedure returns them, with no sorting or grouping applied here.
                    lstResult.AddRange(Report);
                }
                // Returns the mapped rows, or the empty list when the guard above was not met.
                return lstResult;
            }
            catch
            {
                // Rethrows unchanged, keeping the original stack trace, as in the detail query.
                throw;
            }
        }
    }
}
