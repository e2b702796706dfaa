/*
 * Reads assessment, question, alert-log and assessment-year data through stored procedures and
 * turns each result table into a list of entity objects. It also writes an uploaded question bank
 * by building one T-SQL batch of procedure calls. Each public method creates its own MSSqlDBHelper
 * from the shared _configuration and runs the helper's synchronous call inside Task.Run so callers
 * can await it. When nothing comes back, each method returns an empty list rather than null. In
 * the upload path every text value passes through EscapeSql and marks pass through ToSqlNumber
 * before they are spliced into the script. Uploads of more than 200 questions go to one procedure
 * as a single string, while smaller ones run directly and are followed by an email-trigger
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Assessment;

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    public partial class AssessmentDataAccessLayer : IDisposable
    {



        /// <summary>
        /// Sends every filter in ObjQuizFilters plus UserCode to [API].[GetAssessmentsList] and
        /// maps each returned row to a ClsAssessmentList. A null table or a table with no rows
        /// skips the mapping, so the caller gets an empty list.
        /// </summary>
        public async Task<List<ClsAssessmentList>> GetAssessmentsList(string UserCode, ClsQuizFilters ObjQuizFilters)
        {

            try
            {


                #region declarations

                // Topic, assessment, author, category and similar ID filters are passed as
                // strings. Dates and passing-score bounds are also strings, while the duration and
                // attempt ranges are Int32 values.
                DBParameterCollection paramCol = new DBParameterCollection()
                {
                      { new DBParameter("@Ref_Domain_ID", ObjQuizFilters.DomainID, DbType.Int64)},
                      { new DBParameter("@UserCode", UserCode, DbType.String)},
                      { new DBParameter("@TopicIDs", ObjQuizFilters.TopicIDs, DbType.String)},
                      { new DBParameter("@AssessmentIDs", ObjQuizFilters.AssessmentIDs, DbType.String)},

                      { new DBParameter("@AuthorIDs", ObjQuizFilters.AuthorIDs, DbType.String)},
                      { new DBParameter("@QuestionBank", ObjQuizFilters.QuestionBank, DbType.String)},
                      { new DBParameter("@QuestionCategoryIDs", ObjQuizFilters.QuestionCategoryIDs, DbType.String)},
                      { new DBParameter("@QuestionComplexityIDs", ObjQuizFilters.QuestionComplexityIDs, DbType.String)},

                      { new DBParameter("@ScoreDisplayType", ObjQuizFilters.ScoreDisplayType, DbType.String)},
                      { new DBParameter("@MinimumPassingFrom", ObjQuizFilters.MinimumPassingFrom, DbType.String)},
                      { new DBParameter("@MinimumPassingTo", ObjQuizFilters.MinimumPassingTo, DbType.String)},
                      { new DBParameter("@Competency", ObjQuizFilters.Competency, DbType.String)},

                      { new DBParameter("@Proficiency", ObjQuizFilters.Proficiency, DbType.String)},
                      { new DBParameter("@LearningInterventionGroupIDs", ObjQuizFilters.LearningInterventionGroupIDs, DbType.String)},
                      { new DBParameter("@AssessmentLevel", ObjQuizFilters.AssessmentLevel, DbType.String)},
                      { new DBParameter("@Catalogue", ObjQuizFilters.Catalogue, DbType.String)},

                      { new DBParameter("@CertificateAvailable", ObjQuizFilters.CertificateAvailable, DbType.String)},
                      { new DBParameter("@AssessmentMandatory", ObjQuizFilters.AssessmentMandatory, DbType.String)},
                      { new DBParameter("@AssessmentStatus", ObjQuizFilters.AssessmentStatus, DbType.String)},
                      { new DBParameter("@AssessmentSequence", ObjQuizFilters.AssessmentSequence, DbType.String)},

                      { new DBParameter("@StartDate", ObjQuizFilters.StartDate, DbType.String)},
                      { new DBParameter("@EndDate", ObjQuizFilters.EndDate, DbType.String)},
                      { new DBParameter("@DurationFrom", ObjQuizFilters.DurationFrom, DbType.Int32)},
                      { new DBParameter("@DurationTo", ObjQuizFilters.DurationTo, DbType.Int32)},
                      { new DBParameter("@AttemptsFrom", ObjQuizFilters.AttemptsFrom, DbType.Int32)},
                      { new DBParameter("@AttemptsTo", ObjQuizFilters.AttemptsTo, DbType.Int32)},

                };

                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // ExecuteDataTable is synchronous, so wrapping it in Task.Run moves the blocking
                // database call onto a thread-pool thread and lets the method be awaited.
                DataTable assessmentDatatable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetAssessmentsList]", paramCol, CommandType.StoredProcedure);

                });

                List<ClsAssessmentList> ObjAssessmentList = new List<ClsAssessmentList>();

                if ((assessmentDatatable != null) && (assessmentDatatable.Rows.Count > 0))
                {


                    // Field<long>, Field<int> and Field<bool> throw when their column is null in a
                    // row, so the procedure must fill those columns, while string columns may be
                    // null. Column names must match the result exactly, including
                    // "Ref_Assestment_ID" as spelled here. A missing column makes the row lookup
                    // throw.
                    IList<ClsAssessmentList> ListObjAssessmentList = (from row in assessmentDatatable.AsEnumerable()
                                                                      select new ClsAssessmentList()
                                                                      {
                                                                          ref_Topic_ID = row.Field<long>("Ref_Topic_ID"),
                                                                          assessmentID = row.Field<long>("Ref_Assestment_ID"),
                                                                          name = row.Field<string>("Assessment_Name"),
                                                                          topicName = row.Field<string>("Topic_Name"),
                                                                          AuthorName = row.Field<string>("AuthorName"),
                                                                          scoreDisplayType = row.Field<string>("ScoreDisplay_Text"),
                                                                          noOfQuestions = row.Field<int>("NoOfQuestions"),
                                                                          masteryScore = row.Field<int>("Assessment_Mastery_Score"),
                                                                          startDateTime = row.Field<string>("Assessment_StartDateTime"),
                                                                          endDateTime = row.Field<string>("Assessment_EndDateTime"),
                                                                          duration = row.Field<int>("Assessment_Duration"),
                                                                          noOfAttempt = row.Field<int>("AssessmentLockOnAttempts"),
                                                                          isCategorize = row.Field<bool>("IsCategorize"),
                                                                          isActive = row.Field<bool>("ACTIVE_FLAG"),
                                                                          UpdatedBy = row.Field<string>("UpdatedBy"),
                                                                          UpdatedDate = row.Field<string>("UpdatedDate"),
                                                                          UpdatedTime = row.Field<string>("UpdatedTime"),
                                                                          CreatedBy = row.Field<string>("CreatedBy"),
                                                                          CreatedTime = row.Field<string>("CreatedTime"),

                                                                      }).ToList();



                    ObjAssessmentList.AddRange(ListObjAssessmentList);
                }




                return ObjAssessmentList;

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }
        /// <summary>
        /// Turns every uploaded question, with its options, match-the-option rows, categories,
        /// competencies and attachments, into one script of EXEC statements and runs it. The return
        /// value is ITWILLTAKESOMETIME for more than 200 questions. Otherwise it is QUESTIONADDED
        /// or QUESTIONMODIFIED, chosen only from the last question's ID and not from anything the
        /// database returns.
        /// </summary>
        public async Task<string> AddModifyQuestionsAndQuestionBank(string UserCode, ClsQuestionsList objQuestions)
        {
            try
            {


                #region declarations               

                // These three are overwritten by each question in turn, so after the loop they
                // hold the last question's values. With an empty question list they keep 0, 0 and
                // "". Example: questions with IDs 0 and 57 leave QuestionID at 57, which returns
                // QUESTIONMODIFIED for a small upload.
                long QuestionID = 0;
                long DomainID = 0;
                string QuestionBankName = "";

                // Holds the whole script. Every statement for every question is appended here
                // before anything is sent to the database.
                StringBuilder questionOptionString = new StringBuilder();


                #endregion

                #region method



                // The three variables are declared once and reused for every question. Each
                // question EXEC stores its new ID in @Ref_Question_ID through OUTPUT, and every
                // child EXEC appended after it reads that value. A question's children must
                // therefore be appended before the next question's EXEC overwrites the variable.
                questionOptionString.Append("DECLARE @Ref_Question_ID BIGINT, @Ref_Option_ID BIGINT, @Option_ID BIGINT ");
                objQuestions.questions.ForEach(question =>
                {
                    // Arguments are positional, so their order must match the procedure's
                    // parameter list. The N prefix makes the question text a Unicode literal.
                    // Missing lengths and time become a bare null; topicID, questionWPM and
                    // questionAccuracy fall back to 0; a null IsAllowDownload becomes False. C#
                    // booleans concatenate as True or False. Example: questionMaxLength 500 and
                    // questionMinLength null produce ",500,null,".
                    questionOptionString.Append("  EXEC [API].[AddModifyQuestionsAndQuestionBank] '" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionBankName)) + "'," + question.topicID.GetValueOrDefault() + "," + question.questionID + ",N'" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.question)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionImage)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionAttachName)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionInstruction)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.correctAnsweredFeedback)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.inCorrectAnsweredFeedback)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionType)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.complexity)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.proficiency)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(question.questionTags)) + "'," + ToSqlNumber(System.Web.HttpUtility.UrlDecode(question.questionMarks)) + ",'" + EscapeSql(question.randomizeOptions) + "'," + ((question.questionMaxLength == null) ? "null" : question.questionMaxLength + "") + "," + ((question.questionMinLength == null) ? "null" : question.questionMinLength + "") + "," + ((question.questionTime == null) ? "null" : question.questionTime + "") + "," + ((question.IsAllowDownload == null) ? false : question.IsAllowDownload) + ",'" + EscapeSql(question.alternateText) + "','" + EscapeSql(question.mtcType) + "'," + question.questionWPM.GetValueOrDefault() + "," + question.questionAccuracy.GetValueOrDefault() + ",'" + EscapeSql(UserCode) + "'," + question.domainID + ",@Ref_Question_ID OUTPUT");

                    question.options.ForEach(option =>
                    {
                        // Top-level options pass 0 as the parent option ID and save their own new
                        // ID in @Ref_Option_ID. The match-the-option EXECs appended right after
                        // them read that variable. isLeftOption and rightanswer are concatenated
                        // as their C# text.
                        questionOptionString.Append("  EXEC [API].[AddModifyQuestionsOptions] @Ref_Question_ID,0,N'" + EscapeSql(option.option) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(option.optionImage)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(option.optionAttachName)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(option.optionFeedback)) + "'," + option.isLeftOption + "," + option.rightanswer + "," + ((option.IsAllowDownload == null) ? false : option.IsAllowDownload) + ",'" + EscapeSql(option.alternateText) + "'," + question.domainID + ",'" + EscapeSql(UserCode) + "',@Ref_Option_ID OUTPUT");

                        option.matchTheOption.ForEach(matchTheOption =>
                        {
                            // Match-the-option rows pass @Ref_Option_ID as the parent, so they
                            // must be appended straight after their option's EXEC. isLeftOption is
                            // always false here. This EXEC writes its own ID to @Option_ID through
                            // OUTPUT.
                            questionOptionString.Append("  EXEC [API].[AddModifyQuestionsOptions] @Ref_Question_ID,@Ref_Option_ID,N'" + EscapeSql(matchTheOption.option) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(matchTheOption.optionImage)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(matchTheOption.optionAttachName)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(matchTheOption.optionFeedback)) + "'," + false + "," + matchTheOption.rightanswer + "," + ((matchTheOption.IsAllowDownload == null) ? false : matchTheOption.IsAllowDownload) + ",'" + EscapeSql(matchTheOption.alternateText) + "'," + question.domainID + ",'" + EscapeSql(UserCode) + "',@Option_ID OUTPUT");
                        });

                    });




                    // Categories, competencies and attachments only need @Ref_Question_ID. They
                    // are appended after all options of the same question and still before the
                    // next question's EXEC. Parent and child names are URL-decoded and escaped,
                    // and the flag is concatenated as C# text.
                    question.category.ForEach(category =>
                    {
                        questionOptionString.Append("  EXEC [API].[AddModifyQuestionsCategory] @Ref_Question_ID,'" + EscapeSql(System.Web.HttpUtility.UrlDecode(category.pearntCategoryName)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(category.categoryName)) + "'," + category.isQuestionCategory + "," + question.domainID + ",'" + EscapeSql(UserCode) + "'");
                    });

                    question.competency.ForEach(competency =>
                    {
                        questionOptionString.Append("  EXEC [API].[AddModifyQuestionsCompetency] @Ref_Question_ID,'" + EscapeSql(System.Web.HttpUtility.UrlDecode(competency.pearntCompetencyName)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(competency.competencyName)) + "'," + competency.isQuestionCompetency + "," + question.domainID + ",'" + EscapeSql(UserCode) + "'");
                    });

                    question.attachment.ForEach(attachment =>
                    {
                        questionOptionString.Append("  EXEC [API].[AddModifyQuestionsAttachment] @Ref_Question_ID,'" + EscapeSql(System.Web.HttpUtility.UrlDecode(attachment.attachmentTitle)) + "','" + EscapeSql(System.Web.HttpUtility.UrlDecode(attachment.attachmentImage)) + "'," + question.domainID + ",'" + EscapeSql(UserCode) + "'");
                    });

                    DomainID = question.domainID;
                    QuestionID = question.questionID;
                    QuestionBankName = question.questionBankName;

                    // Applies only to uploads above 200. Each question block is followed by the ~#
                    // marker and a fresh DECLARE, so the text after every marker starts with its
                    // own variable declarations. The count does not change inside the loop, so
                    // either every block gets the marker or none does. Example: 201 questions give
                    // 201 markers, the last followed by a DECLARE with no statements after it.
                    if (objQuestions.questions.Count > 200)
                    {
                        questionOptionString.Append(" ~#  DECLARE @Ref_Question_ID BIGINT, @Ref_Option_ID BIGINT, @Option_ID BIGINT  ");
                    }

                });

                //upload questions to more than 200 then execute questionbanking strin as store procedure

                if (Convert.ToString(questionOptionString) != "")
                {
                    // The script always begins with the DECLARE text, so the enclosing check never
                    // skips this block.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    // Above 200, the whole script goes as one string parameter to
                    // [API].[AddModifyQuestionOptionString], together with the domain, user, total
                    // count and bank name. The scalar it returns is discarded. At 200 or fewer,
                    // the script runs directly as command text.
                    if (objQuestions.questions.Count > 200)
                    {
                        DBParameterCollection parameCol = new DBParameterCollection()
                           {
                            { new DBParameter("@DomainID", DomainID, DbType.Int64)},
                            { new DBParameter("@UserCode", UserCode, DbType.String)},
                            { new DBParameter("@AllQuestionCount",objQuestions.questions.Count, DbType.Int32)},
                            { new DBParameter("@QuestionBankName",QuestionBankName, DbType.String)},
                            { new DBParameter("@QuestionOptionString",Convert.ToString(questionOptionString), DbType.String)}
                           };


                        await Task.Run(() =>
                        {

                            return objDBHelper.ExecuteScalar("[API].[AddModifyQuestionOptionString]", parameCol, CommandType.StoredProcedure);


                        });
                    }
                    else
                    {
                        // Unlike the other calls in this file, this one is not wrapped in
                        // Task.Run. The script runs on the calling thread and blocks it until the
                        // whole batch finishes.
                        objDBHelper.ExecuteNonQuery(Convert.ToString(questionOptionString), CommandType.Text);
                    }
                }

                //if questiion bank upload is below 200 then send mail with trigger

                if (objQuestions.questions.Count <= 200)
                {
                    // Runs only for uploads of 200 or fewer, after the script has finished. It
                    // passes the last question's domain and bank name. Larger uploads make no
                    // email-trigger call here.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                    DBParameterCollection parameColm = new DBParameterCollection()
                           {
                            { new DBParameter("@DomainID", DomainID, DbType.Int64)},
                            { new DBParameter("@QuestionBankName",QuestionBankName, DbType.String)},
                            { new DBParameter("@UserCode", UserCode, DbType.String)}

                           };


                    await Task.Run(() =>
                    {

                        return objDBHelper.ExecuteNonQuery("[API].[UploadQuestionBankEmailTrigger]", parameColm, CommandType.StoredProcedure);


                    });
                }

                // to provide message for current execution type

                string isQuestionAdded = "";
                if (objQuestions.questions.Count > 200)
                {
                    // Example: 250 questions return this text even though nothing here waits for
                    // or checks what the handed-off procedure does.
                    isQuestionAdded = "ITWILLTAKESOMETIME";
                }
                else
                {
                    if (QuestionID == 0)
                    {
                        isQuestionAdded = "QUESTIONADDED";
                    }
                    else
                    {
                        isQuestionAdded = "QUESTIONMODIFIED";
                    }
                }




                #endregion

                return isQuestionAdded;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, so O'Neil becomes
        /// O''Neil. Non-string values are converted to text first. Convert.ToString turns a null
        /// object into an empty string, so missing values end up as ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value)?.Replace("'", "''");
        }

        /// <summary>
        /// Checks the text as a decimal under the invariant culture with Float style, which accepts
        /// a sign, a decimal point, an exponent and surrounding spaces. If it parses, the original
        /// text is returned unchanged; otherwise the result is the literal null. Examples: "2.5"
        /// returns "2.5"; "2,5", "", and null each return "null".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? value : "null";
        }

        /// <summary>
        /// Calls [API].[AMS_ModifyQuestionAlertLog] with bank name, domain, type and assessment
        /// name, and returns the AssessmentName of each row. The parameters carry no explicit
        /// DbType. There is no try/catch, so helper exceptions reach the caller directly.
        /// </summary>
        public async Task<List<clsAlertlog>> GetAssessmentlistAlertlog(string QuestionBankName, long Ref_Domain_ID, string Type, string AssessmentName)
        {
            DBParameterCollection parameCol = new DBParameterCollection()
                    {
                      {new DBParameter("@QuestionBankName",QuestionBankName) },
                      {new DBParameter("@Ref_Domain_ID",Ref_Domain_ID) },
                      {new DBParameter("@Type",Type) },
                      {new DBParameter("@Assessment_Name",AssessmentName) },
                    };

            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

            DataSet dtQuestionTypeList = await Task.Run(() =>
            {
                return objDBHelper.ExecuteDataSet("[API].[AMS_ModifyQuestionAlertLog]", parameCol, CommandType.StoredProcedure);

            });
            List<clsAlertlog> objQuestionTypeList = new List<clsAlertlog>();

            // Only the first table is read and any further result sets are ignored. A first table
            // with no rows still passes this check and yields an empty list.
            if (dtQuestionTypeList != null && dtQuestionTypeList.Tables.Count > 0)
            {
                IList<clsAlertlog> MasterDetails = (from row in dtQuestionTypeList.Tables[0].AsEnumerable()
                                                    select new clsAlertlog()
                                                    {

                                                        AssessmentName = row.Field<string>("AssessmentName"),
                                                    }).ToList();

                objQuestionTypeList.AddRange(MasterDetails);
            }
            return objQuestionTypeList;
        }

        /// <summary>
        /// Lists the questions of one named bank in a domain for UserCode through
        /// [API].[GetQuestionsList]. A null table or a table with no rows gives an empty list.
        /// </summary>
        public async Task<List<ClsQuestionList>> GetQuestionsList(string UserCode, ClsAssessmentQuestionBank ObjQuestionBankList)
        {

            try
            {


                #region declarations

                DBParameterCollection paramCol = new DBParameterCollection()
                {
                      { new DBParameter("@DomainID", ObjQuestionBankList.DomainID, DbType.Int64)},
                      { new DBParameter("@QuestionBankName", ObjQuestionBankList.QuestionBankName, DbType.String)},
                      { new DBParameter("@UserCode", UserCode, DbType.String)},

                };

                #endregion

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable questionDatatable = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[API].[GetQuestionsList]", paramCol, CommandType.StoredProcedure);

                });

                List<ClsQuestionList> ObjQestionList = new List<ClsQuestionList>();

                if ((questionDatatable != null) && (questionDatatable.Rows.Count > 0))
                {


                    // QuestionID, CategoryID, ComplexityID, Questiontime and QuestionMarks are
                    // read with Field<long>. Those columns must be non-null in every row and come
                    // back as 64-bit values, or the cast throws. Text columns may be null.
                    IList<ClsQuestionList> ListObjQestionList = (from row in questionDatatable.AsEnumerable()
                                                                 select new ClsQuestionList()
                                                                 {
                                                                     QuestionID = row.Field<long>("Ref_QuestionBank_ID"),
                                                                     CategoryID = row.Field<long>("Ref_AssCategory_ID"),
                                                                     Category = row.Field<string>("Category_Name"),
                                                                     ComplexityID = row.Field<long>("Ref_Complexity_ID"),
                                                                     Complexity = row.Field<string>("ComplexityName"),
                                                                     CompetencyCode = row.Field<string>("CompetencyCode"),
                                                                     CompetencyName = row.Field<string>("Competency_Name"),
                                                                     ProficiencyCode = row.Field<string>("ProficiencyCode"),
                                                                     ProficiencyName = row.Field<string>("Proficiency_Name"),
                                                                     QuestionBankName = row.Field<string>("QuestionBankName"),
                                                                     TopicName = row.Field<string>("Topic_Name"),
                                                                     Question = row.Field<string>("Question"),
                                                                     QuestionType = row.Field<string>("QuestionType"),
                                                                     Questiontime = row.Field<long>("Question_time"),
                                                                     QuestionMarks = row.Field<long>("Question_Marks"),

                                                                 }).ToList();



                    ObjQestionList.AddRange(ListObjQestionList);
                }




                return ObjQestionList;

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        public async Task<List<AssessmentYear>> GetAssessmentYearListDAL(long DomainId)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection()
                        {
                            { new DBParameter("@Ref_Domain_ID",DomainId,DbType.Int64,ParameterDirection.Input)},
                            { new DBParameter("@Task","S",DbType.String,ParameterDirection.Input)}
                        };

                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(_configuration);

                DataTable ObjDtAssessmemtYear = await Task.Run(() =>
                {
                    return objDbHelper.ExecuteDataTable("SP_Gen_Assessment_Year", ObJParameterCOl, CommandType.StoredProcedure);
                });

                List<AssessmentYear> ObjAssessmentYearList = new List<AssessmentYear>();

                if (ObjDtAssessmemtYear != null && ObjDtAssessmemtYear.Rows.Count > 0)
                {
                    // Assessment_Code is read as a Guid and Is_Active as a bool. Both, like the
                    // two long columns, must be non-null in every row, or Field throws.
                    IList<AssessmentYear> UserMasterdetails = (from UserMasterrRow in ObjDtAssessmemtYear.AsEnumerable()
                                                               select new AssessmentYear()
                                                               {
                                                                   Ref_AssessmentYear_ID = UserMasterrRow.Field<long>("Ref_AssessmentYear_ID"),
                                                                   Assessment_Year = UserMasterrRow.Field<long>("Assessment_Year"),
                                                                   Assessment_Code = UserMasterrRow.Field<Guid>("Assessment_Code"),
                                                                   Is_Active = UserMasterrRow.Field<bool>("Is_Active"),

                                                               }).ToList();

                    ObjAssessmentYearList.AddRange(UserMasterdetails);
                }


                return ObjAssessmentYearList;


            }
            catch
            {
                throw;
            }
        }

    }
}
