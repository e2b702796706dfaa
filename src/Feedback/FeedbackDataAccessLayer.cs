/*
 * Reads and writes feedback and rating data by calling SQL Server stored procedures and mapping
 * the returned DataTable or DataSet rows into entity lists. Each public method follows the same
 * path: it builds a parameter collection from its arguments, creates a fresh MSSqlDBHelper from
 * the injected configuration, runs one procedure and projects the rows by column name, mostly
 * through the Field<T> wrapper. The only state shared between calls is the configuration
 * reference, so the methods do not depend on each other or on call order. All methods except
 * GetObjectRatingOption wrap the synchronous helper call in Task.Run so they can be awaited.
 * CheckUserFeedbackStatus and PostUserFeedBackForm return the procedure's scalar result as a
 * string, and the rest return mapped objects.
 */
#region Packages

using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Feedback;
using Galravia.API.Entity.Shared;
using Microsoft.Extensions.Configuration;
using System.Linq;
using Galravia.API.Entity;

#endregion Packages

namespace Galravia.API.DataAccessLayer.Feedback
{
    /// <summary>
    /// Holds only the configuration. Every method creates and discards its own helper, so calls on
    /// one instance share nothing else, and Dispose has nothing to release.
    /// </summary>
    public class FeedbackDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Handed to each MSSqlDBHelper the methods create. Nothing else in the class reads it.
        /// </summary>
        private IConfiguration configuration;

        /// <summary>
        /// Stores the configuration exactly as given, with no null check.
        /// </summary>
        public FeedbackDataAccessLayer(IConfiguration iconfiguration)
        {
            this.configuration = iconfiguration;
        }

        /// <summary>
        /// Static wrapper over DataRowExtensions.Field&lt;T&gt;, so mappings can read as
        /// Field&lt;long&gt;(row, name). The stored value is unboxed straight to T, so the column's
        /// runtime type must match exactly: an Int32 column read as long throws
        /// InvalidCastException. A column name missing from the table throws ArgumentException.
        /// </summary>
        private static T Field<T>(DataRow row, string columnName) => DataRowExtensions.Field<T>(row, columnName);

