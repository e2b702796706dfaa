/*
 * Reads and writes assessment review data through stored procedures. Each method builds a
 * DBParameterCollection, creates a new MSSqlDBHelper from the class's configuration, and runs the
 * procedure on a thread-pool task through Task.Run. The two read methods turn a multi-table
 * DataSet into nested entity lists by matching key columns between tables. The two write methods
 * send a reviewer's per-question score or final score and return the helper's result as a string.
 * No state is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.DataHelper.DataHelper;
using SqlHelper = Galravia.API.DataHelper.DataHelper.MSSqlDBHelper;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {

        /// <summary>
        /// Loads the attempts a user made on an assessment for a reviewer, each with its questions,
        /// attachments, question types, options and answer keys. Returns an empty list when the
        /// procedure gives nothing usable, and passes any database or mapping error on to the
        /// caller.
        /// </summary>
        public async Task<List<ClsUserAssessmentAttemptHistory>> GetUserAssessmentQuestionOptionForReview(long DomainID, string UserCode, long UserID, long AssestmentID)
        {
            try
            {
                // One DBParameter variable is reused, and each new instance is added before the
                // next is built, so the collection ends up with four distinct parameters. Their
                // names have to match the ones the procedure declares.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter;

                objDBParameter = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@AssestmentID", AssestmentID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserID", UserID, DbType.Int64);
                paramCol.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                // A fresh helper is created for each call from the configuration, so no connection
                // object is shared between these methods.
                SqlHelper objDBHelper = new SqlHelper(_configuration);

                // Task.Run moves the synchronous ExecuteDataSet onto the thread pool, so the
                // caller's await does not block a thread on the database round trip.
                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAssessmentQuestionOptionForReview]", paramCol, CommandType.StoredProcedure));
                var Result = ds;

                // Stays empty unless the guard below passes, so callers get an empty list rather
                // than null.
                var reviewAttemptResult = new List<ClsUserAssessmentAttemptHistory>();

                // Tables 0, 1, 3 and 4 must have rows. Tables 2 and 5 may be empty, which just
                // gives empty attachment and answer lists. If any required table is empty, the
                // empty list is returned.
                if (Result != null && Result.Tables.Count > 1
                    && Result.Tables[0].Rows.Count > 0 && Result.Tables[1].Rows.Count > 0 
                    && Result.Tables[3].Rows.Count > 0  && Result.Tables[4].Rows.Count > 0)
                {

                     // Builds a tree by matching keys. Each table 0 row is an attempt, and its
                     // questions are the table 1 rows with the same Ref_UserAssAttLog_ID. For each
                     // question, attachments (table 2) and types (table 3) match on
                     // Ref_QuestionBank_ID, and options (table 4) match on both question and
                     // attempt ids. For example, attempt 7 gets only the table 1 rows whose
                     // attempt id is 7, and its question 11 gets no options logged under another
                     // attempt.
                     var reviewAttempt = Result.Tables[0].AsEnumerable()
                    .Select(AssessmentRow => new ClsUserAssessmentAttemptHistory
                    {
                        attemptId = AssessmentRow.Field<long>("Ref_UserAssAttLog_ID"),
                        name = AssessmentRow.Field<string>("Assessment_Name"),
                        attemptLock = AssessmentRow.Field<bool>("AssesmentLock"),
                        attempt = AssessmentRow.Field<int>("AssesmentAttempt"),
                        score = AssessmentRow.Field<string>("AssesmentMark"),
                        status = AssessmentRow.Field<string>("AssesmentStatus"),
                        reviewStatus = AssessmentRow.Field<string>("ReviewStatus"),
                        reviewDate = AssessmentRow.Field<string>("ReviewDate"),
                        questions = Result.Tables[1].AsEnumerable()
                    .Where(x => x.Field<long>("Ref_UserAssAttLog_ID") == AssessmentRow.Field<long>("Ref_UserAssAttLog_ID"))
                    .Select(Questions => new ClsUserAssessmentQuestions
                    {
                        id = Questions.Field<long>("Ref_QuestionBank_ID"),
                        questionTypeId = Questions.Field<long>("Ref_AssQuestionType_ID"),
                        name= Questions.Field<string>("Question_Title"),
                        questionimage =  Questions.Field<string>("Question_Image"),
                        description =Questions.Field<string>("Question_Description"),
                        instruction = Questions.Field<string>("Question_Instruction"),
                        noOfOptions = Questions.Field<int>("Noof_Options"),
                        noOfRightOptions = Questions.Field<int>("NoofRight_Options"),
                        shuffleOptions = Questions.Field<bool>("Randomize_Options"),
                        score = Questions.Field<int>("Question_Marks"),
                        columnType = Questions.Field<string>("columnType"),
                        Question_time = Questions.Field<int>("Question_time"),
                        Question_maxLength = Questions.Field<int>("Question_maxLength"),
                        Question_minLength = Questions.Field<int>("Question_minLength"),
                        reviewerScore = Questions.Field<string>("ReviewerScore"),
                        attachment = Result.Tables[2].AsEnumerable()
                    .Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID"))
                    .Select(questionType => new ClsUserAssessmentQuestionAttachment
                    {
                        qid = questionType.Field<long>("Ref_QuestionBank_ID"),
                        attachment = questionType.Field<string>("Attachment"),
                        attachmentTitle = questionType.Field<string>("Attachment_Title")
                    }).ToList(),
                        questionType = Result.Tables[3].AsEnumerable()
                    .Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID"))
                    .Select(questionType => new ClsUserAssessmentQuestionType
                    {
                        qid = questionType.Field<long>("Ref_QuestionBank_ID"),
                        id = questionType.Field<long>("Ref_AssQuestionType_ID"),
                        name = questionType.Field<string>("QuestionType_Name"),
                        answerType = questionType.Field<string>("Answer_Type"),
                    }).ToList(),
                        options = Result.Tables[4].AsEnumerable()
                    .Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID") && x.Field<long>("Ref_UserAssAttLog_ID") == Questions.Field<long>("Ref_UserAssAttLog_ID"))
                    .Select(options => new ClsUserAssessmentOptions
                    {
                        id = options.Field<long>("Ref_AssQOption_ID"),
                        questionId = options.Field<long>("Ref_QuestionBank_ID"),
                        name = options.Field<string>("Question_Option"),
                        isLeft = options.Field<bool>("isLeft"),
                        imgUrl = options.Field<string>("imgUrl"),
                        isAnswer = options.Field<bool>("isAnswer"),
                        assessmentAnswer = options.Field<string>("Assessment_Answer"),
                        answerList = Result.Tables[5].AsEnumerable()
                            .Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID"))
                            .Select(answerList => new ClsUserAssessmentAnswer
                            {
                                rightOptionId = answerList.Field<long>("Ref_AssQOption_ID"),
                            }).ToList(),
                    }).ToList(),
                    }).ToList()
                    }).ToList();

                    // The ToList calls inside the projection have already done all the matching,
                    // so this copies finished attempts. Each option of a question gets the same
                    // answerList, built from every table 5 row for that question. A DBNull in any
                    // long, int or bool column throws during the projection, while string columns
                    // give null.
                    reviewAttemptResult.AddRange(reviewAttempt);
                    
                }
                // Holds either every attempt from table 0 or nothing at all.
                return reviewAttemptResult;

            }
            catch (Exception)
            {
                // A bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Loads one question's definition: its base row, categories, options with their
        /// match-the-following pairs, and attachments. Returns an empty list when table 0 has no
        /// rows.
        /// </summary>
        public async Task<List<ClsQuestionsAndQuestionBank>> GetQuestionDetails(string UserCode, long DomainID, long QuestionID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter;
                
                objDBParameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@QuestionID", QuestionID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                
                SqlHelper objDBHelper = new SqlHelper(_configuration);

                var ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetQuestionDetails]", paramCol, CommandType.StoredProcedure));
                var Result = ds;

                var DataResult = new List<ClsQuestionsAndQuestionBank>();

                // Only table 0 is checked for rows. The other tables are read as they come, and an
                // empty one yields an empty list.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    
                    // Each table 0 row becomes one entry. Category (table 1), options (table 2)
                    // and attachment (table 4) take every row of their tables without filtering.
                    // Only matchTheOption filters, pairing table 3 rows with their option through
                    // Ref_AssQOption_ID: an option with id 40 gets just the table 3 rows whose
                    // Ref_AssQOption_ID is 40. questionMarks and randomizeOptions are read as
                    // strings here, unlike the int and bool columns of the review query.
                    var Data = Result.Tables[0].AsEnumerable()
                    .Select(assessment => new ClsQuestionsAndQuestionBank
                    {
                        questionID = assessment.Field<long>("Ref_QuestionBank_ID"),
                        topicID = assessment.Field<long>("Ref_Topic_ID"),
                        questionBankName = assessment.Field<string>("QuestionBankName"),
                        question = assessment.Field<string>("Question_Title"),
                        questionImage = assessment.Field<string>("Question_Image"),
                        questionInstruction = assessment.Field<string>("Question_Instruction"),
                        correctAnsweredFeedback = assessment.Field<string>("Correctly_answered_feedback"),
                        inCorrectAnsweredFeedback = assessment.Field<string>("Incorrectly_answered_feedback"),
                        complexity = assessment.Field<string>("ComplexityName"),
                        questionTags = assessment.Field<string>("QuestionTags"),
                        questionMarks = assessment.Field<string>("Question_Marks"),
                        questionType = assessment.Field<string>("QuestionType_Name"),
                        mtcType = assessment.Field<string>("MtcType"),
                        questionWPM = assessment.Field<int>("WPM"),
                        questionAccuracy = assessment.Field<int>("Accuracy"),
                        randomizeOptions = assessment.Field<string>("Randomize_Options"),
                        questionMaxLength = assessment.Field<int>("Question_maxLength"),
                        questionMinLength = assessment.Field<int>("Question_minLength"),
                        questionTime = assessment.Field<int>("Question_time"),
                        alternateText = assessment.Field<string>("AlternateText"),
                        category = Result.Tables[1].AsEnumerable()
                    .Select(Category => new ClsQueCategory
                    {
                        categoryID = Category.Field<long>("Ref_AssCategory_ID"),
                    }).ToList(),
                        options = Result.Tables[2].AsEnumerable()
                    .Select(Options => new ClsOptions
                    {
                        option = Options.Field<string>("Question_Option"),
                        optionFeedback = Options.Field<string>("OptionsFeedback"),
                        optionImage = Options.Field<string>("Question_OptionImgPath"),
                        rightanswer = Options.Field<bool>("RightAnswer"),
                        isLeftOption = Options.Field<bool>("IsLeftOption"),
                        optionalternateText = Options.Field<string>("AlternateText"),
                        alternateText = Options.Field<string>("AlternateText"),
                        matchTheOption = Result.Tables[3].AsEnumerable()
                        .Where(x => x.Field<long>("Ref_AssQOption_ID") == Options.Field<long>("Ref_AssQOption_ID"))
                        .Select(rOption => new ClsMatchTheOption
                        {
                            option = rOption.Field<string>("Question_Option"),
                            optionFeedback = rOption.Field<string>("OptionsFeedback"),
                            optionImage = rOption.Field<string>("Question_OptionImgPath"),
                            rightanswer = rOption.Field<bool>("RightAnswer"),
                            optionalternateText = rOption.Field<string>("AlternateText"),
                            alternateText = rOption.Field<string>("AlternateText")
                        }).ToList()
                    }).ToList(),

                        attachment = Result.Tables[4].AsEnumerable()
                    .Select(Attachment => new ClsAttachment
                    {
                        attachmentTitle = Attachment.Field<string>("Attachment_Title"),
                        attachmentImage = Attachment.Field<string>("FilePath"),
                    }).ToList(),
                    }).ToList();

                    // All of the mapping has already run through ToList, so only finished objects
                    // are added.
                    DataResult.AddRange(Data);
                    
                }
                // Empty when table 0 had no rows.
                return DataResult;

            }
            catch (Exception ex)
            {
                // Rethrows the caught exception object; throw ex starts the stack trace again from
                // this method.
                throw ex;
            }
        }

        /// <summary>
        /// Saves a reviewer's score for one question of one attempt. On any exception it returns
        /// "0", so callers cannot tell a failure apart from a helper result of zero.
        /// </summary>
        public async Task<string> SaveReviewScore(ClsSaveAssessmentReviewData scoreData)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter;
                
                // Parameter names here are upper case, unlike those of the other procedures. Each
                // name has to match what its own procedure declares.
                objDBParameter = new DBParameter("@REF_DOMAIN_ID", scoreData.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@QUESTIONBANKID", scoreData.QuestionID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@REF_USER_ID", scoreData.Ref_User_ID, DbType.Int64);
                paramCol.Add(objDBParameter);
                // The score is sent as Decimal, so fractional marks such as 2.5 pass through
                // without rounding.
                objDBParameter = new DBParameter("@SCORE", scoreData.score, DbType.Decimal);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@ATTEMPTID", scoreData.AttemptID, DbType.Int64);
                paramCol.Add(objDBParameter);

                SqlHelper objDBHelper = new SqlHelper(_configuration);

                // The value returned by ExecuteNonQuery is converted to a string without further
                // checks.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteNonQuery("API.SaveAssessmentReviewData", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Submits the final review of an attempt through the subjective status procedure. It sends
        /// the total score, the maximum score, the reviewer and the assessment and attempt ids.
        /// Like SaveReviewScore, it turns any exception into "0".
        /// </summary>
        public async Task<string> SubmitReview(ClsSaveAssessmentFinalReviewData scoreData)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter;
                
                objDBParameter = new DBParameter("@Ref_Domain_ID", scoreData.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@UserCode", scoreData.UserCode, DbType.String);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@score", scoreData.score, DbType.Decimal);
                paramCol.Add(objDBParameter);
                // The maximum score goes alongside the earned score, so the procedure receives
                // both numbers, for example score 14 and OutOfMark 20.
                objDBParameter = new DBParameter("@OutOfMark", scoreData.OutOfscore, DbType.Decimal);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Assessment_ID", scoreData.Ref_Assessment_ID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@ReviewBy", scoreData.ReviewBy, DbType.String);
                paramCol.Add(objDBParameter);
                // The attempt id is sent as @Ref_AttemptLog_ID, while SaveReviewScore names its
                // own attempt parameter @ATTEMPTID.
                objDBParameter = new DBParameter("@Ref_AttemptLog_ID", scoreData.AttemptID, DbType.Int64);
                paramCol.Add(objDBParameter);

                SqlHelper objDBHelper = new SqlHelper(_configuration);

                // Returns the helper's ExecuteNonQuery result as text. Exceptions fall to the
                // catch below.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteNonQuery("API.SetUserAssessmentStatus_Subjective", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Empty. The methods here create their own helper on each call and release nothing through
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
