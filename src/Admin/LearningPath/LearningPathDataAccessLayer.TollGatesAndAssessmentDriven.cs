/*
 * Persists learning-path configuration through SQL Server stored procedures and maps their result
 * tables back to entity lists. Each method follows the same pattern. It builds a
 * DBParameterCollection from the incoming entity plus the caller's user code, creates an
 * MSSqlDBHelper from the shared _configuration, runs one or more procedures, and turns any
 * returned rows into entities. The assessment-driven path is the deepest flow. It saves the path
 * header first and uses the returned identifier to save each step. It then saves either fixed
 * questions or random category and complexity rules for each step, and for random paths it checks
 * question availability before choosing a response code.
 */
using System.Data;
using System.Security;
using System.Web;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        #region Manage Learning Path Tollgate
        /// <summary>
        /// Sends one toll gate's fields and the caller's user code to AddModifyLearningTollGate,
        /// and returns the rows the procedure selects, each mapped to a ClsLearningTollGate with
        /// its Response text. A null or empty result gives an empty list, never null, so callers
        /// can test Count. The synchronous ExecuteDataTable call is run on a thread-pool task
        /// through Task.Run.
        /// </summary>
        public async Task<List<ClsLearningTollGate>> AddModifyLearningTollGate(string UserCode, ClsLearningTollGate ObjTollGate)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbParameter = new DBParameter("@DomainID", ObjTollGate.DomainID, DbType.Int64);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@TollGateID", ObjTollGate.TollGateID, DbType.Int64);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@TollGateName", ObjTollGate.TollGateName, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Description", ObjTollGate.Description, DbType.String);
                paramCol.Add(dbParameter);
                // The two flags go in as booleans and are read back from the MandatoryToPass and
                // ACTIVE_FLAG columns, so the returned entity shows what the database stored, not
                // what was sent.
                dbParameter = new DBParameter("@MandatoryToPass", ObjTollGate.MandatoryToPass, DbType.Boolean);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@IsActive", ObjTollGate.IsActive, DbType.Boolean);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyLearningTollGate]", paramCol, CommandType.StoredProcedure));
                List<ClsLearningTollGate> list = new List<ClsLearningTollGate>();
                if (dt != null && dt.Rows.Count != 0)
                {
                    // Field<long> and Field<bool> throw InvalidCastException on a DBNull cell, so
                    // Ref_TollGate_ID, MandatoryToPass and ACTIVE_FLAG must be non-null in every
                    // returned row; the string columns may be null. DomainID is not mapped back
                    // and keeps its default value.
                    IList<ClsLearningTollGate> objTollGate = dt.AsEnumerable().Select(row => new ClsLearningTollGate
                    {
                        TollGateID = row.Field<long>("Ref_TollGate_ID"),
                        TollGateName = row.Field<string>("TollGateName"),
                        Description = row.Field<string>("TollGateDescription"),
                        MandatoryToPass = row.Field<bool>("MandatoryToPass"),
                        IsActive = row.Field<bool>("ACTIVE_FLAG"),
                        Response = row.Field<string>("Response"),
                    }).ToList();
                    list.AddRange(objTollGate);
                }
                return list;
            }
            catch
            {
                // Rethrows the exception unchanged with its original stack trace; the catch adds
                // no handling.
                throw;
            }
        }
        #endregion Manage Learning Path Tollgate

        #region Manage Learning Path Objects 
        /// <summary>
        /// Sends one action on learning objects to the procedure that matches ObjectType, passing
        /// DomainID, the ObjectIDs string, the Action text and the user code. It returns the
        /// procedure's rows as ClsManageLearningObjects. Each row's Name column is written into
        /// ObjectIDs, so in the result that field carries a name, not the ids that were sent.
        /// </summary>
        public async Task<List<ClsManageLearningObjects>> ManageLearningOnjects(string UserCode, ClsManageLearningObjects ObjLearningObject)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbParameter = new DBParameter("@DomainID", ObjLearningObject.DomainID, DbType.Int64);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@ObjectIDs", ObjLearningObject.ObjectIDs, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Action", ObjLearningObject.Action, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // Stays null when ObjectType matches none of the ten names. The check below then
                // returns an empty list without any database call.
                DataTable dt = null;

                // Matching uses exact, case-sensitive string equality, so "milestone" or
                // "Milestone " falls through every branch. Every branch passes the same parameter
                // collection; only the procedure name differs.
                if (ObjLearningObject.ObjectType == "Milestone")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningMilestone]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "LearningInfo")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningInfo]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "ScoreCard")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningScoreCard]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "Attendance")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningAttendance]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "Feedback")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningFeedback]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "Remark")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningRemark]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "Status")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningStatus]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "Stage")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningStage]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "ScoringModel")
                {
                    dt = objDBHelper.ExecuteDataTable("[API].[ManageLearningScoringModel]", paramCol, CommandType.StoredProcedure);
                }
                else if (ObjLearningObject.ObjectType == "TollGate")
                {
                    // Only this branch is wrapped in Task.Run. The other nine call
                    // ExecuteDataTable directly on the calling thread, so for them the method
                    // finishes synchronously despite its async signature.
                    dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ManageLearningTollGate]", paramCol, CommandType.StoredProcedure));
                }

                List<ClsManageLearningObjects> list = new List<ClsManageLearningObjects>();
                // Each returned row becomes one entity; a null table or a table with no rows gives
                // an empty list.
                if (dt != null && dt.Rows.Count != 0)
                {
                    IList<ClsManageLearningObjects> objLearningObjects = dt.AsEnumerable().Select(row => new ClsManageLearningObjects
                    {
                        ObjectIDs = row.Field<string>("Name"),
                        Response = row.Field<string>("Response"),
                    }).ToList();
                    list.AddRange(objLearningObjects);
                }
                return list;
            }
            catch
            {
                throw;
            }
        }
        #endregion Manage Learning Path Objects

        #region Assessment Driven learning path
        /// <summary>
        /// Saves an assessment-driven learning path and its steps in order, and reports the outcome
        /// as a response code, plus the drawn question list for random paths. The header call
        /// returns the path identifier ID. A zero ID skips all step work and ends in
        /// LEARNINGPATHNAMEALREADYEXISTS. creationStrategy must be non-null, because it is
        /// upper-cased without a check further down.
        /// </summary>
        public async Task<ClsLearningPathResponse> AssessmentDrivenLearningPath(string UserCode, ClsAssessmentLearningPath ObjLearningPath)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Ref_LP_ID", ObjLearningPath.id, DbType.Int64);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@LPName", ObjLearningPath.name, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@LearningPathType", ObjLearningPath.learningPathType, DbType.String);
                paramCol.Add(dbParameter);
                // There are two strategy fields. creationStrategy goes in as @QuestionsStrategy
                // and later chooses between fixed and random question handling. lpCreationStrategy
                // goes in as @CreationStrategy and later controls how many passes the steps loop
                // makes.
                dbParameter = new DBParameter("@QuestionsStrategy", ObjLearningPath.creationStrategy, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Description", ObjLearningPath.description, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@ImagePath", ObjLearningPath.imagePath, DbType.String);
                paramCol.Add(dbParameter);
                // The expiry date is passed as a string, unparsed, in whatever format the client
                // supplied.
                dbParameter = new DBParameter("@ExpiryDate", ObjLearningPath.expiryDate, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@IsCertificate", ObjLearningPath.isCertificate, DbType.Boolean);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@IsDirectLaunch", ObjLearningPath.isDirectLaunch, DbType.Boolean);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@CreationStrategy", ObjLearningPath.lpCreationStrategy, DbType.String);
                paramCol.Add(dbParameter);
                dbParameter = new DBParameter("@Search_Keywords", ObjLearningPath.keywords, DbType.String);
                paramCol.Add(dbParameter);

                ClsLearningPathResponse ObjResponse = new ClsLearningPathResponse();
                List<ClsStepsQuestionList> QuestionList = new List<ClsStepsQuestionList>();

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                object Ref_LP_ID = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentDrivenLearningPath]", paramCol, CommandType.StoredProcedure));
                // Convert.ToInt64 maps a null scalar to 0, which every later check treats as a
                // failed header save.
                long ID = Convert.ToInt64(Ref_LP_ID);
                if (ID != 0)
                {
                    // Runs noOfSteps passes when lpCreationStrategy is exactly "GLOBAL", saving
                    // every assessment once per pass. For any other value, the first pass sets j
                    // to noOfSteps, so the body runs once. Example: noOfSteps 3 with two
                    // assessments gives six step calls under GLOBAL and two otherwise. A noOfSteps
                    // of 0 or less saves no steps in either case.
                    for (int j = 0; j < ObjLearningPath.noOfSteps; j++)
                    {
                        if (ObjLearningPath.lpCreationStrategy != "GLOBAL")
                        {
                            j = ObjLearningPath.noOfSteps;
                        }
                        ObjLearningPath.assessment.ForEach(assessment =>
                        {
                            // Each lambda builds its own collection that shadows the outer
                            // paramCol, so step parameters never mix with the header parameters.
                            // The new path ID, not the incoming id, links the step to its path.
                            DBParameterCollection paramCol = new DBParameterCollection();
                            DBParameter dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Ref_LP_ID", ID, DbType.Int64);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@LearningPath", ObjLearningPath.name, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@AssessmentID", assessment.assessID, DbType.Int64);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Ref_Topic_ID", assessment.topicID, DbType.Int64);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Condition", assessment.condition, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@ImagePath", assessment.imagePath, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@ImageName", assessment.imageName, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Description", assessment.description, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@NoOfQuestions", assessment.noOfQuestions, DbType.Int32);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@ScoreDisplayType", assessment.scoreDisplayType, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@PassignScore", assessment.passignScore, DbType.Int32);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@Duration", assessment.duration, DbType.Int32);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@NoOfAttempt", assessment.noOfAttempt, DbType.Int32);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@IsPreview", assessment.isPreview, DbType.Boolean);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@IsShowReport", assessment.isShowReport, DbType.Boolean);
                            paramCol.Add(dbParameter);
                            // The report text arrives URL-encoded and is decoded before it is
                            // stored. UrlDecode also turns '+' into a space, so a literal plus
                            // must be sent as %2B.
                            dbParameter = new DBParameter("@Report", HttpUtility.UrlDecode(assessment.report), DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@IsRepeatAllowed", assessment.isRepeatAllowed, DbType.Boolean);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@PassFeedback", assessment.passFeedback, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@FailFeedback", assessment.failFeedback, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@QuestionBankName", assessment.questionBankName, DbType.String);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@IsCertificate", assessment.isCertificate, DbType.Boolean);
                            paramCol.Add(dbParameter);
                            dbParameter = new DBParameter("@IsCompetencyBasedQuestion", assessment.isCompetencyBasedQuestion, DbType.Boolean);
                            paramCol.Add(dbParameter);

                            // The returned step identifier gates the child rows. A value of zero
                            // or less skips this assessment's questions or configuration, and the
                            // loop goes on with the next assessment.
                            long AssessmentID = Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyStepForAssessDrivenLearningPath]", paramCol, CommandType.StoredProcedure));

                            if (AssessmentID > 0)
                            {
                                // Any strategy other than RANDOM (compared case-insensitively)
                                // stores the chosen questions. RANDOM stores selection rules
                                // instead, and only RANDOM paths are validated afterwards.
                                if (ObjLearningPath.creationStrategy.ToUpper() != "RANDOM")
                                {
                                    // Makes one AddModifyAssessmentQuestions call per question,
                                    // linked to the step identifier rather than the client's
                                    // assessID. The scalar result is ignored.
                                    assessment.questions.ForEach(questions =>
                                    {
                                        DBParameterCollection paramCol = new DBParameterCollection();
                                        DBParameter dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                                        paramCol.Add(dbParameter);
                                        dbParameter = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                                        paramCol.Add(dbParameter);
                                        dbParameter = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                                        paramCol.Add(dbParameter);
                                        dbParameter = new DBParameter("@QuestionsID", questions.questionsID, DbType.Int64);
                                        paramCol.Add(dbParameter);

                                        objDBHelper.ExecuteScalar("[API].[AddModifyAssessmentQuestions]", paramCol, CommandType.StoredProcedure);
                                    });
                                }
                                else
                                {
                                    // Each config entry fans out into one category row per
                                    // category and one complexity row per complexity, and every
                                    // row repeats its parent's selection, condition and
                                    // leftCondition. Example: a config with two categories and
                                    // three complexities makes five procedure calls.
                                    assessment.assessmentConfig.ForEach(assessmentConfig =>
                                    {
                                        assessmentConfig.category.ForEach(category =>
                                        {
                                            DBParameterCollection paramCol = new DBParameterCollection();
                                            DBParameter dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@CategoryID", category.categoryID, DbType.Int64);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@Selection", assessmentConfig.selection, DbType.Int32);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@Condition", assessmentConfig.condition, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@LeftCondition", assessmentConfig.leftCondition, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@QuestionBankName", category.questionBankName, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@NoOfQuestions", category.noOfQuestions, DbType.Int32);
                                            paramCol.Add(dbParameter);

                                            objDBHelper.ExecuteScalar("[API].[AddAssessmentCategoryConfiguration]", paramCol, CommandType.StoredProcedure);
                                        });
                                        // Complexity rows are written after all category rows of
                                        // the same config, each with its own bank name and
                                        // question count.
                                        assessmentConfig.complexity.ForEach(complexity =>
                                        {
                                            DBParameterCollection paramCol = new DBParameterCollection();
                                            DBParameter dbParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@AssessmentID", AssessmentID, DbType.Int64);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@ComplexityID", complexity.complexityID, DbType.Int64);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@Selection", assessmentConfig.selection, DbType.Int32);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@Condition", assessmentConfig.condition, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@LeftCondition", assessmentConfig.leftCondition, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@QuestionBankName", complexity.questionBankName, DbType.String);
                                            paramCol.Add(dbParameter);
                                            dbParameter = new DBParameter("@NoOfQuestions", complexity.noOfQuestions, DbType.Int32);
                                            paramCol.Add(dbParameter);

                                            objDBHelper.ExecuteScalar("[API].[AddAssessmentComplexityConfiguration]", paramCol, CommandType.StoredProcedure);
                                        });
                                    });
                                }
                            }
                        });
                    }
                }

                // Validation runs only for RANDOM paths whose header was saved. The validation
                // procedure returns question rows, and the Response column of its first row
                // decides between success and INSUFFICIENTQUESTIONS.
                if (ObjLearningPath.creationStrategy.ToUpper() == "RANDOM" && ID != 0)
                {
                    DBParameterCollection validateParamCol = new DBParameterCollection();
                    DBParameter validateParameter = new DBParameter("@Ref_LP_ID", ID, DbType.Int64);
                    validateParamCol.Add(validateParameter);
                    validateParameter = new DBParameter("@Ref_Domain_ID", ObjLearningPath.domainID, DbType.Int64);
                    validateParamCol.Add(validateParameter);
                    validateParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                    validateParamCol.Add(validateParameter);

                    DataSet ds = objDBHelper.ExecuteDataSet("[API].[ValidateAssessmentDrivenLearningPath]", validateParamCol, CommandType.StoredProcedure);
                    // ds.Tables[0] assumes the DataSet holds at least one table. If that table is
                    // empty, Response stays unset and QuestionList stays null, so the fallback
                    // below reports success for the header alone.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        IList<ClsStepsQuestionList> objQuestions = ds.Tables[0].AsEnumerable().Select(row => new ClsStepsQuestionList
                        {
                            Step = row.Field<string>("Step"),
                            Question = row.Field<string>("Question_Title"),
                            Category = row.Field<string>("Category_Name"),
                            Complexity = row.Field<string>("ComplexityName"),
                        }).ToList();
                        QuestionList.AddRange(objQuestions);

                        // An existing path has a positive incoming id. A new path has id 0 and a
                        // positive returned ID. A negative incoming id matches neither branch and
                        // leaves Response for the fallback.
                        if (ObjLearningPath.id > 0 && ID != 0)
                        {
                            // Only the first row's Response is read, upper-cased, so every row is
                            // taken to carry the same verdict. Anything other than AVAILABLE,
                            // including an empty or DBNull value, becomes INSUFFICIENTQUESTIONS.
                            if (ds.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
                            {
                                ObjResponse.Response = "LEARNINGPATHMODIFIED";
                            }
                            else
                            {
                                ObjResponse.Response = "INSUFFICIENTQUESTIONS";
                            }
                        }
                        else if (ObjLearningPath.id == 0 && ID > 0)
                        {
                            if (ds.Tables[0].Rows[0]["Response"].ToString().ToUpper() == "AVAILABLE")
                            {
                                ObjResponse.Response = "LEARNINGPATHADDED";
                            }
                            else
                            {
                                ObjResponse.Response = "INSUFFICIENTQUESTIONS";
                            }
                        }
                        // The question list is attached for both verdicts.
                        ObjResponse.QuestionList = QuestionList;
                    }
                }

                // Handles fixed-question paths and random paths whose validation returned no rows.
                // Traces: id 5 and ID 5 give LEARNINGPATHMODIFIED; id 5 and ID -3 also give
                // MODIFIED; id 0 and ID 12 give LEARNINGPATHADDED. ID 0, or id -1 with any ID,
                // falls to LEARNINGPATHNAMEALREADYEXISTS.
                if (ObjResponse.Response == "" || ObjResponse.Response == null)
                {
                    if (ObjLearningPath.id > 0 && ID != 0)
                    {
                        ObjResponse.Response = "LEARNINGPATHMODIFIED";
                    }
                    else if (ObjLearningPath.id == 0 && ID > 0)
                    {
                        ObjResponse.Response = "LEARNINGPATHADDED";
                    }
                    else
                    {
                        ObjResponse.Response = "LEARNINGPATHNAMEALREADYEXISTS";
                    }
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure from a procedure call or a row read is rethrown to the caller.
                // Procedure calls that already ran are not reversed by this handler.
                throw ex;
            }
        }
        #endregion
    }
}
