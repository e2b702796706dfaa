/*
 * Reads and writes learning path master data through stored procedures run by MSSqlDBHelper. The
 * two read methods send domain, path and user parameters, run a procedure that returns several
 * result sets, and build nested objects by matching id columns across the tables. The write method
 * saves the path header first and takes the returned scalar as the path id. Only when that id is
 * nonzero does it save steps, competencies, equivalences and documents, each item by its own
 * procedure call. It then turns the ids into a status string. Each method builds its own helper
 * from the class's _configuration field, and the three methods share no other state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns assessment-driven learning paths, one per row of table 0, or an empty list when
        /// that table has no rows. Assessments come from table 1, matched on Ref_LP_ID. Questions
        /// and question configs come from tables 2 and 3, matched on Ref_Assessment_ID. Each
        /// config's categories and complexities come from tables 4 and 5, matched on both Selection
        /// and the assessment id.
        /// </summary>
        public async Task<List<ClsAssessmentLearningPath>> GetAssessmentDrivenLearningPath(string UserCode, long DomainID, long LearningPathID)
        {
            try
            {
                // Parameter names must match the procedure's parameter names exactly. The three
                // ids are passed as given, with no range check here.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbpram = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@LearningPathID", LearningPathID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbpram);

                // A new helper is built for each call from the configuration, so no connection
                // object is kept between calls.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // Task.Run moves the synchronous ExecuteDataSet onto a thread-pool thread so the
                // caller can await it. The database call still blocks that pool thread until it
                // finishes.
                var Result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[GetAssessmentDrivenLearningPath]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsAssessmentLearningPath> LearningPath = new List<ClsAssessmentLearningPath>();


                // The guard needs at least two tables and at least one row in table 0. The
                // projection below also reads Tables[2] through Tables[5], so the procedure is
                // expected to return six result sets whenever table 0 has rows.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {

                    // Field<T> casts each column. A DBNull in a long, int or bool column throws
                    // InvalidCastException, while string columns give null. Note that
                    // creationStrategy reads QuestionsStrategy and lpCreationStrategy reads
                    // CreationStrategy. Tables 4 and 5 are filtered on the column
                    // Ref_Assestment_ID, spelled as written. Each child Where scans its whole
                    // table once per parent row. For example, a path with Ref_LP_ID 7 gets every
                    // table 1 row whose Ref_LP_ID is 7. An assessment with id 12 then gets every
                    // table 2 and table 3 row whose Ref_Assessment_ID is 12.
                    IList<ClsAssessmentLearningPath> tempLearningPath = Result.Tables[0].AsEnumerable().Select(row => new ClsAssessmentLearningPath
                    {
                        id = row.Field<long>("Ref_LP_ID"),
                        domainID = row.Field<long>("Ref_Domain_ID"),
                        name = row.Field<string>("LearningPath_Name"),
                        description = row.Field<string>("Description"),
                        noOfSteps = row.Field<int>("NoOfSteps"),
                        learningPathType = row.Field<string>("LearningPathType"),
                        creationStrategy = row.Field<string>("QuestionsStrategy"),
                        lpCreationStrategy = row.Field<string>("CreationStrategy"),
                        imagePath = row.Field<string>("ImagePath"),
                        isCertificate = row.Field<bool>("IsCertificate"),
                        isDirectLaunch = row.Field<bool>("IsDirectLaunch"),
                        expiryDate = row.Field<string>("ExpiryDate"),
                        isAssign = row.Field<string>("IsAssign"),
                        keywords = row.Field<string>("Search_Keywords"),
                        assessment = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_LP_ID") == row.Field<long>("Ref_LP_ID")).Select(assessment => new ClsLearningPathAssessment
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
                            isCompetencyBasedQuestion = assessment.Field<bool>("IsCompetencyBasedQuestion"),
                            report = assessment.Field<string>("DisplayShowReport"),
                            questions = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID")).Select(questions => new ClsAssessmentQuestion()
                            {
                                questionsID = questions.Field<long>("Ref_QuestionsBank_ID"),
                                question = questions.Field<string>("Question_Title"),
                                questionBankName = questions.Field<string>("QuestionBankName"),
                                categoryName = questions.Field<string>("Category_Name"),
                                complexityName = questions.Field<string>("ComplexityName")
                            }).ToList(),
                            assessmentConfig = Result.Tables[3].AsEnumerable().Where(x => x.Field<long>("Ref_Assessment_ID") == assessment.Field<long>("Ref_Assessment_ID")).Select(assessmentConfig => new ClsQuestionsConfig()
                            {
                                selection = assessmentConfig.Field<int>("Selection"),
                                condition = assessmentConfig.Field<string>("Condition"),
                                leftCondition = assessmentConfig.Field<string>("LeftCondition"),
                                category = Result.Tables[4].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID")).Select(category => new ClsAssessmentCategory()
                                {
                                    categoryID = category.Field<long>("Ref_Category_ID"),
                                    questionBankName = category.Field<string>("QuestionBankName"),
                                    noOfQuestions = category.Field<int>("NoOfQuestions")
                                }).ToList()
                                ,
                                complexity = Result.Tables[5].AsEnumerable().Where(x => x.Field<int>("Selection") == assessmentConfig.Field<int>("Selection") && x.Field<long>("Ref_Assestment_ID") == assessmentConfig.Field<long>("Ref_Assessment_ID")).Select(complexity => new ClsAssessmentComplexity()
                                {
                                    complexityID = complexity.Field<long>("Ref_Complexity_ID"),
                                    questionBankName = complexity.Field<string>("QuestionBankName"),
                                    noOfQuestions = complexity.Field<int>("NoOfQuestions")
                                }).ToList()
                            }).ToList()
                        }).ToList()
                    }).ToList();

                    // The projection is already a materialized list. AddRange copies its items
                    // into the list that is returned.
                    LearningPath.AddRange(tempLearningPath);

                }
                // The caller gets a list, never null: it is empty when the result is null, has
                // fewer than two tables, or table 0 is empty.
                return LearningPath;
            }
            catch
            {
                // A bare throw rethrows the exception with its original stack trace, so this
                // handler changes nothing about the error.
                throw;
            }
        }

        /// <summary>
        /// Saves a learning path and its child rows, then returns a status string. An id of 0 is
        /// treated as an add and a positive id as a modify. The procedure's returned id decides
        /// success. Child rows are written with that returned id, so a new path's steps,
        /// competencies, equivalences and documents attach to the freshly created id.
        /// </summary>
        public async Task<string> AddModifyMasterLearningPath(ClsMasterLearningPathDetails ObjLearningPath)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // The header parameters are built in one collection. Every value is passed as held
                // on the object except the description, which is decoded first.
                DBParameter dbpram = new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_LP_ID", ObjLearningPath.id, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Category_ID", ObjLearningPath.categoryID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Training_ID", ObjLearningPath.trainingID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Topic_ID", ObjLearningPath.topicID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Level_ID", ObjLearningPath.levelID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Rating_ID", ObjLearningPath.ratingID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_FF_ID", ObjLearningPath.feedbackID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@Ref_Template_ID", ObjLearningPath.templateID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@LanguageID", ObjLearningPath.languageID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@LPName", ObjLearningPath.name, DbType.String);
                paramCol.Add(dbpram);
                // The description is URL-decoded before it is stored, so callers are expected to
                // send it URL-encoded. For example, "Intro%20to+SQL" becomes "Intro to SQL":
                // HttpUtility.UrlDecode turns '+' into a space and %xx sequences into characters.
                dbpram = new DBParameter("@Description", HttpUtility.UrlDecode(ObjLearningPath.description), DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@ImagePath", ObjLearningPath.imagePath, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@ImageName", ObjLearningPath.imageName, DbType.String);
                paramCol.Add(dbpram);
                // The expiry date is passed as a string, so any parsing of its format is left to
                // the procedure.
                dbpram = new DBParameter("@ExpiryDate", ObjLearningPath.expiryDate, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@DisplayType", ObjLearningPath.displayType, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@LearningPathType", ObjLearningPath.learningPathType, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@ManDays", ObjLearningPath.manDays, DbType.Decimal);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@IsCertificate", ObjLearningPath.isCertificate, DbType.Boolean);
                paramCol.Add(dbpram);
                // The manager feedback ids and periods each go in as a single string parameter,
                // unlike steps and competencies, which get one procedure call per item.
                dbpram = new DBParameter("@ManagerFeedBackIDs", ObjLearningPath.managerFeedBackIDs, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@ManagerFeedBackPeriods", ObjLearningPath.managerFeedBackPeriods, DbType.String);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@IsFeedbackMandatory", ObjLearningPath.isFeedbackMandatory, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@FeedbackAppearInPopUp", ObjLearningPath.feedbackAppearInPopUp, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@VisibleInCatelogue", ObjLearningPath.visibleInCatelogue, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@IsDirectLaunch", ObjLearningPath.isDirectLaunch, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@IsAutoPlayOn", ObjLearningPath.isAutoPlayOn, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@IsRatingMandatory", ObjLearningPath.IsRatingMandatory, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@RatingAppearInPopUp", ObjLearningPath.RatingAppearInPopUp, DbType.Boolean);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@SearchKeywords", ObjLearningPath.keywords, DbType.String);
                paramCol.Add(dbpram);

                // Every branch of the final if/else assigns Status, so the empty start value is
                // never returned.
                string Status = "";

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteScalar gives the first column of the first row the procedure returns.
                // That value is read as the saved path's id, with 0 signalling that nothing was
                // saved.
                var res = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteScalar("Callaria.API_AddModifyLearningPath", paramCol, CommandType.StoredProcedure);
                });

                // Convert.ToInt64(null) gives 0. A procedure that returns no rows therefore takes
                // the same path as one that returns 0: no child rows, and the name-exists status.
                long Ref_LP_ID = Convert.ToInt64(res);
                // Child rows are written only for a nonzero id. Steps and competencies are
                // enumerated without a null check, so those two lists must be present, though they
                // may be empty.
                if (Ref_LP_ID != 0)
                {
                    //Step Details
                    ObjLearningPath.stepDetails.ForEach(s =>
                    {
                        // Each iteration replaces the captured paramCol and dbpram variables.
                        // List.ForEach runs the lambdas one after another on this thread, so the
                        // iterations never share a collection.
                        paramCol = new DBParameterCollection();
                        dbpram = new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_TBTiming_ID", s.trainigSessionID, DbType.Int64);
                        paramCol.Add(dbpram);
                        // The step's objectID goes into exactly the column its flag selects, and
                        // the other two get null. For example, objectID 42 with isAssessment true
                        // sends 42 as @Ref_Assesment_ID and null as quiz and SCO. An objectID of 0
                        // sends null for all three.
                        dbpram = new DBParameter("@Ref_Assesment_ID", (s.objectID > 0 && s.isAssessment == true) ? s.objectID : null, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_Quiz_ID", (s.objectID > 0 && s.isQuiz == true) ? s.objectID : null, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_SCO_ID", (s.objectID > 0 && s.isChapter == true) ? s.objectID : null, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_Topic_ID", s.topicID, DbType.Int64);
                        paramCol.Add(dbpram);
                        // The assessment category is sent only for assessment steps with a
                        // positive objectID; every other step sends null.
                        dbpram = new DBParameter("@AssessmentCategory", (s.objectID > 0 && s.isAssessment == true) ? s.assessCategory : null, DbType.String);
                        paramCol.Add(dbpram);
                        // Step numbers are kept only when learningPathType is exactly
                        // "Sequential", compared case-sensitively. For example, stepNo 3 is sent
                        // as 3 for "Sequential" and as 0 for any other type.
                        dbpram = new DBParameter("@LP_StepNo", ObjLearningPath.learningPathType == "Sequential" ? s.stepNo : 0, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@LP_Step", s.step, DbType.String);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Condition", s.condition, DbType.String);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@IsPrint", s.isPrint, DbType.Boolean);
                        paramCol.Add(dbpram);
                        // Each step is saved by a separate synchronous call. If one call throws,
                        // the loop stops and the exception propagates, and rows written by earlier
                        // calls are not undone by this method.
                        objDBHelper.ExecuteNonQuery("Callaria.API_AddModifyLearningPathSteps", paramCol, CommandType.StoredProcedure);
                    });


                    // Each competency becomes one call that links its ID to the saved path id.
                    ObjLearningPath.competency.ForEach(c =>
                    {
                        paramCol = new DBParameterCollection();
                        dbpram = new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64);
                        paramCol.Add(dbpram);
                        dbpram = new DBParameter("@Ref_Competency_ID", c.ID,DbType.Int64);
                        paramCol.Add(dbpram);              
                        objDBHelper.ExecuteNonQuery("Callaria.API_AddModifyLearningPathCompetency", paramCol, CommandType.StoredProcedure);
                    });

                    //Object Equivalence
                    if (ObjLearningPath.equivalence != null)
                    {
                        // Equivalences are optional here. A null list skips this block, while an
                        // empty list simply makes no calls.
                        ObjLearningPath.equivalence.ForEach(e =>
                        {

                            paramCol = new DBParameterCollection();
                            dbpram = new DBParameter("@UserCode", ObjLearningPath.userCode, DbType.String);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@Ref_EquivalentModule_ID", e.equivalentModuleID, DbType.Int64);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalentModuleCode", e.equivalentModuleCode, DbType.String);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalenceApproch", e.equivalenceapproch, DbType.String);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalentToElearn", e.equivalentToElearn, DbType.Boolean);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalentToAssessment", e.equivalentToAssessment, DbType.Boolean);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalentToLearningPath", e.equivalentToLearningPath, DbType.Boolean);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@EquivalentToTrainingBatch", e.equivalentToTrainingBatch, DbType.Boolean);
                            paramCol.Add(dbpram);
                            objDBHelper.ExecuteNonQuery("Callaria.API_AddModifyLearningPathEquivalence", paramCol, CommandType.StoredProcedure);

                        });
                    }
                    if (ObjLearningPath.documents != null)
                    {
                        // Documents are optional in the same way. Unlike the other child
                        // procedures, this one is not given @UserCode.
                        ObjLearningPath.documents.ForEach(d =>
                        {

                            paramCol = new DBParameterCollection();
                            dbpram = new DBParameter("@Ref_LP_ID", Ref_LP_ID, DbType.Int64);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@FileName", d.name, DbType.String);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@FilePath", d.uploadpath, DbType.String);
                            paramCol.Add(dbpram);
                            dbpram = new DBParameter("@IsPrimary", d.isPrimary, DbType.Boolean);
                            paramCol.Add(dbpram);
                            // The bracketed procedure name refers to the same kind of
                            // schema-qualified name as the unbracketed ones above.
                            objDBHelper.ExecuteNonQuery("[Callaria].[API_AddModifyLearningPathDocument]", paramCol, CommandType.StoredProcedure);

                        });

                    }
                }

                // The status comes from both ids. An id above 0 with a nonzero result gives
                // "LEARNINGPATHMODIFIED", and an id of 0 with a positive result gives
                // "LEARNINGPATHADDED". Every other case falls to the else: a result of 0, an add
                // with a negative result, or a negative input id. For example, an input id of 0
                // with a result of 0 gives "LEARNINGPATHNAMEALREADYEXISTS".
                if ((ObjLearningPath.id > 0) && (Ref_LP_ID != 0))
                {
                    Status = "LEARNINGPATHMODIFIED";
                }
                else if (ObjLearningPath.id == 0 && Ref_LP_ID > 0)
                {
                    Status = "LEARNINGPATHADDED";
                }
                else
                {
                    Status = "LEARNINGPATHNAMEALREADYEXISTS";
                }
                return Status;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns learning path details, one per row of table 0, or an empty list when that table
        /// has no rows. Steps and manager feedback come from tables 1 and 2, matched on Ref_LP_ID.
        /// Equivalences come from table 3.
        /// </summary>
        public async Task<List<ClsLearningPathDetails>> GetLearningPathDetails(string UserCode, long DomainID, long LearningPathID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbpram = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@LearningPathID", LearningPathID, DbType.Int64);
                paramCol.Add(dbpram);
                dbpram = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbpram);

                // As in the other methods, a new helper is built from the configuration and the
                // dataset call runs on a pool thread through Task.Run.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[GetLearningPathDetails]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsLearningPathDetails> LearningPath = new List<ClsLearningPathDetails>();

                // The guard checks for only two tables, but the projection reads Tables[1] through
                // Tables[3]. The procedure is therefore expected to return four result sets
                // whenever table 0 has rows.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {

                    // Table 3 is not filtered by Ref_LP_ID, so every equivalence row is attached
                    // to every path in the result. Only six step fields are read: the step's
                    // assessment, quiz and chapter flags, isPrint and the assessment category keep
                    // the defaults of ClsLearningPathStepDetails. Manager feedback comes back as a
                    // list of id and period objects, whereas the save method sends them as two
                    // strings. As above, a DBNull in a long, int, decimal or bool column throws
                    // InvalidCastException.
                    IList<ClsLearningPathDetails> tempLearningPath = Result.Tables[0].AsEnumerable().Select(row => new ClsLearningPathDetails
                    {
                        id = row.Field<long>("Ref_LP_ID"),
                        categoryID = row.Field<long>("Ref_Category_ID"),
                        trainingID = row.Field<long>("Ref_Training_ID"),
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        levelID = row.Field<long>("Ref_Level_ID"),
                        ratingID = row.Field<long>("Ref_Rating_ID"),
                        feedbackID = row.Field<long>("Ref_FF_ID"),
                        name = row.Field<string>("LearningPath_Name"),
                        description = row.Field<string>("Description"),
                        imagePath = row.Field<string>("ImagePath"),
                        imageName = row.Field<string>("LP_ImageName"),
                        isCertificate = row.Field<bool>("IsCertificate"),
                        expiryDate = row.Field<string>("ExpiryDate"),
                        manDays = row.Field<decimal>("ManDays"),
                        isFeedbackMandatory = row.Field<bool>("IsFeedbackMandatory"),
                        feedbackAppearInPopUp = row.Field<bool>("FeedbackAppearInPopUp"),
                        visibleInCatelogue = row.Field<bool>("VisibleInCatelogue"),
                        isDirectLaunch = row.Field<bool>("IsDirectLaunch"),
                        isAssign = row.Field<string>("IsAssign"),
                        IsRatingMandatory = row.Field<bool>("IsRatingMandatory"),
                        RatingAppearInPopUp = row.Field<bool>("RatingAppearInPopUp"),
                        keywords = row.Field<string>("Search_Keywords"),
                        stepDetails = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_LP_ID") == row.Field<long>("Ref_LP_ID")).Select(Step => new ClsLearningPathStepDetails
                        {
                            stepNo = Step.Field<int>("LP_StepNo"),
                            step = Step.Field<string>("LP_Step"),
                            topicID = Step.Field<long>("Ref_Topic_ID"),
                            objectID = Step.Field<long>("Ref_Object_ID"),
                            trainigSessionID = Step.Field<long>("Ref_TBTiming_ID"),
                            condition = Step.Field<string>("Condition")
                        }).ToList(),
                        managerFeedBack = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Ref_LP_ID") == row.Field<long>("Ref_LP_ID")).Select(Feedback => new ClsManagerFeedBack
                        {
                            ManagerFeedBackID = Feedback.Field<long>("Ref_FF_ID"),
                            ManagerFeedBackPeriod = Feedback.Field<int>("Period")
                        }).ToList(), 
                        equivalence = Result.Tables[3].AsEnumerable().Select(Equivalence => new ClsObjectEquivalence
                        {
                            equivalentModuleID = Equivalence.Field<long>("Ref_EquivalentModule_ID"),
                            equivalentModuleCode = Equivalence.Field<string>("EquivalentModuleCode"),
                            equivalenceapproch = Equivalence.Field<string>("EquivalenceApproch"),
                            equivalentToElearn = Equivalence.Field<bool>("EquivalentToElearn"),
                            equivalentToAssessment = Equivalence.Field<bool>("EquivalentToAssessment"),
                            equivalentToLearningPath = Equivalence.Field<bool>("EquivalentToLearningPath"),
                            equivalentToTrainingBatch = Equivalence.Field<bool>("EquivalentToTrainingBatch")
                        }).ToList()
                    }).ToList();

                    // The projected items are copied into the list that is returned.
                    LearningPath.AddRange(tempLearningPath);

                }
                // The caller gets an empty list, not null, when the guard fails.
                return LearningPath;
            }
            catch
            {
                // The bare throw keeps the original stack trace, so any error from the database or
                // the projection reaches the caller unchanged.
                throw;
            }
        }
    }
}
