/*
 * Builds stored-procedure calls for the camera-capture part of assessment administration and
 * shapes what they return for the caller. Each method fills a DBParameterCollection and creates an
 * MSSqlDBHelper from the shared _configuration. It runs the helper's synchronous call through
 * Task.Run and turns the result into a string. Capture details come back as JSON, and a status
 * update comes back as the procedure's scalar reply. The admin review method reads a multi-table
 * DataSet and nests its tables into one ClsAssessmentDetails graph. It then serializes that graph
 * and passes it to ClsEncryption, so callers get encrypted text rather than plain JSON.
 */
using Microsoft.Extensions.Configuration;
using StackExchange.Redis;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Assessment;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {

        /// <summary>
        /// Gets the camera-capture rows for one attempt of one user in one domain. The DataTable is
        /// returned as JSON, or an empty string when the helper gives back no table.
        /// </summary>
        public async Task<string> GetUserAssessmentCameraCaptureDetails(string UserCode, long DomainID, long AttemptLogID)
        {
            try
            {
                // Three inputs are sent as typed parameters: the domain and attempt log IDs as
                // Int64 and the user code as a string.
                DBParameterCollection paramCol = new();
                DBParameter param = new("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new("@Ref_AttemptLog_ID", AttemptLogID, DbType.Int64);
                paramCol.Add(param);
                param = new("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // A new helper is built on each call from the injected configuration, so calls
                // share no helper state.
                MSSqlDBHelper objDBHelper = new(_configuration);
                // ExecuteDataTable is synchronous; Task.Run moves it to a thread-pool thread so
                // the awaiting caller's thread is not blocked during the database round trip.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserAssessmentCameraCaptureDetails]", paramCol, CommandType.StoredProcedure));
                // Newtonsoft serializes a DataTable as a JSON array with one object per row, keyed
                // by column name, so an empty result set gives an array rather than the empty
                // string below.
                if (Result != null)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
                }
                // Only a null DataTable reaches this line; callers must treat an empty string as
                // "no data" rather than as JSON.
                return "";
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Records a capture review decision for one attempt. Domain, attempt, flag IDs, status and
        /// remark come from ObjCaptureStatus, and the acting user comes from UserCode. The
        /// procedure's scalar reply is returned as text.
        /// </summary>
        public async Task<string> SetUserCameraCaptureStatus(string UserCode, ClsUserCaptureStatus ObjCaptureStatus)
        {
            try
            {
                // ObjCaptureStatus is dereferenced straight away, so a null argument fails here
                // before any database work.
                DBParameterCollection paramCol = new();
                DBParameter param = new("@Ref_Domain_ID", ObjCaptureStatus.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new("@AttemptID", ObjCaptureStatus.AttemptID, DbType.Int64);
                paramCol.Add(param);
                // FlagIDs is passed on as a single string, so any list format inside it is read by
                // the stored procedure and not by this method.
                param = new("@FlagIDs", ObjCaptureStatus.FlagIDs, DbType.String);
                paramCol.Add(param);
                param = new("@Status", ObjCaptureStatus.Status, DbType.String);
                paramCol.Add(param);
                param = new("@Remark", ObjCaptureStatus.Remark, DbType.String);
                paramCol.Add(param);
                param = new("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new(_configuration);
                // ExecuteScalar yields only the first column of the first row the procedure
                // returns; any further rows or columns are dropped.
                var Result = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[SetUserCameraCaptureStatus]", paramCol, CommandType.StoredProcedure));
                // Convert.ToString turns whatever scalar came back (a number, a message or a null)
                // into the string sent to the caller.
                return Convert.ToString(Result);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Loads an assessment with its configuration, questions, options and answers for admin
        /// review. It then returns the whole structure as encrypted JSON. ViewType is passed to the
        /// procedure and is not read here.
        /// </summary>
        public async Task<string?> GetAssessmentQuestionOptionForAdminReview(long DomainID, string UserCode, long AssestmentID, string ViewType)
        {
            // Unlike the methods above, this one has no try/catch, so database and mapping
            // exceptions reach the caller directly.
            DBParameterCollection paramCol = new();
            DBParameter param = new("@DomainID", DomainID, DbType.Int64);
            paramCol.Add(param);
            param = new("@AssestmentID", AssestmentID, DbType.Int64);
            paramCol.Add(param);
            param = new("@ViewType", ViewType, DbType.String);
            paramCol.Add(param);
            param = new("@UserCode", UserCode, DbType.String);
            paramCol.Add(param);

            // Only the first 16 characters of this string are used as the key at the encryption
            // step. A string shorter than 16 characters would make the range slice throw.
            var EncyptKey = "ENCRYPTION_KEY_PLACEHOLDER";
            string? Response = "";
            // Starting with an empty instance means that when the table check below fails, an
            // empty ClsAssessmentDetails is still serialized and encrypted, rather than nothing
            // being returned.
            ClsAssessmentDetails? result = new ClsAssessmentDetails();

            MSSqlDBHelper objDBHelper = new(_configuration);
            // The procedure's result sets are read by position. Table 0 is the assessment, 1 the
            // config, 2 the attempt history, 3 the questions, 4 the attachments, 5 the question
            // types, 6 the options, 7 the answers and 8 the categories.
            var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetAssessmentQuestionOptionForAdminReview]", paramCol, CommandType.StoredProcedure));

            // Mapping runs only when the assessment, config, question and option tables each hold
            // at least one row. Attachments, question types, answers, categories and attempt
            // history may be empty and then simply give empty lists.
            if ((Result != null && Result.Tables.Count > 1) && Result.Tables[0].Rows.Count > 0 && Result.Tables[1].Rows.Count > 0 && Result.Tables[3].Rows.Count > 0 && Result.Tables[6].Rows.Count > 0)
            {
                // Every assessment row is projected, but ToList()[0] keeps only the first, so one
                // assessment per call is assumed. Field<T> throws on DBNull for value types such
                // as long, int and bool, so those columns must not be null.
                result = (from AssessmentRow in Result.Tables[0].AsEnumerable()
                          select new ClsAssessmentDetails()
                          {
                              id = AssessmentRow.Field<long>("Ref_Assestment_ID"),
                              name = AssessmentRow.Field<string>("Assessment_Name"),
                              IsCertificate = AssessmentRow.Field<Boolean>("IsCertificate"),
                              description = AssessmentRow.Field<string>("Assessment_Description"),
                              config = (from Config in Result.Tables[1].AsEnumerable()
                                        select new ClsAssessmentConfig()
                                        {
                                            // The config is built from each row of table 1, and
                                            // ToList()[0] keeps the first, so extra config rows
                                            // are ignored. The guard above makes sure at least one
                                            // exists.
                                            duration = Config.Field<int>("duration"),
                                            pageSize = Config.Field<int>("pageSize"),
                                            passingScore = Config.Field<string>("passingScore"),
                                            totalScore = Config.Field<int>("totalScore"),
                                            allowBack = Config.Field<bool>("allowBack"),
                                            allowReview = Config.Field<bool>("allowReview"),
                                            autoMove = Config.Field<bool>("autoMove"),
                                            requiredAll = Config.Field<bool>("requiredAll"),
                                            shuffleQuestions = Config.Field<bool>("shuffleQuestions"),
                                            shuffleOptions = Config.Field<bool>("shuffleOptions"),
                                            showClock = Config.Field<bool>("showClock"),
                                            showPager = Config.Field<bool>("showPager"),
                                            assessmentActive = Config.Field<bool>("assessmentActive"),
                                            template = Config.Field<string>("template"),
                                            isShowReport = Config.Field<bool>("IsShowReport"),
                                            displayShowReport = Config.Field<string>("DisplayShowReport"),
                                            scoreDisplayType = Config.Field<string>("scoreDisplayType"),
                                            scoreCalculationType = Config.Field<string>("scoreCalculationType"),
                                            assessmentPassFeedBack = Config.Field<string>("assessmentPassFeedBack"),
                                            assessmentFailFeedBack = Config.Field<string>("assessmentFailFeedBack"),
                                            assessmenttype = Config.Field<string>("assessmenttype"),
                                            displayResultType = Config.Field<string>("DisplayResultType"),
                                            resultDateAndTime = Config.Field<string>("ResultDateAndTime"),
                                            assessmentQuestiontime = Config.Field<long>("assessmentQuestiontime"),
                                            TimeBaseAssessment = Config.Field<string>("TimeBaseAssessment"),
                                            IsResume = Config.Field<bool>("IsResume"),
                                            LinearMode = Config.Field<bool>("LinearMode"),
                                            skipQuestions = Config.Field<bool>("SkipQuestions"),
                                            categoryGrouping = Config.Field<bool>("CategoryGrouping"),
                                            showCategory = Config.Field<bool>("ShowCategory"),
                                            showComplexity = Config.Field<bool>("ShowComplexity"),
                                            showCategoryCutOff = Config.Field<bool>("ShowCategoryCutOff"),
                                            cameraEnable = Config.Field<bool>("CameraEnable"),
                                            captureContinuous = Config.Field<bool>("CaptureContinuous"),
                                            captureType = Config.Field<string>("CaptureType"),
                                            captureTiming = Config.Field<int>("CaptureTiming"),
                                            imageCaptureInterval = Config.Field<int>("ImageCaptureInterval"),
                                            videoCaptureInterval = Config.Field<int>("VideoCaptureInterval"),
                                            resolutionValue = Config.Field<int>("ResolutionValue"),
                                            isMailSend = Config.Field<bool>("IsMailSend"),
                                            instruction = Config.Field<string>("Instruction"),
                                            categories = (from Category in Result.Tables[8].AsEnumerable()
                                                          select new ClsCategoryAndComplexity()
                                                          {
                                                              // Categories from table 8 are attached to the config
                                                              // without any filter, so every row becomes part of
                                                              // this assessment's category and complexity list.
                                                              id = Category.Field<long>("ID"),
                                                              name = Category.Field<string>("Name"),
                                                              sequence = Category.Field<int>("sequence"),
                                                              cutOff = Category.Field<int>("CutOff"),
                                                              categoryOrComplexity = Category.Field<string>("CategoryOrComplexity")
                                                          }).ToList(),
                                            attemptHistory = (from Attempt in Result.Tables[2].AsEnumerable()
                                                              select new ClsAssessmentAttemptHistory()
                                                              {
                                                                  // Attempt history from table 2 is also attached to
                                                                  // the config unfiltered, so the procedure alone
                                                                  // decides which attempts belong to this user and
                                                                  // assessment.
                                                                  attemptId = Attempt.Field<long>("Ref_UserAssAttLog_ID"),
                                                                  score = Attempt.Field<string>("Assesment_Mark"),
                                                                  Lock = Attempt.Field<bool>("Assesment_Lock"),
                                                                  attempt = Attempt.Field<int>("AssesmentAttempt"),
                                                                  status = Attempt.Field<string>("Assesment_Status")
                                                              }).ToList()
                                        }).ToList()[0],
                              questions = (from Questions in Result.Tables[3].AsEnumerable()
                                           select new ClsAssessmentQuestions()
                                           {
                                               // Each row of table 3 becomes one question. The
                                               // child tables below are joined to it by matching
                                               // Ref_QuestionBank_ID, so the ID must be non-null
                                               // and consistent across the tables.
                                               id = Questions.Field<long>("Ref_QuestionBank_ID"),
                                               questionTypeId = Questions.Field<long>("Ref_AssQuestionType_ID"),
                                               categoryId = Questions.Field<long>("Ref_AssCategory_ID"),
                                               complexityId = Questions.Field<long>("Ref_Complexity_ID"),
                                               name = Questions.Field<string>("Question_Title"),
                                               questionimage = Questions.Field<string>("Question_Image"),
                                               description = Questions.Field<string>("Question_Description"),
                                               instruction = Questions.Field<string>("Question_Instruction"),
                                               questionWPM = Questions.Field<int>("WPM"),
                                               questionAccuracy = Questions.Field<int>("Accuracy"),
                                               noOfOptions = Questions.Field<int>("Noof_Options"),
                                               noOfRightOptions = Questions.Field<int>("NoofRight_Options"),
                                               shuffleOptions = Questions.Field<bool>("Randomize_Options"),
                                               score = Questions.Field<int>("Question_Marks"),
                                               columnType = Questions.Field<string>("columnType"),
                                               Question_minLength = Questions.Field<int>("Question_minLength"),
                                               Question_maxLength = Questions.Field<int>("Question_maxLength"),
                                               Question_time = Questions.Field<int>("Question_time"),
                                               IsAllowDownload = Questions.Field<bool>("IsAllowDownload"),
                                               questionAttachName = Questions.Field<string>("AttachmentName"),
                                               correctlyAnsweredFeedback = Questions.Field<string>("Correctly_Answered_Feedback"),
                                               incorrectlyAnsweredFeedback = Questions.Field<string>("Incorrectly_Answered_Feedback"),
                                               attachment = (from Attachment in Result.Tables[4].AsEnumerable()
                                                             where Attachment.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID")  //for Attachment
                                                             select new ClsAssessmentQuestionAttachment()
                                                             {
                                                                 // A question with no matching attachment rows gets
                                                                 // an empty list, not null.
                                                                 qid = Attachment.Field<long>("Ref_QuestionBank_ID"),
                                                                 attachment = Attachment.Field<string>("Attachment"),
                                                                 attachmentTitle = Attachment.Field<string>("Attachment_Title")
                                                             }).ToList(),
                                               questionType = (from questionType in Result.Tables[5].AsEnumerable()
                                                               where questionType.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID")//for QuestionType
                                                               select new ClsAssessmentQuestionType()
                                                               {
                                                                   // Question types are matched per question, so a
                                                                   // question can carry several type entries if table 5
                                                                   // repeats its ID.
                                                                   qid = questionType.Field<long>("Ref_QuestionBank_ID"),
                                                                   id = questionType.Field<long>("Ref_AssQuestionType_ID"),
                                                                   name = questionType.Field<string>("QuestionType_Name"),
                                                                   answerType = questionType.Field<string>("Answer_Type")
                                                               }).ToList(),
                                               options = (from options in Result.Tables[6].AsEnumerable()
                                                          where options.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID") //for Options
                                                          select new ClsAssessmentOptions()
                                                          {
                                                              // Options are matched to their question by
                                                              // Ref_QuestionBank_ID. Each option row keeps its own
                                                              // isAnswer flag next to the nested answer list.
                                                              id = options.Field<long>("Ref_AssQOption_ID"),
                                                              questionId = options.Field<long>("Ref_QuestionBank_ID"),
                                                              name = options.Field<string>("Question_Option"),
                                                              isLeft = options.Field<Boolean>("isLeft"),
                                                              imgUrl = options.Field<string>("imgUrl"),
                                                              isAnswer = options.Field<Boolean>("isAnswer"),
                                                              IsAllowDownload = options.Field<bool>("IsAllowDownload"),
                                                              optionAttachName = options.Field<string>("AttachmentName"),
                                                              optionsFeedback = options.Field<string>("OptionsFeedback"),
                                                              answerList = (from answerList in Result.Tables[7].AsEnumerable()
                                                                            where answerList.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID") //for answer
                                                                            select new ClsAssessmentAnswer()
                                                                            {
                                                                                // Answers are filtered by question ID only, not by
                                                                                // option ID, so every option of a question carries
                                                                                // the same full list of right option IDs. For
                                                                                // example, with options 11 and 12 and answer rows 11
                                                                                // and 12, both options hold [11, 12].
                                                                                rightOptionId = answerList.Field<long>("Ref_AssQOption_ID")
                                                                            }).ToList()
                                                          }).ToList()
                                           }).ToList()
                          }).ToList()[0];
            }

            // result is set either to the initial empty instance or to the mapped first
            // assessment, so in both cases this branch serializes and encrypts it.
            if (result != null)
            {
                // The object graph is serialized with Newtonsoft, and the resulting JSON text is
                // encrypted by ClsEncryption.JSEncryptStringToBytes using the 16-character key
                // slice. Its output is what the caller receives.
                Response = ClsEncryption.JSEncryptStringToBytes(Newtonsoft.Json.JsonConvert.SerializeObject(result), EncyptKey[..16]);
            }
            else
            {
                Response = "";
            }
            // The caller gets ciphertext in every path that reaches here, even when the result
            // sets were empty and only the bare ClsAssessmentDetails was serialized.
            return Response;
        }
    }
}
