/*
*This file contains all assessment methods which are used in different controller 
*/
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Assessment;
using Galravia.API.Entity.Assignment;
using Newtonsoft.Json;
using Galravia.API.Security;
using Microsoft.AspNetCore.Http;
using Galravia.API.Entity.Shared;
using System.Text;

namespace Galravia.API.DataAccessLayer.Assessment
{
    /// <summary>
    /// Data access for assessments: each public method packs its arguments into a DataHelper
    /// parameter collection, builds a new MSSqlDBHelper from the stored configuration, runs a
    /// stored procedure and maps the returned rows by column name into entity objects.
    /// GetAssessmentDetails runs no procedure on a cache hit, and subjective or typing submissions
    /// make one call per answer option before the final one. No helper or parameter object outlives
    /// a call. The only state shared across calls is the configuration and the cache given to the
    /// constructor, and only GetAssessmentDetails reads or writes the cache.
    /// </summary>
    public class AssessmentDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Configuration passed to every MSSqlDBHelper this class creates. It is assigned once in
        /// the constructor and only read afterwards, so every helper is built from the same
        /// settings object.
        /// </summary>
        private IConfiguration _configuration = null;
        /// <summary>
        /// Cache used only by GetAssessmentDetails, which stores assessment detail lists under keys
        /// of the form Assessment_ followed by the assessment id. It is readonly, so it cannot be
        /// replaced after construction.
        /// </summary>
        private readonly RedisCacheService _cache;         

