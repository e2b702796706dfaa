/*
 * Runs SQL Server stored procedures that save and list feedback admin records (types, categories,
 * forms, questions and ratings), their per-language texts and bulk object actions, and maps the
 * returned rows to entity lists. Each method builds a parameter collection, makes its own
 * MSSqlDBHelper from the injected configuration and runs the synchronous helper call inside
 * Task.Run. The category, form and question saves share one path. A scalar procedure returns an
 * ID, and each multilingual entry is written through AddModifyObjectLanguageMapping under that ID.
 * A response code is then picked from the ID, and a list procedure returning two tables is read
 * back, with translations joined to each row.
 */
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Admin.Feedback;
using Galravia.API.Entity.Admin.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Galravia.API.DataAccessLayer.Admin.Feedback
{
    /// <summary>
    /// Keeps no state but the configuration, so calls on one instance share no helper object, and
    /// the nested instances made for translation writes behave just like this one.
    /// </summary>
    public class FeedbackDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Passed unchanged to every MSSqlDBHelper this class creates and to the nested instances
        /// used for translation writes.
        /// </summary>
        private readonly IConfiguration _configuration;
        public FeedbackDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        #region Feedback Form Type

        /// <summary>
        /// Get Feedback Type
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="objFeedback"></param>
        /// <returns></returns>
        public async Task<List<ClsFeedbackType>> GetSetFeedbackType(string UserCode, ClsFeedbackType objFeedback)
        {
            // One procedure call serves as both save and read here: all five values go to
            // GetFeedbackFormType, and whatever rows it returns are mapped. No ID is read back and
            // there is no separate reload step, unlike the category, form and question saves.
            try
            {
                // Each parameter carries the @-prefixed name used for the procedure call and an
                // explicit DbType; the same build-then-add pattern repeats in every method below.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objFeedback.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedBackTypeID", objFeedback.feedBackTypeID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedbackTypeName", objFeedback.name, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Description", objFeedback.description, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                // A fresh helper is built on every call, so nothing from an earlier call on this
                // instance is reused.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // Task.Run moves the synchronous helper call onto a thread-pool thread so the
                // awaiting caller is not blocked; the query itself still runs synchronously on
                // that thread.
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetFeedbackFormType]", paramCol, CommandType.StoredProcedure));
                List<ClsFeedbackType> RoleList = new List<ClsFeedbackType>();
                // A null table and a table with zero rows both end in an empty list rather than
                // null, so callers can enumerate the result without a null check.
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    // Field<long> and Field<bool> throw on DBNull, so Ref_FT_ID and IsActive must
                    // be non-null in every row; the string columns map DBNull to null.
                    IList<ClsFeedbackType> Features = dtResult.AsEnumerable().Select(row => new ClsFeedbackType
                    {
                        feedBackTypeID = row.Field<long>("Ref_FT_ID"),
                        name = row.Field<string>("Feedback_TypeName"),
                        description = row.Field<string>("Feedback_TypeDescription"),
                        isActive = row.Field<bool>("IsActive"),
                        response = row.Field<string>("Response")
                    }).ToList();

                    RoleList.AddRange(Features);
                }
                return RoleList;
            }
            catch (Exception ex)
            {
                // Exceptions from parameter building, the query or the row mapping all pass
                // through here and are rethrown to the caller.
                throw ex;
            }
        }
        #endregion

        #region Feedback Category
        /// <summary>
        /// Saves a category with its translations, then runs GetFeedbackCategory with the domain
        /// and a response code and returns its rows. Example: categoryID 0 and a scalar result of
        /// 42 write every multilingual entry with ObjectCodeOrID "42" and pick
        /// FEEDBACKCATEGORYADDED. With categoryID 7 and a result of 7, the code is
        /// FEEDBACKCATEGORYUPDATED instead.
        /// </summary>
        public async Task<List<ClsFeedbackCategory>> GetSetFeedbackCategory(string UserCode, ClsFeedbackCategory objCategory)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objCategory.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@CategoryID", objCategory.categoryID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@CategoryTypeID", objCategory.categoryTypeID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@CategoryName", objCategory.name, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Description", objCategory.description, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // Convert.ToInt64 turns a null scalar into 0, which leads to the SELECT code with
                // no translation writes; a DBNull value would throw instead, since DBNull has no
                // Int64 conversion.
                long CategoryID = Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyFeedbackCategory]", paramCol, CommandType.StoredProcedure)));
                // Translations are written only for a positive ID; a zero or negative result skips
                // them even when multilingual entries were sent.
                if (CategoryID > 0 && objCategory.multilingual != null)
                {
                    // The nested instance gets this instance's configuration, so the translation
                    // writes use the same settings as the category save.
                    using (FeedbackDataAccessLayer objDB = new FeedbackDataAccessLayer(this._configuration))
                    {
                        // Each entry is copied into a new mapping so that the domain and the saved
                        // ID come from the category, whatever domain or ObjectCodeOrID the entry
                        // itself carried.
                        foreach (var Objects in objCategory.multilingual)
                        {
                            ClsObjectLanguageMapping objObjectLanguage = new ClsObjectLanguageMapping();
                            objObjectLanguage.DomainID = objCategory.domainID;
                            objObjectLanguage.LanguageID = Objects.LanguageID;
                            objObjectLanguage.ObjectType = Objects.ObjectType;
                            // The numeric ID is stored as its decimal text, e.g. 42 becomes "42";
                            // the list mapping later finds translations by comparing this text
                            // with Ref_FC_ID converted the same way.
                            objObjectLanguage.ObjectCodeOrID = Convert.ToString(CategoryID);
                            objObjectLanguage.ObjectName = Objects.ObjectName;
                            objObjectLanguage.Description = Objects.Description;

                            // Each mapping call is awaited before the next, so a failure reaches
                            // this method's catch.
                            await objDB.AddModifyObjectLanguageMapping(UserCode, objObjectLanguage);
                        }
                    }
                }

                String Response = "SELECT";
                // The code depends on both the returned ID and the incoming categoryID. A positive
                // result with an incoming 0 is an add, and a positive result with a positive
                // incoming ID is an update. A result of 0 is a plain read. Anything else, such as
                // -1, or a positive result with a negative incoming categoryID, gives
                // FEEDBACKCATEGORYEXISTS.
                if (CategoryID > 0 && objCategory.categoryID == 0)
                {
                    Response = "FEEDBACKCATEGORYADDED";
                }
                else if (CategoryID > 0 && objCategory.categoryID > 0)
                {
                    Response = "FEEDBACKCATEGORYUPDATED";
                }
                else if (CategoryID == 0)
                {
                    Response = "SELECT";
                }
                else
                {
                    Response = "FEEDBACKCATEGORYEXISTS";
                }
                // The list procedure takes only the domain and the response code, so a new
                // collection replaces the save parameters; the same helper object runs this second
                // call.
                paramCol = new DataHelper.DataHelper.DBParameterCollection();
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objCategory.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Response", Response, DbType.String);
                paramCol.Add(dBParameter);
                // A DataSet is read because the list arrives as two result sets: categories in the
                // first table and translation rows in the second.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFeedbackCategory]", paramCol, CommandType.StoredProcedure));
                List<ClsFeedbackCategory> CategoryList = new List<ClsFeedbackCategory>();

                // Tables[0] is read whenever Result is not null, so the procedure must return at
                // least one table; Tables[1] is only touched once the first table has rows.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // For every category row the whole second table is filtered, so the work grows
                    // with categories times translation rows; a category with no matching
                    // translations gets an empty list, not null.
                    IList<ClsFeedbackCategory> Features = Result.Tables[0].AsEnumerable().Select(row => new ClsFeedbackCategory
                    {
                        categoryID = row.Field<long>("Ref_FC_ID"),
                        categoryTypeID = row.Field<long>("Ref_CT_ID"),
                        name = row.Field<string>("Feedback_CategoryName"),
                        description = row.Field<string>("Feedback_CategoryDescription"),
                        isActive = row.Field<bool>("IsActive"),
                        response = row.Field<string>("Response"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == Convert.ToString(row.Field<long>("Ref_FC_ID")))
                                    .Select(Objects => new ClsObjectLanguageMapping
                                    {
                                        LanguageID = Objects.Field<long>("Ref_Language_ID"),
                                        ObjectType = Objects.Field<string>("ObjectType"),
                                        ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                                        ObjectName = Objects.Field<string>("ObjectName"),
                                        Description = Objects.Field<string>("Description"),
                                    }).ToList()
                    }).ToList();

                    CategoryList.AddRange(Features);
                }
                return CategoryList;
            }
            catch (Exception ex)
            {
                // A failure in any of the three database steps, including a single translation
                // write, ends up here and is rethrown.
                throw ex;
            }
        }
        #endregion

        #region Feedback Form
        /// <summary>
        /// Get Feedback Form
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="objFeedback"></param>
        /// <returns></returns>
        public async Task<List<ClsFeedback>> GetSetFeedback(string UserCode, ClsFeedback objFeedback)
        {
            // Follows the same save, translate, choose-code and reload sequence as the category
            // method, using GetSetFeedback and GetFeedbackFormList, with the form's scalar ID as
            // the translation key.
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objFeedback.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_FT_ID", objFeedback.feedbackTypeID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedBackID", objFeedback.feedbackID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedBackName", objFeedback.name, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Description", objFeedback.description, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@DisplayType", objFeedback.displayType, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@PreLogin", objFeedback.preLogin, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@AppearAfter", objFeedback.appearAfter, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@DisappearAfter", objFeedback.disappearAfter, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@AllAudience", objFeedback.allAudience, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // A null scalar becomes 0 and leads to the SELECT code with no translation writes.
                // For example, feedbackID 0 with a result of 15 writes translations under "15" and
                // picks FEEDBACKADDED.
                long FeedbackID = Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[GetSetFeedback]", paramCol, CommandType.StoredProcedure)));
                // Here the multilingual null check sits inside the using block, so a nested
                // instance is created for every positive ID, even when no translations were sent.
                if (FeedbackID > 0)
                {
                    using (FeedbackDataAccessLayer objDB = new FeedbackDataAccessLayer(this._configuration))
                    {
                        if (objFeedback.multilingual != null)
                        {
                            foreach (var Objects in objFeedback.multilingual)
                            {
                                ClsObjectLanguageMapping objObjectLanguage = new ClsObjectLanguageMapping();
                                objObjectLanguage.DomainID = objFeedback.domainID;
                                objObjectLanguage.LanguageID = Objects.LanguageID;
                                objObjectLanguage.ObjectType = Objects.ObjectType;
                                objObjectLanguage.ObjectCodeOrID = Convert.ToString(FeedbackID);
                                objObjectLanguage.ObjectName = Objects.ObjectName;
                                objObjectLanguage.Description = Objects.Description;

                                // These calls are awaited too, so the translations are written
                                // before the list is reloaded.
                                await objDB.AddModifyObjectLanguageMapping(UserCode, objObjectLanguage);
                            }
                        }
                    }
                }
                String Response = "SELECT";

                // Any negative scalar, or a positive one with a negative incoming feedbackID,
                // falls through to the last branch and yields FEEDBACKEXISTS.
                if (FeedbackID > 0 && objFeedback.feedbackID == 0)
                {
                    Response = "FEEDBACKADDED";
                }
                else if (FeedbackID > 0 && objFeedback.feedbackID > 0)
                {
                    Response = "FEEDBACKUPDATED";
                }
                else if (FeedbackID == 0)
                {
                    Response = "SELECT";
                }
                else
                {
                    Response = "FEEDBACKEXISTS";
                }
                paramCol = new DataHelper.DataHelper.DBParameterCollection();
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objFeedback.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Response", Response, DbType.String);
                paramCol.Add(dBParameter);
                // The reload runs for every outcome of the save, so the caller gets the rows from
                // GetFeedbackFormList along with the code passed in @Response.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFeedbackFormList]", paramCol, CommandType.StoredProcedure));
                List<ClsFeedback> FHList = new List<ClsFeedback>();

                // Rows need non-null Ref_FF_ID, Ref_FT_ID, PreLogin, appearAfter, disappearAfter,
                // allAudience and IsActive values, because Field<long>, Field<int> and Field<bool>
                // throw on DBNull.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // typeName is filled only from this list result; it is not among the values
                    // sent when saving.
                    IList<ClsFeedback> Features = Result.Tables[0].AsEnumerable().Select(row => new ClsFeedback
                    {
                        feedbackID = row.Field<long>("Ref_FF_ID"),
                        feedbackTypeID = row.Field<long>("Ref_FT_ID"),
                        name = row.Field<string>("FeedBack_FormName"),
                        typeName = row.Field<string>("Feedback_TypeName"),
                        description = row.Field<string>("FeedBack_FormDescription"),
                        displayType = row.Field<string>("DisplayType"),
                        preLogin = row.Field<bool>("PreLogin"),
                        appearAfter = row.Field<int>("appearAfter"),
                        disappearAfter = row.Field<int>("disappearAfter"),
                        allAudience = row.Field<bool>("allAudience"),
                        isActive = row.Field<bool>("IsActive"),
                        response = row.Field<string>("Response"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == Convert.ToString(row.Field<long>("Ref_FF_ID")))
                                    .Select(Objects => new ClsObjectLanguageMapping
                                    {
                                        LanguageID = Objects.Field<long>("Ref_Language_ID"),
                                        ObjectType = Objects.Field<string>("ObjectType"),
                                        ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                                        ObjectName = Objects.Field<string>("ObjectName"),
                                        Description = Objects.Field<string>("Description"),
                                    }).ToList()
                    }).ToList();

                    FHList.AddRange(Features);
                }
                return FHList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Feedback Question
        /// <summary>
        /// Add Modify Feedback Question
        /// </summary>
        /// <param name="UserCode"></param>
        /// <param name="objQuestion"></param>
        /// <returns></returns>
        public async Task<List<ClsFeedbackQuestion>> AddModifyFeedbackQuestion(string UserCode, ClsFeedbackQuestion objQuestion)
        {
            // Saves a question and its translations, including image URLs, then runs
            // GetFeedbackQuestionList with the domain and a response code and returns its rows.
            try
            {
                // A null questionID is turned into 0 before anything reads it. Without this,
                // questionID null with a returned ID of 5 makes both null == 0 and null > 0 false
                // under lifted comparisons, so a new question would get FEEDBACKGIVEN instead of
                // FEEDBACKQUESTIONADDED. The caller's object is changed in place, and @QuestionID
                // receives 0 rather than null.
                objQuestion.questionID = objQuestion.questionID ?? 0;

                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objQuestion.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@CategoryID", objQuestion.categoryID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedbackID", objQuestion.feedbackID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@QuestionID", objQuestion.questionID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedBackRatingID", objQuestion.ratingID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@QuestionTypeID", objQuestion.questionTypeID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Question", objQuestion.question, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Description", objQuestion.description, DbType.String);
                paramCol.Add(dBParameter);

                // The sequence is sent as Int32 and the three flags as Boolean, matching the int
                // and bool columns read back in the list.
                dBParameter = new DataHelper.DataHelper.DBParameter("@CategorySequence", objQuestion.categorySequence, DbType.Int32);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@IsMandatory", objQuestion.isMandatory, DbType.Boolean);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@IsNegativeRatingScale", objQuestion.isNegativeRatingScale, DbType.Boolean);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@IsScoreCalculate", objQuestion.isScoreCalculate, DbType.Boolean);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // The returned ID drives everything after it: positive values key the translations
                // and separate adds from updates, while 0, -1 and other negatives become distinct
                // response codes.
                long QuestionID = Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyFeedbackQuestion]", paramCol, CommandType.StoredProcedure)));

                if (QuestionID > 0 && objQuestion.multilingual != null)
                {
                    using (FeedbackDataAccessLayer objDB = new FeedbackDataAccessLayer(this._configuration))
                    {
                        foreach (var Objects in objQuestion.multilingual)
                        {
                            ClsObjectLanguageMapping objObjectLanguage = new ClsObjectLanguageMapping();
                            objObjectLanguage.DomainID = objQuestion.domainID;
                            objObjectLanguage.LanguageID = Objects.LanguageID;
                            objObjectLanguage.ObjectType = Objects.ObjectType;
                            objObjectLanguage.ObjectCodeOrID = Convert.ToString(QuestionID);
                            objObjectLanguage.ObjectName = Objects.ObjectName;
                            objObjectLanguage.Description = Objects.Description;
                            // Only the question save copies ImageUrl; the category and form saves
                            // leave it as a new ClsObjectLanguageMapping holds it.
                            objObjectLanguage.ImageUrl = Objects.ImageUrl;
                            // The call is awaited, as in the other saves.
                            await objDB.AddModifyObjectLanguageMapping(UserCode, objObjectLanguage);
                        }
                    }
                }

                String Response = "SELECT";
                // Worked values: questionID 0 with a result of 30 gives FEEDBACKQUESTIONADDED, and
                // questionID 30 with 30 gives FEEDBACKQUESTIONUPDATED. A result of 0 gives SELECT
                // and -1 gives FEEDBACKQUESTIONEXISTS. Any other negative, such as -2, or a
                // positive result with a negative questionID, gives FEEDBACKGIVEN.
                if (QuestionID > 0 && objQuestion.questionID == 0)
                {
                    Response = "FEEDBACKQUESTIONADDED";
                }
                else if (QuestionID > 0 && objQuestion.questionID > 0)
                {
                    Response = "FEEDBACKQUESTIONUPDATED";
                }
                else if (QuestionID == 0)
                {
                    Response = "SELECT";
                }
                else if (QuestionID == -1)
                {
                    Response = "FEEDBACKQUESTIONEXISTS";
                }
                else
                {
                    Response = "FEEDBACKGIVEN";
                }
                
                // The reload takes only the domain and the response code, so no question, category
                // or form ID reaches the list procedure.
                paramCol = new DataHelper.DataHelper.DBParameterCollection();
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objQuestion.domainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Response", Response, DbType.String);
                paramCol.Add(dBParameter);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFeedbackQuestionList]", paramCol, CommandType.StoredProcedure));
                List<ClsFeedbackQuestion> ListQuestion = new List<ClsFeedbackQuestion>();

                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // Question rows need non-null Ref_FQ_ID, Ref_FC_ID, Ref_FF_ID, Ref_Rating_ID,
                    // Ref_QuestionTyp_ID, Category_SequenceNo and the four flag columns;
                    // feedbackName and categoryName come only from this result.
                    IList<ClsFeedbackQuestion> Features = Result.Tables[0].AsEnumerable().Select(row => new ClsFeedbackQuestion
                    {
                        questionID = row.Field<long>("Ref_FQ_ID"),
                        categoryID = row.Field<long>("Ref_FC_ID"),
                        feedbackID = row.Field<long>("Ref_FF_ID"),
                        ratingID = row.Field<long>("Ref_Rating_ID"),
                        questionTypeID = row.Field<long>("Ref_QuestionTyp_ID"),
                        question = row.Field<string>("Feedback_Question"),

                        feedbackName = row.Field<string>("FeedbackName"),
                        categoryName = row.Field<string>("CategoryName"),
                        description = row.Field<string>("Feedback_QuestionDescription"),

                        categorySequence = row.Field<int>("Category_SequenceNo"),
                        isMandatory = row.Field<bool>("IsMandatory"),
                        isNegativeRatingScale = row.Field<bool>("IsNegativeRatingScale"),
                        isScoreCalculate = row.Field<bool>("IsScoreCalculate"),
                        isActive = row.Field<bool>("IsActive"),
                        response = row.Field<string>("Response"),
                        multilingual = Result.Tables[1].AsEnumerable().Where(x => x.Field<string>("ObjectCodeOrID") == Convert.ToString(row.Field<long>("Ref_FQ_ID")))
                                    .Select(Objects => new ClsObjectLanguageMapping
                                    {
                                        LanguageID = Objects.Field<long>("Ref_Language_ID"),
                                        ObjectType = Objects.Field<string>("ObjectType"),
                                        ObjectCodeOrID = Objects.Field<string>("ObjectCodeOrID"),
                                        ObjectName = Objects.Field<string>("ObjectName"),
                                        Description = Objects.Field<string>("Description"),
                                    }).ToList()
                    }).ToList();

                    ListQuestion.AddRange(Features);
                }
                return ListQuestion;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region ManagerFeedbackObject
        /// <summary>
        /// Lists objects for a domain and feedback type, each with its manager feedback entries.
        /// The first table gives one object per row. An entry from the second table is attached to
        /// an object when their ObjectID values are equal as Int64.
        /// </summary>
        public async Task<List<ClsObjectList>> GetObjectListForFeedBack(string UserCode, long DomainID, string FeedBackType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@FeedBackType", FeedBackType, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // A null DataSet is covered by the check below, but a non-null one must still
                // contain a first table, and a second one once the first has rows.
                DataSet? Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetObjectListForFeedBack]", paramCol, CommandType.StoredProcedure));

                List<ClsObjectList> ObjectList = new List<ClsObjectList>();

                // An object with no matching rows in the second table gets an empty
                // ManagerFeedBack list rather than null.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // When rows exist, the empty list created above is replaced, not appended to.
                    ObjectList = Result.Tables[0].AsEnumerable().Select(ObjectLI => new ClsObjectList
                    {
                        ObjectID = ObjectLI.Field<long>("ObjectID"),
                        Ref_FF_ID = ObjectLI.Field<long>("Ref_FF_ID"),
                        ObjectName = ObjectLI.Field<string>("ObjectName"),
                        ObjectType = ObjectLI.Field<string>("ObjectType"),

                        ManagerFeedBack = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("ObjectID") == ObjectLI.Field<long>("ObjectID"))
                                        .Select(RowMGFeedBack => new ClsManagerFeedBackList
                                        {
                                            ManagerFeedBackID = RowMGFeedBack.Field<long>("ManagerFeedBackID"),
                                            Ref_FF_ID = RowMGFeedBack.Field<long>("Ref_FF_ID"),
                                            Period = RowMGFeedBack.Field<string>("Period"),

                                        }).ToList()
                    }).ToList();
                }
                return ObjectList;
            }
            catch
            {
                // A bare throw passes the caught exception on to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Applies an action to one or more objects of the kind named by ObjectType and returns the
        /// response rows. ObjectType is compared after ToUpper, so "feedbackForm" and
        /// "FEEDBACKFORM" both pick ManageFeedbackForm.
        /// </summary>
        public async Task<List<ClsManageFeedbackObject>> ManageFeedBackObjects(string UserCode, ClsManageFeedbackObject objFeedback)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@DomainID", objFeedback.DomainID, DbType.Int64);
                paramCol.Add(dBParameter);
                // ObjectIDs travels as one string parameter, so several IDs reach the procedure in
                // a single value built by the caller.
                dBParameter = new DataHelper.DataHelper.DBParameter("@ObjectIDs", objFeedback.ObjectIDs, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Action", objFeedback.Action, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                // ObjectType must be one of the five names below, in any letter case, and must not
                // be null, since ToUpper is called on it directly.
                string ProcName = "";

                // The checks are separate ifs rather than else-ifs; since the five names differ,
                // at most one of them matches and sets ProcName.
                if (objFeedback.ObjectType.ToUpper() == "FEEDBACKFORM")
                {
                    ProcName = "[API].[ManageFeedbackForm]";
                }

                if (objFeedback.ObjectType.ToUpper() == "FEEDBACKTYPE")
                {
                    ProcName = "[API].[ManageFeedbackType]";
                }

                if (objFeedback.ObjectType.ToUpper() == "FEEDBACKCATEGORY")
                {
                    ProcName = "[API].[ManageFeedbackCategory]";
                }

                if (objFeedback.ObjectType.ToUpper() == "FEEDBACKQUESTION")
                {
                    ProcName = "[API].[ManageFeedbackQuestion]";
                }

                if (objFeedback.ObjectType.ToUpper() == "FEEDBACKRATING")
                {
                    ProcName = "[API].[ManageFeedBackRating]";
                }

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // Whichever procedure was chosen receives the same four parameters: @DomainID,
                // @ObjectIDs, @Action and @UserCode.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable(ProcName, paramCol, CommandType.StoredProcedure));
                List<ClsManageFeedbackObject> ObjectList = new List<ClsManageFeedbackObject>();

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Each returned row becomes an object carrying only its Response text; its
                    // other fields stay at their defaults.
                    ObjectList = dt.AsEnumerable().Select(ObjectLI => new ClsManageFeedbackObject
                    {
                        Response = ObjectLI.Field<string>("Response")
                    }).ToList();
                }
                // A null or empty table yields an empty list, so the caller then gets no Response
                // entry at all.
                return ObjectList;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes one translation row for a saved object and returns the procedure's scalar result
        /// as text. The category, form and question saves call it once per multilingual entry,
        /// awaiting each call, and do not use the returned string.
        /// </summary>
        public async Task<string> AddModifyObjectLanguageMapping(string UserCode, ClsObjectLanguageMapping ObjObjectLanguage)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjObjectLanguage.DomainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Language_ID", ObjObjectLanguage.LanguageID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjObjectLanguage.ObjectType, DbType.String);
                paramCol.Add(dBParameter);
                // ObjectCodeOrID arrives as the saved object's ID in text form, which is the key
                // the list methods later match translations on.
                dBParameter = new DataHelper.DataHelper.DBParameter("@ObjectCodeOrID", ObjObjectLanguage.ObjectCodeOrID, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@ObjectName", ObjObjectLanguage.ObjectName, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Description", ObjObjectLanguage.Description, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@ImageUrl", ObjObjectLanguage.ImageUrl, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // Convert.ToString turns the scalar into text; as elsewhere, the helper call runs
                // on a thread-pool thread through Task.Run.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyObjectLanguageMapping]",paramCol,CommandType.StoredProcedure)));
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Rating
        public async Task<List<ClsRating>> GetSetRating(string UserCode, ClsRating objRating)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objRating.DomainID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@RatingID", objRating.ID, DbType.Int64);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@ObjectType", objRating.Type, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@RatingName", objRating.Name, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@RatingColor", objRating.Color, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@RatingShape", objRating.Shape, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@DeletedOptionIDs", objRating.DeletedOptionIDs, DbType.String);
                paramCol.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dBParameter);
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Here the Int64 conversion runs inside Task.Run together with the query; a null
                // scalar again becomes 0.
                long Ref_Rating_ID = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyRating]", paramCol, CommandType.StoredProcedure)));

                DataSet Result = new DataSet();
                // Options are written only for a positive rating ID; RatingOption must then be
                // non-null, since ForEach is called on it directly.
                if (Ref_Rating_ID > 0)
                {
                    // List.ForEach with a synchronous lambda runs each option write in order on
                    // the current thread, outside Task.Run, so the method blocks until every
                    // option has been sent.
                    objRating.RatingOption.ForEach(Option =>
                    {
                        // Each option gets its own collection, so parameters from one option never
                        // carry into the next, and every call is tagged with the ID the header
                        // save returned.
                        DataHelper.DataHelper.DBParameterCollection paramColOption = new DataHelper.DataHelper.DBParameterCollection();
                        DataHelper.DataHelper.DBParameter dBParameterOption = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objRating.DomainID, DbType.Int64);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@Ref_Rating_ID", Ref_Rating_ID, DbType.Int64);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@OptionID", Option.ID, DbType.Int64);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@Option", Option.Option, DbType.String);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@Code", Option.Code, DbType.String);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@OptionValue", Option.Value, DbType.Int32);
                        paramColOption.Add(dBParameterOption);
                        dBParameterOption = new DataHelper.DataHelper.DBParameter("@OptionSequence", Option.Sequence, DbType.Int32);
                        paramColOption.Add(dBParameterOption);
                        Result = objDBHelper.ExecuteDataSet("[API].[AddModifyRatingOption]", paramColOption, CommandType.StoredProcedure);
                    });

                }
                // The reload passes only the domain and the rating ID. It runs even when the
                // header save returned 0 or less, in which case no options were written.
                DataHelper.DataHelper.DBParameterCollection paramCol2 = new DataHelper.DataHelper.DBParameterCollection();
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objRating.DomainID, DbType.Int64);
                paramCol2.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Ref_Rating_ID", Ref_Rating_ID, DbType.Int64);
                paramCol2.Add(dBParameter);
                Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[AddModifyRatingOption]", paramCol2, CommandType.StoredProcedure));

                List<ClsRating> ListQuestion = new List<ClsRating>();

                // Tables[0] is mapped without a row-count check: zero rows give an empty list, and
                // Tables[1] is read only once a rating row is mapped. The ID, IsActive and both
                // int option columns must be non-null, and options are attached by equal
                // Ref_Rating_ID.
                IList<ClsRating> Features = Result.Tables[0].AsEnumerable().Select(row => new ClsRating
                {
                    ID = row.Field<long>("Ref_Rating_ID"),
                    Type = row.Field<string>("ObjectType"),
                    Name = row.Field<string>("RatingName"),
                    Shape = row.Field<string>("RatingShape"),
                    Color = row.Field<string>("RatingColor"),
                    IsActive = row.Field<bool>("IsActive"),
                    response = row.Field<string>("Response"),
                    RatingOption = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Rating_ID") == row.Field<long>("Ref_Rating_ID"))
                                    .Select(Option => new AdminClsRatingOption
                                    {
                                        ID = Option.Field<long>("Ref_RatingOption_ID"),
                                        Option = Option.Field<string>("RatingOption"),
                                        Code = Option.Field<string>("RatingIconCode"),
                                        Value = Option.Field<int>("RatingOptionValue"),
                                        Sequence = Option.Field<int>("RatingOptionSequence")
                                    }).ToList()
                }).ToList();

                ListQuestion.AddRange(Features);

                return ListQuestion;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// The body is empty, so disposal frees nothing, and the using blocks above only bound the
        /// scope of the nested instances.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