        /// <summary>
        /// Returns the pending feedback items for one user, domain and module type. It produces one
        /// ClsUserPendingFeedback per row of the procedure's single result table, or an empty list
        /// when the helper returns no table or no rows.
        /// </summary>
        public async Task<List<ClsUserPendingFeedback>> GetUserPendingFeedback(long DomainID, string UserCode, string ModuleType)
        {
            try
            {
                // The three arguments become Input parameters. DomainID is sent as Int64, and
                // ModuleType and UserCode are sent as String.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleType", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                // A new helper is created for each call. No helper or connection object is kept on
                // the instance between methods.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // Task.Run moves the synchronous ExecuteDataTable call onto a thread-pool thread.
                // The database work still blocks that thread, but the awaiting caller is not held
                // while it runs.
                DataTable Dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserPendingFeedback]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsUserPendingFeedback> list = new List<ClsUserPendingFeedback>();

                // The null check keeps AsEnumerable from being called on a missing table. When
                // there are zero rows, the projection is skipped and the list stays empty.
                if (Dt != null)
                {
                    if (Dt.Rows.Count > 0)
                    {
                        // Field<T> forwards to the framework's DataRowExtensions. For value types
                        // it throws on a DBNull column, while string columns map DBNull to null.
                        // The procedure must therefore return non-null values for every long, int
                        // and bool column here.
                        var response = Dt.AsEnumerable().Select(row => new ClsUserPendingFeedback
                        {
                            feedback_FromID = Field<long>(row, "Feedback_FromID"),
                            managerFeedBackID = Field<long>(row, "ManagerFeedBackID"),
                            trainerID = Field<long>(row, "Ref_Trainer_ID"),
                            venueID = Field<long>(row, "Ref_VenueDetail_ID"),
                            sessionID = Field<long>(row, "Ref_Session_ID"),
                            module_ID = Field<long>(row, "Ref_Module_ID"),
                            FeedbackType = Field<string>(row, "FeedbackType"),
                            moduleType = Field<string>(row, "ModuleType"),
                            topicName = Field<string>(row, "TopicName"),
                            categoryName = Field<string>(row, "CategoryName"),
                            moduleName = Field<string>(row, "ModuleName"),
                            DisplayType = Field<string>(row, "DisplayType"),
                            Period = Field<string>(row, "Period"),
                            UserCode = Field<string>(row, "UserCode"),
                            UserName = Field<string>(row, "UserName"),
                            UserType = Field<string>(row, "UserType"),
                            TrainingName = Field<string>(row, "TrainingName"),
                            SessionName = Field<string>(row, "SessionName"),
                            VenueName = Field<string>(row, "VenueName"),
                            isMandatory = Field<int>(row, "IsMandatory"),
                            appearAfter = Field<int>(row, "AppearAfter"),
                            disappearAfter = Field<int>(row, "DisappearAfter"),
                            feedBackInPopUp = Field<bool>(row, "IsFeedBackInPopUp"),
                            feedbackDateTime = Field<string>(row,"FeedbackDateTime")
                        }).ToList();
                        // The projected items are copied into the list created above, so the
                        // returned list is the same object in the empty and non-empty cases.
                        list.AddRange(response);
                    }
                }

                // Never null: callers receive an empty list when nothing is pending.
                return list;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns, as a string, the single value the procedure produces for this user, module type
        /// and module ID.
        /// </summary>
        public async Task<string> CheckUserFeedbackStatus(long DomainID, string UserCode, string ModuleType,long ModuleID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;
                // ModuleID is the only argument here that GetUserPendingFeedback does not also
                // send. It goes as Int64 alongside the domain, module type and user code.
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleID", ModuleID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleType", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // The helper's scalar result is kept as object and converted to text below.
                object Result = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[CheckUserFeedbackStatus]", ObJParameterCOl, CommandType.StoredProcedure));

                // Convert.ToString turns both null and DBNull into an empty string, so an empty
                // result, not null, means the procedure returned no value. A numeric result such
                // as 1 comes back as "1".
                return Convert.ToString(Result);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the questions and rating options of one feedback form for a user. Both sets go
        /// into a single ClsFeedBackForm container, which is returned inside a list.
        /// </summary>
        public async Task<List<ClsFeedBackForm>> GetUserFeedbackForm(long DomainID,string UserCode ,long FeedbackID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedbackID", FeedbackID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // Up to two result sets are read. Table 0 holds the question rows, and table 1
                // holds rating option rows that link to questions by Ref_FQ_ID.
                DataSet Ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserFeedbackForm]", ObJParameterCOl, CommandType.StoredProcedure));

                // Form is the returned list. Data is the one container that both tables are
                // written into, and it is created before the checks so it exists even when both
                // tables are empty.
                List<ClsFeedBackForm> Form = new List<ClsFeedBackForm>();
                ClsFeedBackForm Data = new ClsFeedBackForm();

                if (Ds != null)
                {
                    #region Form

                    // Tables.Count is tested before Tables[0] is touched, so an empty DataSet does
                    // not throw. Without question rows, Data.FeedbackForm keeps whatever default
                    // ClsFeedBackForm gives it.
                    if (Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row becomes one ClsFeedbackForm, a separate type from the
                        // ClsFeedBackForm container. QuestionType is taken from
                        // FBORenderControl_Name, and the sequence numbers are carried through
                        // unchanged. The list keeps the procedure's row order, since nothing is
                        // sorted here.
                        var FeedQuest = Ds.Tables[0].AsEnumerable().Select(Row => new ClsFeedbackForm
                        {
                            Ref_FC_ID = Field<long>(Row, "Ref_FC_ID"),
                            Ref_FF_ID = Field<long>(Row, "Ref_FF_ID"),
                            Ref_FQ_ID = Field<long>(Row, "Ref_FQ_ID"),
                            Ref_CQM_ID = Field<long>(Row, "Ref_CQM_ID"),
                            Feedback_CategoryType = Field<string>(Row, "CategoryType"),
                            Feedback_CategoryName = Field<string>(Row, "Feedback_CategoryName"),
                            Feedback_Question = Field<string>(Row, "Feedback_Question"),
                            FeedBack_FormIndicator = Field<string>(Row, "FeedBack_FormIndicator"),
                            QuestionType = Field<string>(Row, "FBORenderControl_Name"),
                            Category_SequenceNo = Field<int>(Row, "Category_SequenceNo"),
                            FQuestion_SequenceNo = Field<int>(Row, "FQuestion_SequenceNo"),
                            CategoryViewOnFeedback = Field<bool>(Row, "CategoryViewOnFeedback"),
                            IsMandatory = Field<bool>(Row, "IsMandatory")
                        }).ToList();

                        Data.FeedbackForm = FeedQuest;
                    }

                    // Rating options are optional. A DataSet with only one table, or with an empty
                    // second table, leaves Data.FeedbackRating unset while the questions are still
                    // returned.
                    if (Ds.Tables.Count > 1 && Ds.Tables[1].Rows.Count > 0)
                    {
                        // Option rows stay flat and are tied to their question only through
                        // Ref_FQ_ID. Nothing here nests options under questions.
                        var FeedbackRating = Ds.Tables[1].AsEnumerable().Select(Row => new FeedbackRating
                        {
                            Ref_FQ_ID = Field<long>(Row, "Ref_FQ_ID"),
                            Ref_Rating_ID = Field<long>(Row, "Ref_Rating_ID"),
                            Ref_RatingOption_ID = Field<long>(Row, "Ref_RatingOption_ID"),
                            RatingShape = Field<string>(Row, "RatingShape"),
                            RatingOption = Field<string>(Row, "RatingOption"),
                            RatingIconCode = Field<string>(Row, "RatingIconCode"),
                            RatingOptionSequence = Field<Int32>(Row, "RatingOptionSequence"),
                            RatingOptionValue = Field<Int32>(Row, "RatingOptionValue")
                        }).ToList();
                        Data.FeedbackRating = FeedbackRating;
                    }

                    // The container is added whenever the DataSet exists, even if both tables were
                    // empty. In that case the result is a one-item list holding an empty
                    // container; only a null DataSet yields an empty list.
                    Form.Add(Data);

                    #endregion Form
                }

                return Form;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Submits one answer to a feedback item. The acting user comes in as UserCode, separately
        /// from the object, while the object supplies the domain, IDs, answer fields and
        /// feedbackOnUserCode.
        /// </summary>
        public async Task<string> PostUserFeedBackForm(string UserCode, ClsUserFeedBack ObjUserFeedBack)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;

                // ObjUserFeedBack is dereferenced here before any database work, so a null object
                // throws NullReferenceException, which the catch below passes on unchanged.
                prm = new DataHelper.DataHelper.DBParameter("@DomainID", ObjUserFeedBack.domainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedbackType", ObjUserFeedBack.feedbackType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedBackID", ObjUserFeedBack.feedBackID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedbackForID", ObjUserFeedBack.feedbackForID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleID", ObjUserFeedBack.moduleID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleType", ObjUserFeedBack.moduleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                // ratingValue is sent with DbType.String, so the procedure receives it as text
                // rather than as a number.
                prm = new DataHelper.DataHelper.DBParameter("@RatingValue", ObjUserFeedBack.ratingValue, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@AnswerText", ObjUserFeedBack.answerText, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedbackComment", ObjUserFeedBack.feedbackComment, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@FeedbackOnUserCode", ObjUserFeedBack.feedbackOnUserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                // UserCode is added last. It is the method argument, not a property of
                // ObjUserFeedBack.
                prm = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                object Result = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[PostUserFeedBackForm]", ObJParameterCOl, CommandType.StoredProcedure));

                // The procedure's scalar result is returned as text, and null or DBNull becomes an
                // empty string as in CheckUserFeedbackStatus.
                return Convert.ToString(Result);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the ratings pending for a user in one domain and module type. Each rating
        /// carries the list of options that belong to it.
        /// </summary>
        public async Task<List<ClsUserPendingRating>> GetUserPendingRatings(long DomainID, string UserCode, string ModuleType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;

                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleType ", ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@UserCode ", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // Two result sets are read. Table 0 lists the ratings, and table 1 lists the
                // options of all those ratings together.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserPendingRatings]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsUserPendingRating> list = new List<ClsUserPendingRating>();

                if (Result != null)
                {
                    // Only the table count of at least one is checked, yet the projection below
                    // reads Tables[1] for every rating row. When table 0 has rows, the procedure
                    // must therefore also return a second table, or IndexOutOfRangeException is
                    // thrown.
                    if (Result.Tables.Count > 0)
                    {
                        // For each rating row, table 1 is scanned in full and filtered by
                        // Ref_Rating_ID. Example: table 0 holds ratings 5 and 7, and table 1 holds
                        // options for 5, 5 and 7, so rating 5 gets two options and rating 7 gets
                        // one. A rating with no matching option gets an empty list, and the work
                        // grows with rating rows times option rows.
                        var response = Result.Tables[0].AsEnumerable().Select(row => new ClsUserPendingRating
                        {
                            ratingID = Field<long>(row, "Ref_Rating_ID"),
                            moduleID = Field<long>(row, "Ref_Module_ID"),
                            moduleName = Field<string>(row, "ModuleName"),
                            moduleType = Field<string>(row, "ModuleType"),
                            isMandatory = Field<int>(row, "IsMandatory"),
                            RatingOption = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Rating_ID") == row.Field<long>("Ref_Rating_ID")).Select(Rating => new ClsRatingOption
                            {
                                Rating = Field<string>(Rating, "RatingName"),
                                RatingShape = Field<string>(Rating, "RatingShape"),
                                RatingOptionID = Field<long>(Rating, "Ref_RatingOption_ID"),
                                RatingOption = Field<string>(Rating, "RatingOption"),
                                RatingIconCode = Field<string>(Rating, "RatingIconCode"),
                                RatingOptionValue = Field<int>(Rating, "RatingOptionValue"),
                                RatingOptionSequence = Field<int>(Rating, "RatingOptionSequence")
                            }).ToList()
                        }).ToList();
                        list.AddRange(response);
                    }
                }

                // Empty, not null, when the DataSet is null or has no tables.
                return list;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads every rating option of a domain as one flat list, with each item tagged by
        /// ObjectType and RatingID. This is the only method here that runs the helper on the
        /// calling thread and returns a plain list instead of a Task.
        /// </summary>
        public List<ClsRatingOption> GetObjectRatingOption(long DomainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;

                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // Blocks the caller until the procedure finishes, since there is no Task.Run here.
                DataSet Result = objDBHelper.ExecuteDataSet("[API].[GetObjectRatingOption]", ObJParameterCOl, CommandType.StoredProcedure);

                List<ClsRatingOption> list = new List<ClsRatingOption>();

                if (Result != null)
                {
                    if (Result.Tables.Count > 0)
                    {
                        // Each row of table 0 becomes one ClsRatingOption, with no grouping by
                        // rating or object type, unlike GetUserPendingRatings. An empty table
                        // yields an empty list.
                        var response = Result.Tables[0].AsEnumerable().Select(Rating => new ClsRatingOption
                        {
                            ObjectType = Field<string>(Rating, "ObjectType"),
                            RatingID = Field<long>(Rating, "Ref_Rating_ID"),
                            RatingOptionID = Field<long>(Rating, "Ref_RatingOption_ID"),
                            Rating = Field<string>(Rating, "RatingName"),
                            RatingShape = Field<string>(Rating, "RatingShape"),
                            RatingOption = Field<string>(Rating, "RatingOption"),
                            RatingIconCode = Field<string>(Rating, "RatingIconCode"),
                            RatingOptionValue = Field<int>(Rating, "RatingOptionValue"),
                            RatingOptionSequence = Field<int>(Rating, "RatingOptionSequence")
                        }).ToList();
                        list.AddRange(response);
                    }
                }

                // Empty when the DataSet is null or has no tables.
                return list;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the caller's rating choice for one module, including OptionID, Mode and Count, to
        /// the procedure. The table the procedure returns is mapped into ClsModuleRating items.
        /// </summary>
        public async Task<List<ClsModuleRating>> SetUserModuleRating(string UserCode,ClsUserRating ObjRating)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;
                // This DBParameter constructor is called without a direction argument, unlike the
                // other methods. The parameter direction is whatever that constructor sets.
                prm = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjRating.DomainID, DbType.Int64);
                paramCol.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Module_ID", ObjRating.ModuleID, DbType.Int64);
                paramCol.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ModuleType", ObjRating.ModuleType, DbType.String);
                paramCol.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@OptionID", ObjRating.OptionID, DbType.Int64);
                paramCol.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@Mode", ObjRating.Mode, DbType.String);
                paramCol.Add(prm);
                // Count is sent as Int64, although the counts read back below are Int32.
                prm = new DataHelper.DataHelper.DBParameter("@Count", ObjRating.Count, DbType.Int64);
                paramCol.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // A single result table is expected; a null table or one with no rows gives an
                // empty list.
                DataTable Dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[SetUserModuleRating]", paramCol, CommandType.StoredProcedure));

                List<ClsModuleRating> List = new List<ClsModuleRating>();
                if (Dt != null)
                {
                    if (Dt.Rows.Count > 0)
                    {
                        // Field<int> already yields an int, so the Convert.ToInt32 calls leave the
                        // value unchanged. Counts, Rating and Total_Votes must still be Int32
                        // columns and AVGRating a decimal column, or the unbox inside Field<T>
                        // throws InvalidCastException. Response is read as a nullable string.
                        var obj = Dt.AsEnumerable().Select(Row => new ClsModuleRating
                        {
                            Counts = Convert.ToInt32(Field<int>(Row, "Counts")),
                            Rating = Convert.ToInt32(Field<int>(Row, "Rating")),
                            Total_Votes = Convert.ToInt32(Field<int>(Row, "Total_Votes")),
                            AVGRating = Field<decimal>(Row, "AVGRating"),
                            Response = Field<string>(Row, "Response")

                        }).ToList();

                        List.AddRange(obj);
                    }
                }
                // Empty, not null, when the procedure returns no table or no rows.
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the forms assigned to a user together with one form-type descriptor. Both are
        /// read from a two-table result of a procedure in the DBO schema rather than API.
        /// </summary>
        public async Task<UserAssignedFormResponse> GetUserAssignedForms(RequestInfo objRequestInfo)
        {
            // The response and FormType are created up front, so objFormType is never null in the
            // result. When no type rows come back, its fields keep their defaults.
            UserAssignedFormResponse objResponseInfo = new UserAssignedFormResponse();
            List<clsUserAssignedFormMapping> objUserAssignedFormList = null;
            clsFormType FormType = new clsFormType();
            try
            {
                // Uses the object-initializer form of DBParameter. FormTypeCode is sent as Guid
                // and IsSurveyList as Boolean.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@UserCode", Type = DbType.String, Value = objRequestInfo.UserCode, ParamDirection = ParameterDirection.Input });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID, ParamDirection = ParameterDirection.Input });
                paramCol.Add(new DBParameter { Name = "@FormTypeCode", Type = DbType.Guid, Value = objRequestInfo.FormTypeCode, ParamDirection = ParameterDirection.Input });
                paramCol.Add(new DBParameter { Name = "@IsSurveyList", Type = DbType.Boolean, Value = objRequestInfo.IsSurveyList, ParamDirection = ParameterDirection.Input });
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);
                // Tables[0] and Tables[1] are both indexed below without a Tables.Count check, so
                // a result with fewer than two tables throws IndexOutOfRangeException.
                var objUserAssignedFormDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[DBO].[GetUserAssignedForms]", paramCol, CommandType.StoredProcedure));

                if (objUserAssignedFormDs != null && objUserAssignedFormDs.Tables[0].Rows.Count > 0)
                {
                    // The extension row.Field<T> is called directly, which behaves the same as the
                    // Field<T> wrapper. FormTypeCode is read as Guid?, so a NULL there becomes
                    // null. The other Guid, DateTime, bool and long columns must be non-null on
                    // every row.
                    objUserAssignedFormList = objUserAssignedFormDs.Tables[0].AsEnumerable().Select(row => new clsUserAssignedFormMapping
                    {
                        EnquiryCode = row.Field<Guid>("EnquiryCode"),
                        FormCode = row.Field<Guid>("FormCode"),
                        FormName = row.Field<string>("FormName"),
                        AssignmentDateTime = row.Field<DateTime>("AssignmentDateTime"),
                        StartDateTime = row.Field<DateTime>("StartDateTime"),
                        ExpiryDateTime = row.Field<DateTime>("ExpiryDateTime"),
                        DueDate = row.Field<DateTime>("DueDate"),
                        DeepLink = row.Field<Guid>("DeepLink"),
                        IsMailSend = row.Field<bool>("IsMailSend"),
                        SurveyStatus = row.Field<string>("SurveyStatus"),
                        SurveyFormStatus = row.Field<string>("SurveyFormStatus"),
                        SurveyThumbnailImage = row.Field<string>("SurveyThumbnailImage"),
                        SurveyDescription = row.Field<string>("SurveyDescription"),
                        AssignmentID = row.Field<long>("AssignmentId"),
                        FormTypeCode = row.Field<Guid?>("FormTypeCode"),
                        FormTypeName = row.Field<string>("FormTypeName"),
                        LeftMenuName = row.Field<string>("LeftMenuName"),
                        LeftMenuURL = row.Field<string>("LeftMenuURL")
                    }).ToList();
                }
                else
                {
                    // Assigned an empty list, so objUserAssignedFormList is never null in the
                    // response.
                    objUserAssignedFormList = new List<clsUserAssignedFormMapping>();
                }
                if (objUserAssignedFormDs != null && objUserAssignedFormDs.Tables[1].Rows.Count > 0 && objUserAssignedFormDs.Tables[1] != null)
                {
                    // Every iteration writes into the same FormType object, so after the loop it
                    // holds only the last row's values. For example, with three type rows the
                    // first two are overwritten.
                    for (int i = 0; i < objUserAssignedFormDs.Tables[1].Rows.Count; i++)
                    {
                        // Values are read through the untyped indexer, where ToString turns DBNull
                        // into an empty string. A NULL FormTypeCode therefore makes new Guid throw
                        // FormatException, while NULL names become empty strings rather than null.
                        FormType.FormTypeCode = new Guid(objUserAssignedFormDs.Tables[1].Rows[i]["FormTypeCode"].ToString());
                        FormType.FormTypeName = objUserAssignedFormDs.Tables[1].Rows[i]["FormTypeName"].ToString();
                        FormType.LeftMenuName = objUserAssignedFormDs.Tables[1].Rows[i]["LeftMenuName"].ToString();
                        FormType.LeftMenuURL = objUserAssignedFormDs.Tables[1].Rows[i]["LeftMenuURL"].ToString();
                    }
                }
                // Both parts are attached only after both tables have been read, so nothing
                // half-built is returned when a read throws.
                objResponseInfo.objUserAssignedFormList = objUserAssignedFormList;
                objResponseInfo.objFormType = FormType;
            }
            catch
            {
                throw;
            }
            // Reached only when nothing threw, since the catch rethrows the original exception.
            return objResponseInfo;
        }

        /// <summary>
        /// Loads the questions and rating options of the feedback form for an object type in a
        /// domain. It uses the same two-table layout and single-container result as
        /// GetUserFeedbackForm, but takes no user code.
        /// </summary>
        public async Task<List<ClsFeedBackForm>> GetUserObjectFeedback(long DomainID, string ObjectType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;
                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                DataSet Ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserObjectFeedback]", ObJParameterCOl, CommandType.StoredProcedure));

                ClsFeedBackForm Data = new ClsFeedBackForm();
                List<ClsFeedBackForm> Form = new List<ClsFeedBackForm>();

                if (Ds != null)
                {
                    #region Form

                    // As in GetUserFeedbackForm, the table count is tested first, and missing
                    // question rows leave FeedbackForm unset.
                    if (Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                    {
                        var FeedQuest = Ds.Tables[0].AsEnumerable().Select(Row => new ClsFeedbackForm
                        {
                            Ref_FC_ID = Field<long>(Row, "Ref_FC_ID"),
                            Ref_FF_ID = Field<long>(Row, "Ref_FF_ID"),
                            Ref_FQ_ID = Field<long>(Row, "Ref_FQ_ID"),
                            Ref_CQM_ID = Field<long>(Row, "Ref_CQM_ID"),
                            Feedback_CategoryType = Field<string>(Row, "CategoryType"),
                            Feedback_CategoryName = Field<string>(Row, "Feedback_CategoryName"),
                            Feedback_Question = Field<string>(Row, "Feedback_Question"),
                            FeedBack_FormIndicator = Field<string>(Row, "FeedBack_FormIndicator"),
                            QuestionType = Field<string>(Row, "FBORenderControl_Name"),
                            Category_SequenceNo = Field<int>(Row, "Category_SequenceNo"),
                            FQuestion_SequenceNo = Field<int>(Row, "FQuestion_SequenceNo"),
                            CategoryViewOnFeedback = Field<bool>(Row, "CategoryViewOnFeedback"),
                            IsMandatory = Field<bool>(Row, "IsMandatory")
                        }).ToList();

                        Data.FeedbackForm = FeedQuest;
                    }

                    if (Ds.Tables.Count > 1 && Ds.Tables[1].Rows.Count > 0)
                    {
                        // Table 1 is first projected into Feedback_Rating items, which are then
                        // copied into the FeedbackRating type the container holds.
                        var FeedbackRatingDetails = Ds.Tables[1].AsEnumerable().Select(Row => new Feedback_Rating
                        {
                            Ref_FQ_ID = Field<long>(Row, "Ref_FQ_ID"),
                            Ref_Rating_ID = Field<long>(Row, "Ref_Rating_ID"),
                            Ref_RatingOption_ID = Field<long>(Row, "Ref_RatingOption_ID"),
                            RatingShape = Field<string>(Row, "RatingShape"),
                            RatingOption = Field<string>(Row, "RatingOption"),
                            RatingIconCode = Field<string>(Row, "RatingIconCode"),
                            RatingOptionSequence = Field<int>(Row, "RatingOptionSequence"),
                        }).ToList();
                        // RatingOptionValue is neither read from the row nor copied here. So,
                        // unlike GetUserFeedbackForm, every option returned by this method leaves
                        // that property unset.
                        Data.FeedbackRating = FeedbackRatingDetails.Select(x => new FeedbackRating
                        {
                            Ref_FQ_ID = x.Ref_FQ_ID,
                            Ref_Rating_ID = x.Ref_Rating_ID,
                            Ref_RatingOption_ID = x.Ref_RatingOption_ID,
                            RatingShape = x.RatingShape,
                            RatingOption = x.RatingOption,
                            RatingIconCode = x.RatingIconCode,
                            RatingOptionSequence = x.RatingOptionSequence
                        }).ToList();
                    }
                    // A non-null DataSet always yields exactly one container, filled or not, and a
                    // null DataSet yields an empty list.
                    Form.Add(Data);

                    #endregion Form
                }

                return Form;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rating options for one object, user, domain and object type. Each row
        /// carries both the option's RatingOptionID and a UserOptionID supplied by the procedure.
        /// </summary>
        public async Task<List<ClsRatingOption>> GetUserObjectRating(long DomainID, long UserID, string ObjectType, long ObjectID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;

                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@Ref_User_ID ", UserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ObjectType ", ObjectType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ObjectID ", ObjectID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);

                // Only table 0 is read; any further tables in the result are ignored.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserObjectRating]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsRatingOption> list = new List<ClsRatingOption>();

                if (Result != null)
                {
                    if (Result.Tables.Count > 0)
                    {
                        // UserOptionID, RatingOptionID and the two int columns are unboxed as
                        // non-null values, so the procedure must supply them on every row. The
                        // text columns may be NULL and map to null.
                        var response = Result.Tables[0].AsEnumerable().Select(Rating => new ClsRatingOption
                        {
                            Rating = Field<string>(Rating, "RatingName"),
                            RatingShape = Field<string>(Rating, "RatingShape"),
                            RatingOptionID = Field<long>(Rating, "Ref_RatingOption_ID"),
                            UserOptionID = Field<long>(Rating, "Ref_UserOption_ID"),
                            RatingOption = Field<string>(Rating, "RatingOption"),
                            RatingIconCode = Field<string>(Rating, "RatingIconCode"),
                            RatingOptionValue = Field<int>(Rating, "RatingOptionValue"),
                            RatingOptionSequence = Field<int>(Rating, "RatingOptionSequence")
                        }).ToList();
                        list.AddRange(response);
                    }
                }

                return list;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns an average rating for one object together with per-option user counts. Both come
        /// from a two-table result.
        /// </summary>
        public async Task<List<ClsObjectAvgRating>> GetObjectAvgRating(long DomainID, long UserID, string ObjectType, long ObjectID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter prm;

                prm = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@Ref_User_ID ", UserID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ObjectType ", ObjectType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);
                prm = new DataHelper.DataHelper.DBParameter("@ObjectID ", ObjectID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(prm);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(this.configuration);
                // Created before the call and returned empty if the DataSet is null or has no
                // tables.
                List<ClsObjectAvgRating> ObjResponse = new List<ClsObjectAvgRating>();

                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetObjectAvgRating]", ObJParameterCOl, CommandType.StoredProcedure));

                if (Result != null)
                {
                    if (Result.Tables.Count > 0)
                    {
                        // Table 1 is not filtered per row, so every row of table 0 receives the
                        // full option list. Example: one row in table 0 with AvgRating 4 and five
                        // option rows in table 1 give one ClsObjectAvgRating holding all five
                        // options with their UserCount values. AvgRating must be an Int32 column,
                        // and a second table is required whenever table 0 has rows.
                        var response = Result.Tables[0].AsEnumerable().Select(row => new ClsObjectAvgRating
                        {
                            AvgRating = Field<int>(row, "AvgRating"),
                            RatingOption = Result.Tables[1].AsEnumerable().Select(Rating => new ClsAvgRatingOption
                            {
                                Option = Field<string>(Rating, "RatingOption"),
                                OptionShape = Field<string>(Rating, "RatingShape"),
                                OptionIconCode = Field<string>(Rating, "RatingIconCode"),
                                OptionValue = Field<int>(Rating, "RatingOptionValue"),
                                OptionSequence = Field<int>(Rating, "RatingOptionSequence"),
                                UserCount = Field<int>(Rating, "UserCount")
                            }).ToList()
                        }).ToList();
                        ObjResponse.AddRange(response);
                    }
                }

                return ObjResponse;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Empty because the class owns nothing disposable: each helper is created and dropped
        /// within its own method call.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