        /// <summary>
        /// Both dependencies are stored without checks. A null cache fails only later, with a
        /// NullReferenceException inside GetAssessmentDetails, and a null configuration is passed
        /// on unchanged to every helper.
        /// </summary>
        public AssessmentDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _configuration = iconfiguration;
            _cache = cache;
        }
        #region All Assessments        
        /*
        //Description: This function is to get all assessment topic list based on user id
        //Arguments: Domain id, user code
        */
        public async Task<List<ClsAssessmentTopicList>> GetUserAssignedAssessmentTopicList(string UserCode, long DomainID, string Mandatory, string Availibility, string Status)
        {
            try
            {
                // A new parameter collection is built for every call, so concurrent calls on the
                // same instance never share parameter objects. Each entry is identified by the
                // name given here.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_Ref_Domain_ID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Ref_Domain_ID);

                DataHelper.DataHelper.DBParameter pobjDBParams_Mandatory = new DataHelper.DataHelper.DBParameter("@Mandatory", Mandatory, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Mandatory);

                DataHelper.DataHelper.DBParameter pobjDBParams_Availibility = new DataHelper.DataHelper.DBParameter("@Availibility", Availibility, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Availibility);

                DataHelper.DataHelper.DBParameter pobjDBParams_Status = new DataHelper.DataHelper.DBParameter("@Status", Status, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Status);

                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);


                // The helper is created per call from the stored configuration and is not kept on
                // the instance.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataSet is synchronous. Task.Run moves the blocking database call to a
                // thread-pool thread, so the awaiting request thread is released while the
                // procedure runs. The DataSet holds one DataTable per result set, and only the
                // first is read here.
                DataSet Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[dbo].[GetUserAssignedAssessmentTopicList]", ObJParameterCOl, CommandType.StoredProcedure); });

                List<ClsAssessmentTopicList> ObjClsAssessmentTopicList = new List<ClsAssessmentTopicList>();

                // With no DataSet, no tables or no rows, the mapping is skipped. The empty list
                // created above is returned, so callers get an empty list rather than null when a
                // user has no assigned topics.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // Each row becomes one ClsAssessmentTopicList, read by column name with
                    // DataRow.Field<T>. Value-type fields such as the long ids and the int
                    // counters throw InvalidCastException if the column holds a database NULL,
                    // while string fields such as Topic_image simply come back null. A column
                    // missing from the result throws ArgumentException, so renaming a column in
                    // the procedure breaks this mapping.
                    IList<ClsAssessmentTopicList> PostList = Result.Tables[0].AsEnumerable().Select(TopicListRow => new ClsAssessmentTopicList
                    {
                        Topic_ID = TopicListRow.Field<long>("Ref_Topic_ID"),
                        ParentID = TopicListRow.Field<long>("ParentID"),
                        Topic_Name = TopicListRow.Field<string>("Topic_Name"),
                        Topic_image = TopicListRow.Field<string>("TopicImage"),
                        Topic_Description = TopicListRow.Field<string>("TopicDescription"),
                        Completed = TopicListRow.Field<int>("Completed"),
                        InProgress = TopicListRow.Field<int>("InProgress"),
                        NotDeclared = TopicListRow.Field<int>("NotDeclared"),
                        UnderEvaluation = TopicListRow.Field<int>("UnderEvaluation"),
                        NotStarted = TopicListRow.Field<int>("NotStarted"),
                        IsParent = TopicListRow.Field<int>("IsParent"),
                        IsContentAvailable = TopicListRow.Field<int>("IsContentAvailable")
                    }).ToList();
                    // Rows keep the order the procedure returned them in. Nothing is sorted or
                    // deduplicated here, so a topic returned twice appears twice in the result.
                    ObjClsAssessmentTopicList.AddRange(PostList);


                }

                return ObjClsAssessmentTopicList;

            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace. The
                // try/catch adds no handling, and database errors reach the caller unchanged.
                throw;
            }
        }

        /*
         //Description: This function is to get all assessments in a topic based on id
         //Arguments: Domain id, user code, topic id
         */
        public async Task<List<ClsAssessment>> GetUserAssignedTopicAssessmentList(string UserCode, long DomainID, long TopicID)
        {
            // Lists the assessments inside one topic for a user. Domain, topic and user code go to
            // the procedure, and each returned row becomes a ClsAssessment. Each one carries both
            // the assessment id and the assignment id, the pair that
            // GetUserAssessmentStatusDetails and GetAssessmentQuestionOptionList take as inputs.
            try
            {

                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_Ref_Domain_ID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Ref_Domain_ID);

                DataHelper.DataHelper.DBParameter pobjDBParams_TopicID = new DataHelper.DataHelper.DBParameter("@TopicID", TopicID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_TopicID);

                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Runs on a thread-pool thread like the other async reads. The topic id narrows
                // the result to one topic, while domain and user code scope it to the caller.
                DataSet Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[dbo].[GetUserAssignedTopicAssessmentList]", ObJParameterCOl, CommandType.StoredProcedure); });

                List<ClsAssessment> ObjClsAssessment = new List<ClsAssessment>();


                // Only the first table is checked and mapped. A first table with no rows yields
                // the empty list created above.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // AssignmentID comes from the Ref_UAssAign_ID column, and isMandatory from a
                    // column that must hold a bit value, because Field<Boolean> cannot cast an
                    // integer or string column. AssignmentOrder and AssignmentVersionNo are ints
                    // and must be non-NULL. Duration, sequence and status stay strings exactly as
                    // the procedure formats them.
                    IList<ClsAssessment> PostList = Result.Tables[0].AsEnumerable().Select(assessmentRow => new ClsAssessment
                    {
                        id = assessmentRow.Field<long>("Ref_Assestment_ID"),
                        Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                        AssignmentID = assessmentRow.Field<long>("Ref_UAssAign_ID"),
                        AssignmentOrder = assessmentRow.Field<int>("AssignmentOrder"),
                        AssignmentVersionNo = assessmentRow.Field<int>("AssignmentVersionNo"),
                        name = assessmentRow.Field<string>("Assessment_Name"),
                        description = assessmentRow.Field<string>("description"),
                        sequence = assessmentRow.Field<string>("sequence"),
                        status = assessmentRow.Field<string>("status"),
                        duration = assessmentRow.Field<string>("Duration"),
                        certificate = assessmentRow.Field<string>("certificate"),
                        thumbnailURL = assessmentRow.Field<string>("thumbnailURL"),
                        scoreDisplayType = assessmentRow.Field<string>("scoreDisplayType"),
                        isMandatory = assessmentRow.Field<Boolean>("IsMandatory"),
                        availability = assessmentRow.Field<string>("Availability"),
                    }).ToList();

                    ObjClsAssessment.AddRange(PostList);

                }

                // Returns the mapped list, or the empty list when the procedure returned no rows.
                return ObjClsAssessment;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /*
        //Description: This function is to get assessment configuration and details based on id
        //Arguments: Domain id, user code, assessment id
        */
        public async Task<List<ClsAssessment>> GetAssessmentDetails(string UserCode, long DomainID, long AssessmentID)
        {
            // Read-through cache: the cache service is consulted first, and the database is
            // queried only on a miss. A non-empty result is then stored for later calls.
            try
            {
                // The key is built from the assessment id alone, so AssessmentID 42 gives
                // Assessment_42. DomainID and UserCode therefore do not change what a cache hit
                // returns. UserCode is not sent to the procedure either, so the data is the same
                // for every user of that assessment.
                List<ClsAssessment> ObjClsAssessment = _cache.GetCache<List<ClsAssessment>>("Assessment_" + Convert.ToString(AssessmentID));
                // A null from the cache is treated as a miss, and only then is the database
                // queried.
                if (ObjClsAssessment == null)
                {                
                    DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();

                    DataHelper.DataHelper.DBParameter pobjDBParams_Ref_Domain_ID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                    ObJParameterCOl.Add(pobjDBParams_Ref_Domain_ID);
                    
                    DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssessmentID", AssessmentID, DbType.Int64, ParameterDirection.Input);
                    ObJParameterCOl.Add(pobjDBParams_AssessmentID);

                    DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                    // This procedure is read as two result sets: Tables[0] holds the topic rows
                    // and Tables[1] holds the assessment rows.
                    DataSet Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[GetUserAssessmentsDetails]", ObJParameterCOl, CommandType.StoredProcedure); });

                    // A new list replaces the null cache result, so the method returns an empty
                    // list rather than null when nothing is found.
                    ObjClsAssessment = new List<ClsAssessment>();

                    List<ClsTopicList> tops = new List<ClsTopicList>();
                    // The row check is on the topic table. When it has no rows, nothing is mapped
                    // or cached and the empty list is returned, so the next call for the same id
                    // queries the database again.
                    if (Result != null && Result.Tables[0].Rows.Count > 0)
                    {
                        // Each topic row keeps its own id, the id of its parent (from
                        // Topic_ParentID) and its name, in the order the procedure returned them.
                        IList<ClsTopicList> tlist = Result.Tables[0].AsEnumerable().Select(TopicListRow => new ClsTopicList
                        {
                            Topic_ID = TopicListRow.Field<long>("Ref_Topic_ID"),
                            ParentID = TopicListRow.Field<long>("Topic_ParentID"),
                            Topic_Name = TopicListRow.Field<string>("Topic_Name")
                        }).ToList();
                        tops.AddRange(tlist);

                        // Assessment settings are mapped from Tables[1]. Several values arrive as
                        // strings (price, duration, passingPercentage, start and end dates,
                        // ResultDateAndtime) and are passed through without parsing.
                        // lockOnAttempts, AssessmentQuestiontime and the Boolean flags are typed,
                        // so each throws InvalidCastException on a database NULL.
                        IList<ClsAssessment> PostList = Result.Tables[1].AsEnumerable().Select(assessmentRow => new ClsAssessment
                        {
                            id = assessmentRow.Field<long>("Ref_Assestment_ID"),
                            Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                            feedbackID = assessmentRow.Field<long>("Ref_FF_ID"),
                            name = assessmentRow.Field<string>("Assessment_Name"),
                            type = assessmentRow.Field<string>("AssessmentType"),
                            description = assessmentRow.Field<string>("Description"),
                            certificate = assessmentRow.Field<string>("IsCertificate"),
                            thumbnailURL = assessmentRow.Field<string>("R_image"),
                            price = assessmentRow.Field<string>("Price"),
                            sequence = assessmentRow.Field<string>("sequence"),
                            duration = assessmentRow.Field<string>("Assessment_Duration"),
                            passingPercentage = assessmentRow.Field<string>("PassingScore"),
                            startDate = assessmentRow.Field<string>("AssessmentStartDate"),
                            endDate = assessmentRow.Field<string>("AssessmentEndDate"),
                            scoreDisplayType = assessmentRow.Field<string>("ScoreDisplay_Text"),
                            lockOnAttempts = assessmentRow.Field<int>("AssessmentLockOnAttempts"),
                            displayResultType = assessmentRow.Field<string>("DisplayResultType"),
                            ResultDateAndtime = assessmentRow.Field<string>("ResultDateAndtime"),
                            TimeBaseAssessment = assessmentRow.Field<string>("TimeBaseAssessment"),
                            AssessmentQuestiontime = assessmentRow.Field<long>("AssessmentQuestiontime"),
                            Instructions = assessmentRow.Field<string>("Instructions"),
                            isMandatory = assessmentRow.Field<Boolean>("IsMandatory"),
                            IsFeedbackMandatory = assessmentRow.Field<Boolean>("IsFeedbackMandatory"),
                            IsFeedBackInPopUp = assessmentRow.Field<Boolean>("IsFeedBackInPopUp"),
                            IsResume = assessmentRow.Field<Boolean>("IsResume"),
                            IsRepeatAllowed = assessmentRow.Field<Boolean>("IsRepeatAllowed"),
                            IsQuesRandomize = assessmentRow.Field<Boolean>("IsQuesRandomize"),
                            IsRandomizeOptions = assessmentRow.Field<Boolean>("IsRandomizeOptions"),
                            LockAfterPassed = assessmentRow.Field<Boolean>("LockAfterPassed"),
                            SkipQuestions = assessmentRow.Field<Boolean>("SkipQuestions"),
                            IsPreview = assessmentRow.Field<Boolean>("IsPreview"),
                            IsCategorize = assessmentRow.Field<Boolean>("IsCategorize"),
                            CategoryGrouping = assessmentRow.Field<Boolean>("CategoryGrouping"),
                            ShowCategory = assessmentRow.Field<Boolean>("ShowCategory"),
                            ShowComplexity = assessmentRow.Field<Boolean>("ShowComplexity"),
                            ShowCategoryCutOff= assessmentRow.Field<Boolean>("ShowCategoryCutOff"),
                            IsCompetencyBasedQuestion = assessmentRow.Field<Boolean>("IsCompetencyBasedQuestion")
                        }).ToList();
                        ObjClsAssessment.AddRange(PostList);
                        // The topic list is attached to the first assessment only. Any further
                        // entries keep whatever topics value a new ClsAssessment has. This same
                        // shape is what gets cached, so a cache hit returns it too.
                        ObjClsAssessment[0].topics = tops;
                        
                        // Cached for 20 hours under the key built above. This method never
                        // refreshes the entry before it expires, so settings changed in the
                        // database within that window are not seen here until the entry lapses.
                        _cache.SetCache("Assessment_" + Convert.ToString(AssessmentID), ObjClsAssessment, TimeSpan.FromHours(20));
                    }
                }                
                // Returns either the cached list or the freshly mapped one; neither path returns
                // null.
                return ObjClsAssessment;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /*
        //Description: This function is to get user assignment and attempt/review status of an assessment based on id
        //Arguments: Domain id, user code, assessment id, assignment id
        */
        public async Task<List<ClsAssessment>> GetUserAssessmentStatusDetails(string UserCode, long DomainID, long assessID, long AssignmentID)
        {
            // Per-user state of one assessment assignment. Domain, assignment, assessment and user
            // code are sent, and each row of the returned table becomes a ClsAssessment with
            // status, score, review state, enrolment, due date and attempt count filled in. Other
            // ClsAssessment members keep their defaults.
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_Ref_Domain_ID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_Ref_Domain_ID);

                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@AssignmentID", AssignmentID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_AssignmentID);

                DataHelper.DataHelper.DBParameter pobjDBParams_AssessID = new DataHelper.DataHelper.DBParameter("@AssessID", assessID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_AssessID);

                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataTable returns a single table rather than a DataSet, so only one
                // result set from this procedure is used.
                DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetUserAssessmentDetails]", ObJParameterCOl, CommandType.StoredProcedure); });

                List<ClsAssessment> ObjClsAssessment = new List<ClsAssessment>();

                // No table or no rows gives an empty list rather than null.
                if (Result != null && Result.Rows.Count > 0)
                {
                    // score and assessementAttempts are int columns, and id, AssignmentID and
                    // LPAssignmentID are long columns, so all of them must be non-NULL in every
                    // row. Dates, duration and percentage come through as strings in whatever
                    // format the procedure produces.
                    IList<ClsAssessment> PostList = Result.AsEnumerable().Select(assessmentRow => new ClsAssessment
                    {
                        id = assessmentRow.Field<long>("Id"),
                        AssignmentID = assessmentRow.Field<long>("AssignmentID"),
                        LPAssignmentID = assessmentRow.Field<long>("LPAssignmentID"),
                        AssignmentVersionNo = assessmentRow.Field<int>("AssignmentVersionNo"),
                        price = assessmentRow.Field<string>("Price"),
                        AddToCart = assessmentRow.Field<string>("AddToCart"),
                        status = assessmentRow.Field<string>("Status"),
                        score = assessmentRow.Field<int>("Score"),
                        feedBack = assessmentRow.Field<string>("FeedBack"),
                        reviewStatus = assessmentRow.Field<string>("ReviewStatus"),
                        percentage = assessmentRow.Field<string>("Percentage"),
                        IsEnrolled = assessmentRow.Field<string>("IsEnrolled"),
                        availability = assessmentRow.Field<string>("Availability"),
                        certificateURL = assessmentRow.Field<string>("CertificateURL"),
                        totalDuration = assessmentRow.Field<string>("TotalDuration"),
                        dueDateTime = assessmentRow.Field<string>("AssessmentDueDateTime"),
                        Date = assessmentRow.Field<string>("Assesment_Date"),
                        assessementAttempts = assessmentRow.Field<int>("AssessementAttempts"),
                        expiry_Comment = assessmentRow.Field<string>("Expiry_Comment")

                    }).ToList();

                    ObjClsAssessment.AddRange(PostList);

                }

                return ObjClsAssessment;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /*
        //Description: This function is to set user assessment attempt based on id
        //Arguments: Domain id, user code, assessment id, assignment id, question thrown, coupon code
        */
        public async Task<ClsResponseInfo> SetUserAssessmentAttempts(long DomainID, string UserCode, long AssestmentID, long AssignmentID, int QuestionThrown, string CouponCode)
        {
            // Records the start of an attempt. Domain, assignment, assessment, user code and the
            // number of questions served go to the procedure, and its single scalar result decides
            // the response.
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // These parameters are built without a ParameterDirection argument, so direction
                // is left to the DBParameter constructor's default.
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);

                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@AssignmentID", AssignmentID, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);

                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssessmentID", AssestmentID, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);

                DataHelper.DataHelper.DBParameter pobjDBParams_QuestionThrown = new DataHelper.DataHelper.DBParameter("@QuestionThrown", QuestionThrown, DbType.Int32);
                paramCol.Add(pobjDBParams_QuestionThrown);

                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Created before the database call so it can be returned even when the scalar is
                // not positive.
                ClsResponseInfo ObjResponse = new ClsResponseInfo();

                // ExecuteScalar yields the first column of the first row. Convert.ToInt64 turns a
                // null result into 0 and parses numeric values, so a scalar of 1057 becomes 1057.
                // A non-numeric string throws FormatException and DBNull throws
                // InvalidCastException, and both propagate to the caller.
                long rowsAffected = await Task.Run(() => { return Convert.ToInt64(objDBHelper.ExecuteScalar("[dbo].[SetUserAssessmentAttempts]", paramCol, CommandType.StoredProcedure)); });

                // Only a positive scalar counts as success: 1057 gives message Success and
                // ObjectID 1057. Zero or a negative value returns the response exactly as its
                // constructor left it.
                if (rowsAffected > 0)
                {
                    ObjResponse.message = "Success";
                    ObjResponse.ObjectID = rowsAffected;
                }

                return ObjResponse;

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Dashboard page of recently assigned assessments for a user. The procedure does the
        /// paging from startIndex and count, and this method only maps the page it returns. Unlike
        /// the async methods above, it runs synchronously on the caller's thread.
        /// </summary>
        public List<ClsQuickViewAssessment> GetRecentlyAssignedAssessment(long domainId, string UserCode, int startIndex, int count)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_domainId = new DataHelper.DataHelper.DBParameter("@domainId", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_domainId);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@userCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);
                DataHelper.DataHelper.DBParameter pobjDBParams_startIndex = new DataHelper.DataHelper.DBParameter("@startIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_startIndex);
                DataHelper.DataHelper.DBParameter pobjDBParams_count = new DataHelper.DataHelper.DBParameter("@count", count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_count);

                // The helper is built with the extra argument replication, which the non-list
                // methods of this class do not pass. These list reads therefore use whatever
                // connection that name selects inside the helper, not the default one.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                // Called directly, without Task.Run or await, so the calling thread blocks until
                // the procedure returns.
                DataTable Result = objDBHelper.ExecuteDataTable("[API].[RecentAssignedAssessments]", ObJParameterCOl, CommandType.StoredProcedure);
                List<ClsQuickViewAssessment> ObjAssessmentList = new List<ClsQuickViewAssessment>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Quick-view rows are lighter than ClsAssessment: ids, name, status, score,
                    // duration and dates. startDate is taken from AssessmentAssignedDate and
                    // endDate from AssessmentEndDate. The three sibling list methods reuse this
                    // shape with slightly different columns.
                    IList<ClsQuickViewAssessment> PostList = Result.AsEnumerable().Select(assessmentRow => new ClsQuickViewAssessment
                    {
                        id = assessmentRow.Field<long>("Id"),
                        Ref_Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                        AssignmentID = assessmentRow.Field<long>("Ref_UAssAign_ID"),
                        AssignmentVersionNo=assessmentRow.Field<int>("AssignmentVersionNo"),
                        name = assessmentRow.Field<string>("name"),
                        status = assessmentRow.Field<string>("status"),
                        score = assessmentRow.Field<int>("score"),
                        duration = assessmentRow.Field<string>("duration"),
                        DueDateTime = assessmentRow.Field<string>("DueDateTime"),
                        startDate = assessmentRow.Field<string>("AssessmentAssignedDate"),
                        endDate = assessmentRow.Field<string>("AssessmentEndDate")
                }).ToList();

                    ObjAssessmentList.AddRange(PostList);
                }
                // A table with no rows gives an empty list; the page contents and their order are
                // whatever the procedure returned.
                return ObjAssessmentList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same inputs, replication helper and mapping as GetRecentlyAssignedAssessment, but it
        /// reads from the upcoming-expiry procedure. DueDateTime and endDate are filled from the
        /// DueDateTime and AssessmentEndDate columns.
        /// </summary>
        public List<ClsQuickViewAssessment> GetUpcomingExpireAssessment(long domainId, string UserCode, int startIndex, int count)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_domainId = new DataHelper.DataHelper.DBParameter("@domainId", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_domainId);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@userCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);
                DataHelper.DataHelper.DBParameter pobjDBParams_startIndex = new DataHelper.DataHelper.DBParameter("@startIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_startIndex);
                DataHelper.DataHelper.DBParameter pobjDBParams_count = new DataHelper.DataHelper.DBParameter("@count", count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_count);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                // Blocks synchronously like the other quick-view lists.
                DataTable Result = objDBHelper.ExecuteDataTable("[API].[UpcomingExpiryAssessments]", ObJParameterCOl, CommandType.StoredProcedure);
                List<ClsQuickViewAssessment> ObjAssessmentList = new List<ClsQuickViewAssessment>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsQuickViewAssessment> PostList = Result.AsEnumerable().Select(assessmentRow => new ClsQuickViewAssessment
                    {
                        id = assessmentRow.Field<long>("Id"),
                        Ref_Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                        AssignmentID = assessmentRow.Field<long>("Ref_UAssAign_ID"),
                        AssignmentVersionNo = assessmentRow.Field<int>("AssignmentVersionNo"),
                        name = assessmentRow.Field<string>("name"),
                        status = assessmentRow.Field<string>("status"),
                        score = assessmentRow.Field<int>("score"),
                        duration = assessmentRow.Field<string>("duration"),
                        DueDateTime = assessmentRow.Field<string>("DueDateTime"),
                        startDate = assessmentRow.Field<string>("AssessmentAssignedDate"),
                        endDate = assessmentRow.Field<string>("AssessmentEndDate")
                    }).ToList();

                    ObjAssessmentList.AddRange(PostList);
                }
                return ObjAssessmentList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Recently accessed variant with the same inputs and helper. Its mapping has no
        /// DueDateTime or endDate and instead fills LAST_UPDATED_DATETIME from the LastAccessedOn
        /// column, so the procedure must return that column.
        /// </summary>
        public List<ClsQuickViewAssessment> GetRecentlyAccessedAssessment(long domainId, string UserCode, int startIndex, int count)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_domainId = new DataHelper.DataHelper.DBParameter("@domainId", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_domainId);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@userCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);
                DataHelper.DataHelper.DBParameter pobjDBParams_startIndex = new DataHelper.DataHelper.DBParameter("@startIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_startIndex);
                DataHelper.DataHelper.DBParameter pobjDBParams_count = new DataHelper.DataHelper.DBParameter("@count", count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_count);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                // Runs synchronously on the replication helper; score is an int and must be
                // non-NULL in every row.
                DataTable Result = objDBHelper.ExecuteDataTable("[API].[RecentAccessedAssessments]", ObJParameterCOl, CommandType.StoredProcedure);
                List<ClsQuickViewAssessment> ObjAssessmentList = new List<ClsQuickViewAssessment>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsQuickViewAssessment> PostList = Result.AsEnumerable().Select(assessmentRow => new ClsQuickViewAssessment
                    {
                        id = assessmentRow.Field<long>("Id"),
                        Ref_Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                        AssignmentID = assessmentRow.Field<long>("Ref_UAssAign_ID"),
                        AssignmentVersionNo = assessmentRow.Field<int>("AssignmentVersionNo"),
                        name = assessmentRow.Field<string>("name"),
                        status = assessmentRow.Field<string>("status"),
                        score = assessmentRow.Field<int>("score"),
                        duration = assessmentRow.Field<string>("duration"),
                        startDate = assessmentRow.Field<string>("AssessmentAssignedDate"),
                        LAST_UPDATED_DATETIME = assessmentRow.Field<string>("LastAccessedOn")                      
                }).ToList();

                    ObjAssessmentList.AddRange(PostList);
                }
                return ObjAssessmentList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Mandatory-assessment variant of the quick-view lists. It is mapped like the recently
        /// assigned one, except that its dates come from the AssignedDate and EndDate columns
        /// rather than AssessmentAssignedDate and AssessmentEndDate.
        /// </summary>
        public List<ClsQuickViewAssessment> GetUserMandatoryAssessmentList(long domainId, string UserCode, int startIndex, int count)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_domainId = new DataHelper.DataHelper.DBParameter("@domainId", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_domainId);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@userCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);
                DataHelper.DataHelper.DBParameter pobjDBParams_startIndex = new DataHelper.DataHelper.DBParameter("@startIndex", startIndex, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_startIndex);
                DataHelper.DataHelper.DBParameter pobjDBParams_count = new DataHelper.DataHelper.DBParameter("@count", count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_count);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration, "replication");
                // Same synchronous replication read as the other quick-view lists, against the
                // mandatory-list procedure.
                DataTable Result = objDBHelper.ExecuteDataTable("[API].[GetUserMandatoryAssessmentList]", ObJParameterCOl, CommandType.StoredProcedure);
                List<ClsQuickViewAssessment> ObjAssessmentList = new List<ClsQuickViewAssessment>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsQuickViewAssessment> PostList = Result.AsEnumerable().Select(assessmentRow => new ClsQuickViewAssessment
                    {
                        id = assessmentRow.Field<long>("Id"),
                        Ref_Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                        AssignmentID = assessmentRow.Field<long>("Ref_UAssAign_ID"),
                        AssignmentVersionNo = assessmentRow.Field<int>("AssignmentVersionNo"),
                        name = assessmentRow.Field<string>("name"),
                        status = assessmentRow.Field<string>("status"),
                        score = assessmentRow.Field<int>("score"),
                        duration = assessmentRow.Field<string>("duration"),
                        DueDateTime = assessmentRow.Field<string>("DueDateTime"),
                        startDate = assessmentRow.Field<string>("AssignedDate"),
                        endDate = assessmentRow.Field<string>("EndDate")
                }).ToList();

                    ObjAssessmentList.AddRange(PostList);
                }
                return ObjAssessmentList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region Assessment Player
        /*
        //Description: This function is to get assessment details, questions thrown and assessment attempts
        //Arguments: Domain id, user code, assessment id, assignment id
        */
        public async Task<string> GetAssessmentQuestionOptionList(long DomainID, string UserCode, long AssestmentID, long AssignmentID)
        {
            // Builds the full question paper for the player. One procedure returns every piece:
            // assessment header, configuration, attempt history, questions, attachments, options,
            // answer pairs and categories. These are assembled into a single ClsAssessmentDetails
            // tree, serialized to JSON and returned encrypted as a string.
            try
            {
                #region Parameters
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@AssignmentID", AssignmentID, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                // The assessment id is sent under the name @AssestmentID, spelled differently from
                // the @AssessmentID used by several other procedures in this class.
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssestmentID", AssestmentID, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);

                #endregion
                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Result sets are read by position: [0] assessment header, [1] configuration, [2]
                // attempt history, [3] questions, [4] question attachments, [5] options, [6]
                // answer pairs and [7] categories and complexities. Adding or reordering a result
                // set in the procedure shifts every one of these indexes.
                DataSet Result = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[dbo].[GetAssessmentQuestionOptionList]", paramCol, CommandType.StoredProcedure); });


                #endregion
                // Replaced below on every path that does not throw.
                string lobjStr = "";

                // Default result: when the guard below fails, this empty ClsAssessmentDetails is
                // serialized and encrypted. The caller then receives an encrypted empty object,
                // not an empty string.
                ClsAssessmentDetails ObjLstQuestionBank = new ClsAssessmentDetails();

                // Mapping happens only when the header, configuration, question and answer-pair
                // tables all have rows. The attempt history, attachment, option and category
                // tables may be empty and then give empty lists. Because Tables[6] must have rows,
                // a paper with no answer pairs at all falls back to the empty default.
                if (Result != null && Result.Tables.Count>1 && Result.Tables[0].Rows.Count > 0 && Result.Tables[1].Rows.Count> 0 && Result.Tables[3].Rows.Count > 0 && Result.Tables[6].Rows.Count> 0)
                {
                    // Only the first header row and the first configuration row are used, via [0]
                    // on each mapped list. Every category row and every attempt-history row is
                    // attached to the configuration. Attachments and options are joined to their
                    // question by Ref_QuestionBank_ID. Each option's answerList is filtered by
                    // question id only, so all options of a question carry the same left/right
                    // pairs. The joins rescan child tables per question and per option: 50
                    // questions with 4 options each scan Tables[6] 200 times.
                    ObjLstQuestionBank = Result.Tables[0].AsEnumerable().Select(AssessmentRow => new ClsAssessmentDetails
                    {
                        id = AssessmentRow.Field<long>("Ref_Assestment_ID"),
                        name = AssessmentRow.Field<string>("Assessment_Name"),
                        IsCertificate = AssessmentRow.Field<bool>("IsCertificate"),
                        description = AssessmentRow.Field<string>("Assessment_Description"),
                        config = Result.Tables[1].AsEnumerable().Select(Config => new ClsAssessmentConfig
                        {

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
                            showRank = Config.Field<bool>("ShowRank"),
                            isMailSend = Config.Field<bool>("IsMailSend"),
                            instruction = Config.Field<string>("Instruction"),
                            MarkingType = Config.Field<string>("MarkingType"),
                            Deduction = Config.Field<decimal?>("Deduction"),
                            categories=Result.Tables[7].AsEnumerable().Select(Category => new ClsCategoryAndComplexity
                            {
                                id = Category.Field<long>("ID"),
                                name = Category.Field<string>("Name"),
                                sequence = Category.Field<int>("sequence"),
                                cutOff = Category.Field<int>("CutOff"),
                                categoryOrComplexity=Category.Field<string>("CategoryOrComplexity")
                            }).ToList(),
                            attemptHistory = Result.Tables[2].AsEnumerable().Select(Attempt => new ClsAssessmentAttemptHistory
                            {
                                attemptId = Attempt.Field<long>("Ref_UserAssAttLog_ID"),
                                score = Attempt.Field<string>("Assesment_Mark"),
                                Lock = Attempt.Field<bool>("Assesment_Lock"),
                                attempt = Attempt.Field<int>("AssesmentAttempt"),
                                status = Attempt.Field<string>("Assesment_Status")
                            }).ToList()
                        }).ToList()[0],
                        questions = Result.Tables[3].AsEnumerable().Select(Questions => new ClsAssessmentQuestions
                        {
                            id = Questions.Field<long>("Ref_QuestionBank_ID"),
                            questionTypeId = Questions.Field<long>("Ref_AssQuestionType_ID"),
                            categoryId = Questions.Field<long>("Ref_AssCategory_ID"),
                            complexityId = Questions.Field<long>("Ref_Complexity_ID"),
                            type = Questions.Field<string>("QuestionType_Name"),
                            name = Questions.Field<string>("Question_Title"),
                            questionimage = Questions.Field<string?>("Question_Image"),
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
                            questionAttachName = Questions.Field<string?>("AttachmentName"),
                            correctlyAnsweredFeedback = Questions.Field<string?>("Correctly_Answered_Feedback"),
                            incorrectlyAnsweredFeedback = Questions.Field<string?>("Incorrectly_Answered_Feedback"),
                            attachment = Result.Tables[4].AsEnumerable().Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID")).Select(Attachment => new ClsAssessmentQuestionAttachment
                            {
                                qid = Attachment.Field<long>("Ref_QuestionBank_ID"),
                                attachment = Attachment.Field<string>("Attachment"),
                                attachmentTitle = Attachment.Field<string>("Attachment_Title")
                            }).ToList(),
                            options = Result.Tables[5].AsEnumerable().Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID")).Select(options => new ClsAssessmentOptions
                            {
                                id = options.Field<long>("Ref_AssQOption_ID"),
                                questionId = options.Field<long>("Ref_QuestionBank_ID"),
                                name = options.Field<string>("Question_Option"),
                                isLeft = options.Field<bool>("isLeft"),
                                imgUrl = options.Field<string>("imgUrl"),
                                isAnswer = options.Field<bool>("isAnswer"),
                                IsAllowDownload = options.Field<bool>("IsAllowDownload"),
                                optionAttachName = options.Field<string?>("AttachmentName"),
                                optionsFeedback = options.Field<string?>("OptionsFeedback"),
                                answerList = Result.Tables[6].AsEnumerable().Where(x => x.Field<long>("Ref_QuestionBank_ID") == Questions.Field<long>("Ref_QuestionBank_ID")).Select(answerList => new ClsAssessmentAnswer
                                {
                                    leftOptionId = answerList.Field<long>("Ref_LeftOption_ID"),
                                    rightOptionId = answerList.Field<long>("Ref_AssQOption_ID")
                                }).ToList()
                            }).ToList()
                        }).ToList()
                    }).ToList()[0];
                }

                /** Enabling Encryption **/
                string pass_phrase = "PASS_PHRASE_PLACEHOLDER_VALUE";
                if (ObjLstQuestionBank != null)
                {
                    // The JSON is encrypted with ClsEncryption.JSEncryptStringToBytes, using the
                    // first 16 characters of the pass phrase as key. The phrase must therefore be
                    // at least 16 characters long, or Substring throws
                    // ArgumentOutOfRangeException. Whatever decrypts the string needs those same
                    // 16 characters.
                    lobjStr = ClsEncryption.JSEncryptStringToBytes(JsonConvert.SerializeObject(ObjLstQuestionBank), pass_phrase.Substring(0, 16));
                }
                else
                {
                    lobjStr = "";
                }

                // Only the encrypted form is returned; the plain JSON never leaves this method.
                return lobjStr;

            }
            catch
            {
                throw;
            }

        }

        /*
        //Description: This function is to save assessment player question attempt details
        //Arguments: User code, assessment status, coupon code
        */
        public async Task<string> SetUserAssessmentAttemptTrack(string UserCode, ClsUserAssessmentStatus objStatus, string CouponCode)
        {
            // Saves an in-progress snapshot of the player. Answers are flattened into delimited
            // strings and sent to the tracking procedure together with score, out-of marks,
            // duration, category cut-offs, the attempt log id, coupon code and user code.
            try
            {
                // StringBuilders collect the delimited strings, so each answer is appended without
                // building a new string per step.
                StringBuilder questionAnswerSting = new StringBuilder();
                StringBuilder matchTheColumnSting = new StringBuilder();
                
                // Each answer becomes questionId#selectedOptionID followed by a pipe, trailing
                // pipe included: question 12 with option 40 and question 13 with option 41 give
                // 12#40|13#41|. answers must be a non-null list, since calling ForEach on null
                // throws NullReferenceException. An empty list sends an empty string.
                objStatus.answers.ForEach(option =>
                {
                    questionAnswerSting.Append(option.questionId.ToString() + "#" + option.selectedOptionID.ToString() + "|");
                });
                
                // Matched pairs use questionId,optionId#selectedOptionId|, so question 5 pairing
                // option 20 with option 22 gives 5,20#22|. As with answers, matchTheColumn must
                // not be null, and an empty list sends an empty string.
                objStatus.matchTheColumn.ForEach(option =>
                {
                    matchTheColumnSting.Append(option.questionId.ToString() + "," + option.optionId.ToString() + "#" + option.selectedOptionId.ToString() + "|");
                });
                #region Parameters
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // Ids come from objStatus. Unlike SetUserAssessmentStatus, this call also sends
                // @AttemptLogID, writes the status and score parameter names in lower case
                // (@status, @score), and sends no @SubmitStatus.
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objStatus.domainId, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assignment_ID", objStatus.assignmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assessment_ID", objStatus.assessmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AttemptLogID = new DataHelper.DataHelper.DBParameter("@AttemptLogID", objStatus.attemptLogId, DbType.Int64);
                paramCol.Add(pobjDBParams_AttemptLogID);
                DataHelper.DataHelper.DBParameter pobjDBParams_Status = new DataHelper.DataHelper.DBParameter("@status", objStatus.status, DbType.String);
                paramCol.Add(pobjDBParams_Status);
                DataHelper.DataHelper.DBParameter pobjDBParams_Score = new DataHelper.DataHelper.DBParameter("@score", objStatus.score, DbType.String);
                paramCol.Add(pobjDBParams_Score);
                DataHelper.DataHelper.DBParameter pobjDBParams_OutOfMark = new DataHelper.DataHelper.DBParameter("@OutOfMark", objStatus.outOfMark, DbType.String);
                paramCol.Add(pobjDBParams_OutOfMark);
                DataHelper.DataHelper.DBParameter pobjDBParams_TotalDuration = new DataHelper.DataHelper.DBParameter("@TotalDuration", objStatus.totalDuration, DbType.String);
                paramCol.Add(pobjDBParams_TotalDuration);
                // categoryCutOff is passed through unchanged as a string; nothing here parses it.
                DataHelper.DataHelper.DBParameter pobjDBParams_CategoryCutOffJSON = new DataHelper.DataHelper.DBParameter("@CategoryCutOff", objStatus.categoryCutOff, DbType.String);
                paramCol.Add(pobjDBParams_CategoryCutOffJSON);
                DataHelper.DataHelper.DBParameter pobjDBParams_QuestionAnswerSting = new DataHelper.DataHelper.DBParameter("@QuestionAnswerSting", questionAnswerSting.ToString(), DbType.String);
                paramCol.Add(pobjDBParams_QuestionAnswerSting);
                DataHelper.DataHelper.DBParameter pobjDBParams_MatchTheColumnSting = new DataHelper.DataHelper.DBParameter("@MatchTheColumnSting", matchTheColumnSting.ToString(), DbType.String);
                paramCol.Add(pobjDBParams_MatchTheColumnSting);
                DataHelper.DataHelper.DBParameter pobjDBParams_CouponCode = new DataHelper.DataHelper.DBParameter("@CouponCode", CouponCode, DbType.String);
                paramCol.Add(pobjDBParams_CouponCode);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);
                #endregion
                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // The returned table is not read. Completing without an exception is what makes
                // the method return Success.
                DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[dbo].[SetUserAssessmentAttemptTrack]", paramCol, CommandType.StoredProcedure); });
                #endregion
                
                return "Success";
            }
            catch
            {
                throw;
            }
        }
        /*
         //Description: This function is to save the assessment attempt details
         //Arguments: User code, assessment status, coupon code
         */
        public async Task<string> SetUserAssessmentStatus(string UserCode, ClsUserAssessmentStatus objStatus, string CouponCode)
        {
            // Final submission of an attempt. For subjective and typing assessments, each answered
            // option is first stored through its own procedure call. The whole attempt is then
            // sent to the status procedure in the same delimited form as
            // SetUserAssessmentAttemptTrack, plus a submit status.
            try
            {
                // A null assessmenttype skips the per-option step and goes straight to the summary
                // save.
                if (objStatus.assessmenttype != null)
                {
                    // ToUpper makes the test case-insensitive, so Subjective, subjective and
                    // SUBJECTIVE all match. Any other type value skips the per-option writes.
                    if (objStatus.assessmenttype.ToUpper() == "SUBJECTIVE" || objStatus.assessmenttype.ToUpper() == "TYPING")
                    {
                        // Nested loop over answers and then over each answer's options, making one
                        // database round trip per option. For example, 10 answers with 2 options
                        // each make 20 calls before the summary call. Each answer's option list
                        // must be non-null.
                        objStatus.answers.ForEach(answers =>
                        {
                            answers.option.ForEach(option =>
                            {
                                #region Parameters
                                DataHelper.DataHelper.DBParameterCollection paramCol1 = new DataHelper.DataHelper.DBParameterCollection();
                                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID1 = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objStatus.domainId, DbType.Int64);
                                paramCol1.Add(pobjDBParams_DomainID1);
                                DataHelper.DataHelper.DBParameter pobjDBParams_AttemptLogID1 = new DataHelper.DataHelper.DBParameter("@AttemptLogID", objStatus.attemptLogId, DbType.Int64);
                                paramCol1.Add(pobjDBParams_AttemptLogID1);
                                DataHelper.DataHelper.DBParameter pobjDBParams_QuestionID1 = new DataHelper.DataHelper.DBParameter("@QuestionID", option.questionId, DbType.Int64);
                                paramCol1.Add(pobjDBParams_QuestionID1);
                                DataHelper.DataHelper.DBParameter pobjDBParams_OptionID1 = new DataHelper.DataHelper.DBParameter("@OptionID", option.id, DbType.Int64);
                                paramCol1.Add(pobjDBParams_OptionID1);
                                // A missing free-text answer is stored as an empty string rather
                                // than NULL.
                                DataHelper.DataHelper.DBParameter pobjDBParams_otherValue1 = new DataHelper.DataHelper.DBParameter("@Answer", (option.otherValue == null) ? "" : option.otherValue, DbType.String);
                                paramCol1.Add(pobjDBParams_otherValue1);
                                // WPM, accuracy and time taken are declared as Int16 for this
                                // procedure.
                                DataHelper.DataHelper.DBParameter pobjDBParams_WPM = new DataHelper.DataHelper.DBParameter("@WPM", option.WPM, DbType.Int16);
                                paramCol1.Add(pobjDBParams_WPM);
                                DataHelper.DataHelper.DBParameter pobjDBParams_accuracy = new DataHelper.DataHelper.DBParameter("@Accuracy", option.accuracy, DbType.Int16);
                                paramCol1.Add(pobjDBParams_accuracy);
                                DataHelper.DataHelper.DBParameter pobjDBParams_timeTaken = new DataHelper.DataHelper.DBParameter("@TimeTaken", option.timeTaken, DbType.Int16);
                                paramCol1.Add(pobjDBParams_timeTaken);
                                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode1 = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                                paramCol1.Add(pobjDBParams_UserCode1);
                                #endregion
                                #region DBOperation
                                // A new helper and parameter collection are built for every
                                // option, so no parameter state carries over between option
                                // writes.
                                DataHelper.DataHelper.MSSqlDBHelper objDBHelper1 = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                                // Runs synchronously on the calling thread inside the ForEach
                                // lambdas, one option after another, before this method's await.
                                // The scalar result is not inspected. An exception from any option
                                // ends both loops and skips the summary save, because it
                                // propagates out of ForEach.
                                dynamic Result1 = objDBHelper1.ExecuteScalar("[dbo].[SetUserSubjectiveAssessmentStatus]", paramCol1, CommandType.StoredProcedure);
                                #endregion
                            });
                        });
                    }
                }
                // Same encoding as SetUserAssessmentAttemptTrack: questionId#selectedOptionID| per
                // answer and questionId,optionId#selectedOptionId| per matched pair. For
                // subjective and typing assessments, the answers list is walked a second time
                // here.
                StringBuilder questionAnswerSting = new StringBuilder();
                StringBuilder matchTheColumnSting = new StringBuilder();
                objStatus.answers.ForEach(option =>
                {
                    questionAnswerSting.Append(option.questionId.ToString() + "#" + option.selectedOptionID.ToString() + "|");
                });
                objStatus.matchTheColumn.ForEach(option =>
                {
                    matchTheColumnSting.Append(option.questionId.ToString() + "," + option.optionId.ToString() + "#" + option.selectedOptionId.ToString() + "|");
                });

                #region Parameters
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objStatus.domainId, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assignment_ID", objStatus.assignmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assessment_ID", objStatus.assessmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_Status = new DataHelper.DataHelper.DBParameter("@Status", objStatus.status, DbType.String);
                paramCol.Add(pobjDBParams_Status);
                DataHelper.DataHelper.DBParameter pobjDBParams_Score = new DataHelper.DataHelper.DBParameter("@Score", objStatus.score, DbType.String);
                paramCol.Add(pobjDBParams_Score);
                DataHelper.DataHelper.DBParameter pobjDBParams_OutOfMark = new DataHelper.DataHelper.DBParameter("@OutOfMark", objStatus.outOfMark, DbType.String);
                paramCol.Add(pobjDBParams_OutOfMark);
                DataHelper.DataHelper.DBParameter pobjDBParams_TotalDuration = new DataHelper.DataHelper.DBParameter("@TotalDuration", objStatus.totalDuration, DbType.String);
                paramCol.Add(pobjDBParams_TotalDuration);
                DataHelper.DataHelper.DBParameter pobjDBParams_CategoryCutOffJSON = new DataHelper.DataHelper.DBParameter("@CategoryCutOff", objStatus.categoryCutOff, DbType.String);
                paramCol.Add(pobjDBParams_CategoryCutOffJSON);
                DataHelper.DataHelper.DBParameter pobjDBParams_QuestionAnswerSting = new DataHelper.DataHelper.DBParameter("@QuestionAnswerSting", questionAnswerSting.ToString(), DbType.String);
                paramCol.Add(pobjDBParams_QuestionAnswerSting);
                DataHelper.DataHelper.DBParameter pobjDBParams_MatchTheColumnSting = new DataHelper.DataHelper.DBParameter("@MatchTheColumnSting", matchTheColumnSting.ToString(), DbType.String);
                paramCol.Add(pobjDBParams_MatchTheColumnSting);
                DataHelper.DataHelper.DBParameter pobjDBParams_CouponCode = new DataHelper.DataHelper.DBParameter("@CouponCode", CouponCode, DbType.String);
                paramCol.Add(pobjDBParams_CouponCode);
                // Only this method sends @SubmitStatus. It does not send @AttemptLogID to the
                // summary procedure; the attempt log id is used only for the per-option writes
                // above.
                DataHelper.DataHelper.DBParameter pobjDBParams_SubmitStatus = new DataHelper.DataHelper.DBParameter("@SubmitStatus", objStatus.submitStatus, DbType.String);
                paramCol.Add(pobjDBParams_SubmitStatus);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);
                #endregion
                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // The summary procedure runs only after every per-option write has returned.
                DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[dbo].[SetUserAssessmentStatus]", paramCol, CommandType.StoredProcedure); });
                #endregion
                
                return "Success";
            }
            catch
            {
                throw;
            }
        }
        /*
         //Description: This function is to save assessment player Activity
         //Arguments: User code, assessment activity
         */
        public async Task<string> SetUserAssessmentAttemptActivity(string UserCode, ClsUserAssessmentActivity objStatus)
        {
            // Stores the player's activity JSON for one assignment of an assessment, sending the
            // string as it is. The column that GetUserAssessmentAttemptActivity maps is also named
            // ActivityJson.
            try
            {
                #region Parameters
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objStatus.domainId, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assignment_ID", objStatus.assignmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assessment_ID", objStatus.assessmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_activityjson = new DataHelper.DataHelper.DBParameter("@ActivityJson", objStatus.activityjson, DbType.String);
                paramCol.Add(pobjDBParams_activityjson);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);
                #endregion
                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // The scalar is converted to a string (null becomes an empty string) but is not
                // used. The method returns Success whenever the procedure does not throw.
                dynamic Result = await Task.Run(() => { return Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[SetUserAssessmentAttemptActivity]", paramCol, CommandType.StoredProcedure)); });
                #endregion
                
                return "Success";
            }
            catch
            {
                throw;
            }
        }
        /*
        //Description: This function is to get assessment player question paper activity details
        //Arguments: Domain id, user code, assessment id, assignment id
        */
        public async Task<ClsUserAssessmentActivity> GetUserAssessmentAttemptActivity(string UserCode, long domainId, long assessmentId, long assignmentId)
        {
            // Returns the saved activity for a user's assignment. Ids are sent as @DomainID,
            // @AssignmentID and @AssessmentID, a different naming from the @Ref_ parameters used
            // when saving.
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@DomainID", domainId, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@AssignmentID", assignmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssessmentID", assessmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[dbo].[GetUserAssessmentAttemptActivity]", paramCol, CommandType.StoredProcedure); });
                ClsUserAssessmentActivity ObjAssessmentActivityList = new ClsUserAssessmentActivity();
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Only the first row is used; any further rows from the procedure are ignored.
                    ObjAssessmentActivityList = Result.AsEnumerable().Select(row => new ClsUserAssessmentActivity
                    {
                        activityjson = row.Field<string>("ActivityJson")
                    }).ToList()[0];
                }
                // With no rows, the caller gets a new ClsUserAssessmentActivity whose activityjson
                // is left at its default, rather than a null result.
                return ObjAssessmentActivityList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /*
         //Description: This function is to save assessment camradetails
         //Arguments: User code, capture details
         */
        public async Task<string> SetUserAssessmentCameraCapture(string UserCode, ClsUserAssessmentScreenshot objScreenshot)
        {
            // Records one camera capture for an assignment. The capture type and the capture URL
            // string go to the procedure together with the ids and user code.
            try
            {
                #region Parameters
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objScreenshot.domainId, DbType.Int64);
                paramCol.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assignment_ID", objScreenshot.assignmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssignmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@Ref_Assessment_ID", objScreenshot.assessmentId, DbType.Int64);
                paramCol.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_CaptureType = new DataHelper.DataHelper.DBParameter("@CaptureType", objScreenshot.captureType, DbType.String);
                paramCol.Add(pobjDBParams_CaptureType);
                DataHelper.DataHelper.DBParameter pobjDBParams_CaptureUrl = new DataHelper.DataHelper.DBParameter("@CaptureUrl", objScreenshot.captureUrl, DbType.String);
                paramCol.Add(pobjDBParams_CaptureUrl);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(pobjDBParams_UserCode);
                #endregion
                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // As with the activity save, the scalar is converted and discarded, and Success
                // means only that no exception was thrown.
                dynamic Result = await Task.Run(() => { return Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[SetUserAssessmentCameraCapture]", paramCol, CommandType.StoredProcedure)); });
                #endregion
                
                return "Success";
            }
            catch
            {
                throw;
            }

        }

        /*
         //Description: This function is to get the user's rank in an assessment as JSON
         //Arguments: Domain id, user code, assessment id
         */
        public async Task<string> GetUserAssessmentRank(string UserCode, long domainId, long assessmentId)
        {
            // Returns the user's rank data as a JSON string built from the raw DataTable. Its
            // property names are therefore whatever columns the procedure returns, with no entity
            // type in between.
            try
            {

                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter pobjDBParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_DomainID);
                DataHelper.DataHelper.DBParameter pobjDBParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssessmentID", assessmentId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_AssessmentID);
                DataHelper.DataHelper.DBParameter pobjDBParams_UserCode = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(pobjDBParams_UserCode);


                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                DataTable Result = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetUserAssessmentRank]", ObJParameterCOl, CommandType.StoredProcedure); });


                if (Result.Rows.Count > 0)
                {
                    // Newtonsoft.Json serializes a DataTable as a JSON array with one object per
                    // row and one property per column. Two rows with columns A and B give an array
                    // of two objects, each holding A and B.
                    return JsonConvert.SerializeObject(Result);
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached when the table has no rows. The caller then gets an empty string rather than
            // an empty JSON array.
            return "";
        }


        /*
        //Description: This function is to get the topic hierarchy based on user id
        //Arguments: User id, domain id, assignment status, mandatory, role, level, expired
        */
        public async Task<List<TopicHierarchy>> GetTopicHierarchies(long userID, long Ref_Domain_ID, string Assignmentstatus, string Mandatory, string Ref_role, string Level, bool? isExpired)
        {
            // Returns the user's topics as a flat list. Each row carries its own id and its
            // parent's id, so the tree can be rebuilt by matching Parent_ID to Ref_Topic_ID.
            // Unlike the other methods, it identifies the user by numeric id instead of user code.
            try
            {
                List<TopicHierarchy> Objlist = new List<TopicHierarchy>();

                #region Parameters
                DataHelper.DataHelper.DBParameterCollection parameterCollection = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter objDbParams_userID = new DataHelper.DataHelper.DBParameter("@UserId", userID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_userID);

                DataHelper.DataHelper.DBParameter objDbParams_Domain = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_Domain);

                DataHelper.DataHelper.DBParameter objDbParams_Assignmentstatus = new DataHelper.DataHelper.DBParameter("@Assignment_Status", Assignmentstatus, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_Assignmentstatus);

                DataHelper.DataHelper.DBParameter objDbParams_Mandatory = new DataHelper.DataHelper.DBParameter("@Mandatory", Mandatory, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_Mandatory);

                DataHelper.DataHelper.DBParameter objDbParams_Ref_role = new DataHelper.DataHelper.DBParameter("@Ref_role", Ref_role, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_Ref_role);

                DataHelper.DataHelper.DBParameter objDbParams_Level = new DataHelper.DataHelper.DBParameter("@Level", Level, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_Level);

                // isExpired is a nullable bool handed to the helper unchanged, alongside the
                // string filters for status, mandatory, role and level.
                DataHelper.DataHelper.DBParameter objDbParams_expired = new DataHelper.DataHelper.DBParameter("@IsExpired", isExpired, DbType.Boolean, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_expired);

                #endregion

                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Runs on a thread-pool thread and reads only the single returned table.
                DataTable dt = await Task.Run(() => { return objDbHelper.ExecuteDataTable("[dbo].[Get_LMS_Topic_Hierarchy]", parameterCollection, CommandType.StoredProcedure); });
                #endregion

                // Only null is checked. A table with no rows maps to an empty list, and a null
                // table leaves the empty list created at the start.
                if (dt != null)
                {
                    // IsAssignmentAvailable is read as Int32 and both ids as long, so those
                    // columns must be non-NULL. Image and description strings may be NULL. Rows
                    // keep the procedure's order.
                    Objlist = (from DataRow row in dt.AsEnumerable()
                               select new TopicHierarchy
                               {
                                   Ref_Topic_ID = row.Field<long>("Ref_Topic_ID"),
                                   Topic_Name = row.Field<string>("Topic_Name"),
                                   Parent_ID = row.Field<long>("parentID"),
                                   Topic_image = row.Field<string>("Topic_Image"),
                                   Topic_Description = row.Field<string>("Topic_Description"),
                                   IsAssignmentAvailable = row.Field<Int32>("IsAssignmentAvailable")
                               }).ToList();

                }
                return Objlist;
            }
            catch (Exception)
            {

                // Rethrows with the original stack trace; the catch exists only to pass errors on.
                throw;
            }
        }


        /*
        //Description: This function is to get the attempt history of an assessment
        //Arguments: Domain id, user code, assessment id, assignment id
        */

        public async Task<List<ClsAssessmentAttemptHistory>> GetAssessmentAttemptHistory(long Ref_Domain_ID, string Ref_UserCode, long AssestmentID, long AssignmentID)
        {
            // Lists every attempt of a user on one assignment of an assessment, with score,
            // status, time, review status and duration per attempt.
            // GetAssessmentQuestionOptionList fills the same ClsAssessmentAttemptHistory type from
            // Tables[2] but does not set attemptDatetime, ReviewStatus or TotalDuration there.
            try
            {
                List<ClsAssessmentAttemptHistory> Objlist = new List<ClsAssessmentAttemptHistory>();

                #region Parameters
                DataHelper.DataHelper.DBParameterCollection parameterCollection = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter objDbParams_AssignmentID = new DataHelper.DataHelper.DBParameter("@AssignmentID", AssignmentID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_AssignmentID);

                DataHelper.DataHelper.DBParameter objDbParams_AssessmentID = new DataHelper.DataHelper.DBParameter("@AssestmentID", AssestmentID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_AssessmentID);

                DataHelper.DataHelper.DBParameter objDbParams_DomainID = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_DomainID);

                // The user code is sent as @Ref_UserCode here, not @UserCode as in most other
                // procedures of this class.
                DataHelper.DataHelper.DBParameter objDbParams_UserCode = new DataHelper.DataHelper.DBParameter("@Ref_UserCode", Ref_UserCode, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(objDbParams_UserCode);

                #endregion

                #region DBOperation
                DataHelper.DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataSet is used, but only Tables[0] is read.
                DataSet ds = await Task.Run(() => { return objDbHelper.ExecuteDataSet("[API].[GetAssessmentAttemptHistory]", parameterCollection, CommandType.StoredProcedure); });
                #endregion

                if (ds != null)
                {
                    // attempt is an int and attemptId a long, so both must be non-NULL.
                    // CREATED_DATETIME arrives as a string, so the procedure decides its format.
                    Objlist = (from DataRow row in ds.Tables[0].AsEnumerable()
                               select new ClsAssessmentAttemptHistory
                               {
                                   attemptId = row.Field<long>("Ref_UserAssAttLog_ID"),
                                   attempt = row.Field<int>("AssesmentAttempt"),
                                   score = row.Field<string>("Assesment_Mark"),
                                   status = row.Field<string>("Assesment_Status"),
                                   attemptDatetime = row.Field<string>("CREATED_DATETIME"),
                                   ReviewStatus = row.Field<string>("ReviewStatus"),
                                   TotalDuration = row.Field<string>("TotalDuration")
                               }).ToList();

                }
                // An empty list when the procedure returns no rows.
                return Objlist;
            }
            catch (Exception)
            {

                throw;
            }
        }


        /*
          //Description: This function is used to dispose object
        */
        public void Dispose()
        {

        }
        #endregion
    }
}
