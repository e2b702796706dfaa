/*
 * Turns a range of SQL Server stored procedures into typed lists, JSON strings, scalars and status
 * values for search, learning objects, games, comments, suggestions, meetings, support tickets and
 * master data. Each method that reaches the database follows the same path: it builds a
 * DBParameterCollection from its arguments, creates an MSSqlDBHelper from the configuration stored
 * at construction, runs one procedure, and then shapes the returned DataSet, DataTable or scalar.
 * Most methods wrap the blocking helper call in Task.Run and await it. The class shares only two
 * things between calls: the configuration reference and a certificate validation handler that the
 * static constructor registers once. GetUserComments and the recursive BindSubUserComments
 * together build comment trees.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Elearn;
using Galravia.API.Entity.Shared;

namespace Galravia.API.DataAccessLayer.Shared
{
    /// <summary>
    /// Instances keep no per-call state. Every method creates its own parameter collection and its
    /// own helper, so separate calls share nothing except the configuration reference.
    /// </summary>
    public class SharedDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Configuration handed to every MSSqlDBHelper this class creates. It is set once in the
        /// constructor and never reassigned afterwards.
        /// </summary>
        IConfiguration configuration;

        /// <summary>
        /// A static constructor runs once per application domain, before the first instance is
        /// created. The handler below is therefore added a single time, however many instances
        /// callers create.
        /// </summary>
        static SharedDataAccessLayer()
        {
            // ServicePointManager is process-wide, so this handler applies to every connection in
            // the process that consults it, not only to calls made by this class. The lambda
            // returns true only when sslPolicyErrors is None, so a certificate with a name
            // mismatch, a chain error or a missing certificate is refused. Because it is combined
            // with +=, any handler registered earlier stays attached.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Stores the configuration exactly as given, with no null check. Every later method passes
        /// this same reference to the helper it creates.
        /// </summary>
        public SharedDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        /// <summary>
        /// Runs one search procedure and sorts its result sets by position into eight typed lists:
        /// e-learning, assessments, library documents, learning paths, trainings, FAQs, posts and
        /// forums. UserCode and the filter's domain, object type, keyword and coupon code are the
        /// procedure's only inputs. The procedure does all filtering; this method only maps columns
        /// to properties.
        /// </summary>
        public async Task<ClsGlobalSearch> GlobalSearch(string UserCode, ClsGlobalSearchFilter ObjFilter)
        {
            // The eight lists start out null and are created only after the procedure returns. If
            // parameter building or the query throws, they are never read, because the exception
            // leaves the method.
            List<ClsElearnObjects> elearnObjects = null;
            List<ClsAssessmentObjects> assessmentObjects = null;
            List<ClsLibraryObjects> libraryObjects = null;
            List<ClsLearningPathObjects> LearningPathObjects = null;
            List<ClsTrainingObjects> trainingObjects = null;
            List<ClsFAQObjects> faqObjects = null;
            List<ClsPostObjects> postObjects = null;
            List<ClsForumObjects> forumObjects = null;
            try
            {
                // ObjFilter is dereferenced while the parameters are built. A null filter
                // therefore throws NullReferenceException before any database work begins.
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjFilter.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectsType", ObjFilter.ObjectsType, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Keywords", ObjFilter.Keyword, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@CouponCode", ObjFilter.CouponCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                // Task.Run moves the blocking ExecuteDataSet call onto a thread-pool thread. The
                // caller's thread is released while it waits, but the query itself still runs
                // synchronously on the pool thread.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GlobalSearchObjects]", ParamCol, CommandType.StoredProcedure));
                elearnObjects = new List<ClsElearnObjects>();
                assessmentObjects = new List<ClsAssessmentObjects>();
                libraryObjects = new List<ClsLibraryObjects>();
                LearningPathObjects = new List<ClsLearningPathObjects>();
                trainingObjects = new List<ClsTrainingObjects>();
                faqObjects = new List<ClsFAQObjects>();
                postObjects = new List<ClsPostObjects>();
                forumObjects = new List<ClsForumObjects>();
                // objClsGlobalSearch is returned even when Result is null. In that case its eight
                // list properties are never assigned and keep whatever values the type gives them
                // by default, rather than empty lists.
                ClsGlobalSearch objClsGlobalSearch = new ClsGlobalSearch();

                if (Result != null)
                {
                    // Result sets are read by position: table 0 is e-learning, 1 assessments, 2
                    // library, 3 learning paths, 4 training, 5 FAQ, 6 posts and 7 forums. Each
                    // Tables.Count guard lets the procedure return fewer sets. For example, three
                    // returned tables fill only the first three lists and leave the other five
                    // empty. A table with no rows is skipped in the same way, and a ninth table
                    // would be ignored.
                    if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        // Field<long>, Field<int> and Field<bool> throw InvalidCastException when
                        // a cell holds DBNull, so those columns must be non-null in every row.
                        // Field<string> returns null for DBNull instead. A column name that is not
                        // in the table throws ArgumentException, so every name here must match the
                        // procedure's output.
                        IList<ClsElearnObjects> GetElearn = Result.Tables[0].AsEnumerable().Select(Row => new ClsElearnObjects
                        {
                            AssignmentID = Row.Field<long>("AssignmentID"),
                            AssignmentVersionNo = Row.Field<int>("AssignmentVersionNo"),
                            Ref_Course_ID = Row.Field<long>("Ref_Course_ID"),
                            Ref_Topic_ID = Row.Field<long>("Ref_Topic_ID"),
                            Topic_Name = Row.Field<string>("Topic_Name"),
                            CourseLevel = Row.Field<string>("CourseLevel"),
                            Course_Type = Row.Field<string>("Course_Type"),
                            Course_ID = Row.Field<string>("Course_ID"),
                            Course_Name = Row.Field<string>("Course_Name"),
                            providerName = Row.Field<string>("ProviderName"),
                            authorName = Row.Field<string>("AuthorName"),
                            ThumbnailURL = Row.Field<string>("ThumbnailURL"),
                            Description = Row.Field<string>("Description"),
                            IsCatalogue = Row.Field<bool>("IsCatalogue"),
                            IsEnroll = Row.Field<bool>("IsEnroll")
                        }).ToList();
                        elearnObjects.AddRange(GetElearn);
                    }
                    if (Result.Tables.Count > 1 && Result.Tables[1].Rows.Count > 0)
                    {
                        // Ref_Assessment_ID is read from a column spelled Ref_Assestment_ID. The
                        // lookup uses that exact spelling, so renaming either the column or the
                        // string breaks the mapping for every assessment row.
                        IList<ClsAssessmentObjects> GetAssessment = Result.Tables[1].AsEnumerable().Select(Row => new ClsAssessmentObjects
                        {
                            AssignmentID = Row.Field<long>("AssignmentID"),
                            AssignmentVersionNo = Row.Field<int>("AssignmentVersionNo"),
                            Ref_Assessment_ID = Row.Field<long>("Ref_Assestment_ID"),
                            Ref_Topic_ID = Row.Field<long>("Ref_Topic_ID"),
                            Topic_Name = Row.Field<string>("Topic_Name"),
                            Assessment_Name = Row.Field<string>("Assessment_Name"),
                            AssessmentSequence = Row.Field<string>("AssessmentSequence"),
                            ThumbnailURL = Row.Field<string>("ThumbnailURL"),
                            Description = Row.Field<string>("Description"),
                            IsCatalogue = Row.Field<bool>("IsCatalogue"),
                            IsEnroll = Row.Field<bool>("IsEnroll")
                        }).ToList();
                        assessmentObjects.AddRange(GetAssessment);
                    }
                    if (Result.Tables.Count > 2 && Result.Tables[2].Rows.Count > 0)
                    {
                        // Several properties read columns with different names: URL reads
                        // DocumentURL, Description reads DocumentDescription and Version_No reads
                        // VersionNo. IsDownloaded is read as int, not bool, so the column must
                        // arrive as an integer type; a bit column would throw InvalidCastException
                        // on unboxing. LastVersionDate and DocumentSize are strings, so their
                        // formatting comes from the procedure.
                        IList<ClsLibraryObjects> GetLibrary = Result.Tables[2].AsEnumerable().Select(Row => new ClsLibraryObjects
                        {
                            Ref_Document_ID = Row.Field<long>("Ref_Document_ID"),
                            Ref_DocumentVersionLog_ID = Row.Field<long>("Ref_DocumentVersionLog_ID"),
                            Ref_Topic_ID = Row.Field<long>("Ref_Topic_ID"),
                            DocumentCategory = Row.Field<string>("DocumentCategory"),
                            Topic_Name = Row.Field<string>("Topic_Name"),
                            DocumentID = Row.Field<string>("DocumentID"),
                            Document_Name = Row.Field<string>("Document_Name"),
                            Doc_Type = Row.Field<string>("Doc_Type"),
                            URL = Row.Field<string>("DocumentURL"),
                            Description=Row.Field<string>("DocumentDescription"),
                            Version_No=Row.Field<int>("VersionNo"),
                            LastVersionDate = Row.Field<string>("LastVersionDate"),
                            ThumbnailURL = Row.Field<string>("ThumbnailURL"),
                            DocumentSize=Row.Field<string>("DocumentSize"),
                            PageLocation= Row.Field<int>("PageLocation"),
                            DownloadCount = Row.Field<int>("DownloadCount"),
                            IsDownloaded = Row.Field<int>("IsDownloaded"),
                        }).ToList();
                        libraryObjects.AddRange(GetLibrary);
                    }
                    if (Result.Tables.Count > 3 && Result.Tables[3].Rows.Count > 0)
                    {
                        // For learning paths, AssignmentID is filled from the Ref_UserLPMap_ID
                        // column. It therefore carries a value from a different column than the
                        // AssignmentID of e-learning and assessment rows, even though the property
                        // has the same name.
                        IList<ClsLearningPathObjects> GetLearningPath = Result.Tables[3].AsEnumerable().Select(Row => new ClsLearningPathObjects
                        {
                            AssignmentID = Row.Field<long>("Ref_UserLPMap_ID"),
                            REF_LP_ID = Row.Field<long>("REF_LP_ID"),
                            LearningPathID = Row.Field<string>("LearningPathID"),
                            LearningPath_Name = Row.Field<string>("LearningPath_Name"),
                            ExpiryDate = Row.Field<string>("ExpiryDate"),
                            ThumbnailURL = Row.Field<string>("ThumbnailURL"),
                            Description = Row.Field<string>("Description"),
                            StepInfo = Row.Field<string>("StepInfo"),
                            IsCatalogue = Row.Field<bool>("IsCatalogue"),
                            IsEnroll = Row.Field<bool>("IsEnroll"),
                            NoOfSteps = Row.Field<int>("NoOfSteps"),
                        }).ToList();
                        LearningPathObjects.AddRange(GetLearningPath);
                    }
                    if (Result.Tables.Count > 4 && Result.Tables[4].Rows.Count > 0)
                    {
                        // Every training column is read as a string, including the session dates
                        // and start and end times, so the procedure's text formatting passes
                        // through unchanged. CategoryName comes from Category_Name.
                        IList<ClsTrainingObjects> GetTraining = Result.Tables[4].AsEnumerable().Select(Row => new ClsTrainingObjects
                        {
                            Ref_TrainingBatch_ID = Row.Field<long>("Ref_TrainingBatch_ID"),
                            BatchID = Row.Field<string>("BatchID"),
                            BatchName = Row.Field<string>("BatchName"),
                            TrainingName = Row.Field<string>("TrainingName"),
                            CategoryName = Row.Field<string>("Category_Name"),
                            SessionName = Row.Field<string>("SessionName"),
                            SessionStartDate = Row.Field<string>("SessionStartDate"),
                            StartTime = Row.Field<string>("StartTime"),
                            SessionEndDate = Row.Field<string>("SessionEndDate"),
                            EndTime = Row.Field<string>("EndTime"),
                            UserStatus = Row.Field<string>("UserStatus"),
                            ManagerStatus = Row.Field<string>("ManagerStatus"),
                            TrainingFor = Row.Field<string>("TrainingFor"),
                            ProviderName = Row.Field<string>("ProviderName")
                        }).ToList();
                        trainingObjects.AddRange(GetTraining);
                    }
                    if (Result.Tables.Count > 5 && Result.Tables[5].Rows.Count > 0)
                    {
                        // FAQ rows fill the general Ref_Topic_ID and Topic_Name properties from
                        // the FAQ-specific columns Ref_FAQTopic_ID and FAQTopic_Name.
                        // Question_SequenceNo must be a non-null integer.
                        IList<ClsFAQObjects> GetFAQ = Result.Tables[5].AsEnumerable().Select(Row => new ClsFAQObjects
                        {
                            Ref_QuestionAnswer_ID = Row.Field<long>("Ref_QuestionAnswer_ID"),
                            Ref_Topic_ID = Row.Field<long>("Ref_FAQTopic_ID"),
                            Topic_Name = Row.Field<string>("FAQTopic_Name"),
                            FAQ_Question = Row.Field<string>("FAQ_Question"),
                            FAQ_Answer = Row.Field<string>("FAQ_Answer"),
                            Question_SequenceNo = Row.Field<int>("Question_SequenceNo")
                        }).ToList();
                        faqObjects.AddRange(GetFAQ);
                    }
                    if (Result.Tables.Count > 6 && Result.Tables[6].Rows.Count > 0)
                    {
                        // Posted_On is the only DateTime read in this search, so its column must
                        // be a datetime type. Ref_Post_ID reads Ref_Post_Id. DataTable column
                        // lookup tries an exact match first and then a case-insensitive one, so
                        // this resolves as long as only one column matches ignoring case.
                        IList<ClsPostObjects> GetPosts = Result.Tables[6].AsEnumerable().Select(Row => new ClsPostObjects
                        {
                            Ref_Post_ID = Row.Field<long>("Ref_Post_Id"),
                            PostTitle = Row.Field<string>("Post_Title"),
                            Description = Row.Field<string>("Post_Description"),
                            Hashtags = Row.Field<string>("Hashtags"),
                            Posted_by = Row.Field<string>("Posted_By"),
                            Posted_On = Row.Field<DateTime>("Posted_On"),
                            TotalReply = Row.Field<int>("TotalReply"),
                            IsLiked = Row.Field<bool>("IsLiked"),
                            IsFlagged = Row.Field<bool>("IsFlagged"),
                            UserPhoto = Row.Field<string>("User_Photo"),
                            PostType = Row.Field<string>("PostType"),
                            IsCourseAffiliated = Row.Field<bool>("IsCourseAffiliated")
                        }).ToList();
                        postObjects.AddRange(GetPosts);
                    }
                    if (Result.Tables.Count > 7 && Result.Tables[7].Rows.Count > 0)
                    {
                        // TotalMembers and TotalPost are read as strings. Any number formatting
                        // for these counts is therefore done by the procedure, and a DBNull count
                        // becomes null.
                        IList<ClsForumObjects> GetInv = Result.Tables[7].AsEnumerable().Select(Row => new ClsForumObjects
                        {
                            Ref_Forum_ID = Row.Field<long>("Ref_Forum_ID"),
                            ForumName = Row.Field<string>("ForumName"),
                            Topic_Name = Row.Field<string>("Topic_Name"),
                            TotalMembers = Row.Field<string>("TotalMembers"),
                            TotalPost = Row.Field<string>("TotalPost"),
                            Filepath = Row.Field<string>("Filepath"),
                            IsCourseAffiliated = Row.Field<bool>("IsCourseAffiliated")
                        }).ToList();
                        forumObjects.AddRange(GetInv);
                    }
                    // These assignments happen only inside the Result != null branch. At this
                    // point each list is non-null: it is empty when its table was missing or had
                    // no rows, and filled otherwise.
                    objClsGlobalSearch.ElearnObjects = elearnObjects;
                    objClsGlobalSearch.AssessmentObjects = assessmentObjects;
                    objClsGlobalSearch.LibraryObjects = libraryObjects;
                    objClsGlobalSearch.LearningPathObjects = LearningPathObjects;
                    objClsGlobalSearch.TrainingObjects = trainingObjects;
                    objClsGlobalSearch.FAQObjects = faqObjects;
                    objClsGlobalSearch.PostObjects = postObjects;
                    objClsGlobalSearch.ForumObjects = forumObjects;
                }
                return objClsGlobalSearch;
            }
            catch (Exception ex)
            {
                // No recovery is attempted. Any failure in parameter building, the query or row
                // mapping reaches the caller as an exception.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the whole result table as JSON text. Newtonsoft serializes a DataTable as an
        /// array with one object per row, keyed by column name. For example, columns A and B with
        /// one row become [{"A":...,"B":...}]. This gives callers the procedure's columns directly,
        /// without a fixed entity type.
        /// </summary>
        public async Task<string> GetObjectBasicDetails(string UserCode, long DomainID, long ObjectID, string ObjectType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectID", ObjectID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetObjectBasicDetails]", paramCol, CommandType.StoredProcedure));
                // A table with no rows returns an empty string, not "[]". Callers must test for
                // empty text before parsing, because an empty string is not valid JSON.
                if (dt.Rows.Count > 0)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the state of a learning object for one user, narrowed by the object parameter
        /// name. All ten columns are read as strings, including score, attempts, dates and access
        /// time, so a DBNull cell becomes null rather than an exception.
        /// </summary>
        public async Task<List<ClsLIObjectLastActionDetails>> GetUserLIObjectLastActionDetails(string UserCode, long DomainID, long LIObjectID, string LIObjectType, string ObjectParameterName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectID", LIObjectID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectType", LIObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectParameterName", ObjectParameterName, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The list is created before the query, so a null or empty table still returns an
                // empty list, never null.
                List<ClsLIObjectLastActionDetails> ObjResponse = new List<ClsLIObjectLastActionDetails>();
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserLIObjectLastActionDetails]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsLIObjectLastActionDetails> Response = dt.AsEnumerable().Select(row => new ClsLIObjectLastActionDetails
                    {
                        ObjectScore = row.Field<string>("ObjectScore"),
                        ObjectStatus = row.Field<string>("ObjectStatus"),
                        LinkObjectStatus = row.Field<string>("LinkObjectStatus"),
                        LinkObjectAttempts = row.Field<string>("LinkObjectAttempts"),
                        ObjectFeedbackStatus = row.Field<string>("ObjectFeedbackStatus"),
                        ObjectTotalAccessTime = row.Field<string>("ObjectTotalAccessTime"),
                        ObjectLastAccessedDate = row.Field<string>("ObjectLastAccessedDate"),
                        ObjectCompletionDate = row.Field<string>("ObjectCompletionDate"),
                        ObjectAvailibility = row.Field<string>("ObjectAvailibility"),
                        ObjectExtraDetails = row.Field<string>("ObjectExtraDetails"),
                    }).ToList();
                    ObjResponse.AddRange(Response);
                }
                return ObjResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Convert.ToBoolean turns the single scalar into the result. A null scalar gives false,
        /// and a bit or non-zero number gives true. Text must read True or False in any case, or
        /// FormatException is thrown, so "1" throws. A DBNull scalar throws InvalidCastException.
        /// </summary>
        public async Task<bool> CheckUserContentAvailability(string UserCode, long DomainID, string ObjectType)
        {
            try
            {
                // Only domain, object type and user code are sent, so the answer covers a whole
                // object type rather than one object.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => Convert.ToBoolean(objDBHelper.ExecuteScalar("[API].[CheckUserContentAvailability]", paramCol, CommandType.StoredProcedure)));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The scalar becomes the long result through Convert.ToInt64. A null scalar gives 0,
        /// numbers are converted, numeric text is parsed, and DBNull throws InvalidCastException. A
        /// returned 0 therefore looks the same as a procedure that returned no value.
        /// </summary>
        public async Task<long> AssignUserLearningPathObject(string UserCode, long DomainID, long LearningPathID, long ObjectID, string ObjectType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LearningPathID", LearningPathID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectID", ObjectID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AssignUserLearningPathObject]", paramCol, CommandType.StoredProcedure)));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the parameters defined for a learning object. Unlike the neighbouring methods it
        /// sends no user code, so the result depends only on domain, object type and object id.
        /// ParameterData is filled from the ParameterDataName column.
        /// </summary>
        public async Task<List<ClsObjectParameterDataList>> GetUserLIObjectParameterData(long DomainID, string LIObjectType, string LIObjectID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectID", LIObjectID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectType", LIObjectType, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserLIObjectParameterData]", paramCol, CommandType.StoredProcedure));
                List<ClsObjectParameterDataList> objResponse = new List<ClsObjectParameterDataList>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Sequence, IsField, IsRange and IsCompulsory are non-nullable reads, so those
                    // columns must not hold DBNull. The string fields, including FieldValue and
                    // FieldValue1, become null when empty in the database.
                    IList<ClsObjectParameterDataList> response = dt.AsEnumerable().Select(row => new ClsObjectParameterDataList
                    {
                        ParameterIdentifier = row.Field<string>("ParameterIdentifier"),
                        ParameterName = row.Field<string>("ParameterName"),
                        ParameterData = row.Field<string>("ParameterDataName"),
                        Description = row.Field<string>("Description"),
                        FieldValue = row.Field<string>("FieldValue"),
                        FieldValue1 = row.Field<string>("FieldValue1"),
                        Sequence = row.Field<int>("Sequence"),
                        IsField = row.Field<bool>("IsField"),
                        IsRange = row.Field<bool>("IsRange"),
                        IsCompulsory = row.Field<bool>("IsCompulsory")
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Looks up one parameter value for a user and a learning object and its linked object. The
        /// user is identified twice, by UserID and by UserCode, and both values are sent. The
        /// scalar is wrapped in an IntergrationResponse so callers get an object rather than a bare
        /// string.
        /// </summary>
        public async Task<IntergrationResponse> GetUserLIObjectParameterValue(string UserCode, long DomainID, long UserID, string LIObjectID, string LinkObjectID, string LIObjectType, string ObjectParameterName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserID", UserID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectID", LIObjectID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LinkObjectID", LinkObjectID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LIObjectType", LIObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectParameterName", ObjectParameterName, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                IntergrationResponse Response = new IntergrationResponse();
                // Convert.ToString maps a null scalar to an empty string, and DBNull to an empty
                // string as well. Response.response is therefore never null when this method
                // returns.
                string ParameterResult = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[GetUserLIObjectParameterValue]", paramCol, CommandType.StoredProcedure)));
                Response.response = ParameterResult;
                return Response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns assignment rows for one user, object type and assignment id. Only VersionNo is
        /// non-nullable; the name, status and assignment date arrive as strings already formatted
        /// by the procedure.
        /// </summary>
        public async Task<List<ClsUserObjectAssignmentInfo>> GetUserObjectAssignmentInfo(string UserCode, long DomainID, string ObjectType, long AssignmentID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@AssignmentID", AssignmentID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserObjectAssignmentInfo]", paramCol, CommandType.StoredProcedure));
                List<ClsUserObjectAssignmentInfo> objResponse = new List<ClsUserObjectAssignmentInfo>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserObjectAssignmentInfo> response = dt.AsEnumerable().Select(row => new ClsUserObjectAssignmentInfo
                    {
                        VersionNo = row.Field<int>("VersionNo"),
                        ObjectName = row.Field<string>("ObjectName"),
                        ObjectStatus = row.Field<string>("ObjectStatus"),
                        AssignmentDate = row.Field<string>("AssignmentDate"),
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Maps competency rows for the objects assigned to a user. ObjectID comes from
        /// Ref_Module_ID and ObjectType from ModuleCode, so the property names differ from the
        /// columns; Ref_Module_ID must never be DBNull.
        /// </summary>
        public async Task<List<ClsUserObjectCompetency>> GetUserAssignedObjectCompetency(string UserCode, long DomainID, string ObjectType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserAssignedObjectCompetency]", paramCol, CommandType.StoredProcedure));
                List<ClsUserObjectCompetency> objResponse = new List<ClsUserObjectCompetency>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserObjectCompetency> response = dt.AsEnumerable().Select(row => new ClsUserObjectCompetency
                    {
                        ObjectID = row.Field<long>("Ref_Module_ID"),
                        ObjectType = row.Field<string>("ModuleCode"),
                        CompetencyType = row.Field<string>("Competency_Type"),
                        CompetencyName = row.Field<string>("Competency_Name"),
                        ProficiencyName = row.Field<string>("Proficiency_Name"),
                        Color = row.Field<string>("Color"),
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each returned row carries both a user-level and a domain-level search text, read from
        /// UserSearchText and DomainSearchText. One row can hold both values at once. SearchedBy
        /// goes to the procedure unchanged and is the only selector besides user and domain.
        /// </summary>
        public async Task<List<ClsUserMostSearchedText>> GetUserMostSearchedText(string UserCode, long DomainID, string SearchedBy)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);

                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);

                parameter = new DataHelper.DataHelper.DBParameter("@SearchedBy", SearchedBy, DbType.String);
                paramCol.Add(parameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserMostSearchedText]", paramCol, CommandType.StoredProcedure));
                List<ClsUserMostSearchedText> objResponse = new List<ClsUserMostSearchedText>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserMostSearchedText> response = dt.AsEnumerable().Select(Row => new ClsUserMostSearchedText
                    {
                        UserMostSearchedText = Row.Field<string>("UserSearchText"),
                        DomainMostSearchedText = Row.Field<string>("DomainSearchText"),
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> GetBlogList(string UserCode, long DomainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetBlogList]", paramCol, CommandType.StoredProcedure));
                if (dt.Rows.Count > 0)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ObjectID is taken as a string and sent as DbType.String. Each returned row becomes an
        /// image URL paired with a pixel descriptor string, in the order the procedure returns
        /// them.
        /// </summary>
        public async Task<List<ClsLearningObjectsImages>> GetLearningObjectImages(long DomainID, string ObjectType, string ObjectID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectID", ObjectID, System.Data.DbType.String);
                paramCol.Add(parameter);
                List<ClsLearningObjectsImages> ObjResponse = new List<ClsLearningObjectsImages>();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLearningObjectImages]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsLearningObjectsImages> Response = dt.AsEnumerable().Select(Row => new ClsLearningObjectsImages
                    {
                        ImageUrl = Row.Field<string>("ImageUrl"),
                        ImagePixel = Row.Field<string>("ImagePixel"),
                    }).ToList();
                    ObjResponse.AddRange(Response);
                }
                return ObjResponse;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same JSON-or-empty-string contract as GetBlogList. ContentType is passed
        /// through to narrow the list.
        /// </summary>
        public async Task<string> GetUserExternalLearningList(long DomainID, string UserCode, string ContentType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ContentType", ContentType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserExternalLearningList]", paramCol, CommandType.StoredProcedure));
                if (dt.Rows.Count > 0)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Records device details for a user and object. Unlike most methods here, it runs
        /// synchronously on the caller's thread. The procedure's scalar result is discarded, and
        /// the method returns the fixed text "-" whenever the call completes. Any database failure
        /// propagates to the caller.
        /// </summary>
        public string SetUserDeviceInfo(string UserCode, ClsUserDeviceInfo Obj)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                // Obj is dereferenced for every parameter, so a null device object throws before
                // the helper is created. IsOffline is sent as DbType.String whatever its property
                // type.
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", Obj.Ref_Domain_Id, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_User_ID", Obj.User_Id, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", Obj.ObjectType, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectID", Obj.ObjectID, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@DeviceName", Obj.Device_name, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IsOffline", Obj.IsOffline, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@DeviceUDID", Obj.Device_UdId, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@OSVersion", Obj.OS_Version, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IPAddress", Obj.ClientIPAddress, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@CordovaVersion", Obj.Cordova_Version, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ApplicationVersion", Obj.ApplicationVersion, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IMEINo", Obj.ImEI_No, System.Data.DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, System.Data.DbType.String);
                paramCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                objDBHelper.ExecuteScalar("[API].[SetUserDeviceInfo]", paramCol, CommandType.StoredProcedure);
                return "-";
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the file id and URL to the procedure and returns the resulting DataTable
        /// unchanged. Callers read its columns directly, because no mapping is done here.
        /// </summary>
        public DataTable SetUserWorkDriveFileUrl(long DomainID, string UserCode, string FileID, string FileUrl)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@FileID", FileID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@FileUrl", FileUrl, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);

                return objDBHelper.ExecuteDataTable("[API].[SetUserWorkDriveFileUrl]", paramCol, CommandType.StoredProcedure);
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Returns the procedure's raw DataTable for one provider name in a domain, synchronously.
        /// Column names and types are whatever the procedure produces.
        /// </summary>
        public DataTable GetIntegrationProviderConfiguration(long DomainID, string ProviderName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ProviderName", ProviderName, DbType.String);
                paramCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);

                return objDBHelper.ExecuteDataTable("[API].[GetIntegrationProviderConfiguration]", paramCol, CommandType.StoredProcedure);
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Writes one exception record and never throws. Any failure inside, whether in building
        /// parameters, creating the helper or running the procedure, is caught and discarded. A
        /// failed log write therefore never replaces the error the caller is handling. The
        /// procedure name has no schema prefix, so it resolves against the connection's default
        /// schema, unlike the [API] and [dbo] calls.
        /// </summary>
        public void SetExceptionLog(string Source, string LogDateTime, string Message, string QueryString, string TargetSite, string StackTrace, string ServerName, string RequestURL, string UserAgent, string UserIP, string UserAuth, string UserName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Source", Source, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Message", Message, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@QueryString", QueryString, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@TargetSite", TargetSite, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@StackTrace", StackTrace, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ServerName", ServerName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@RequestURL", RequestURL, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserAgent", UserAgent, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserIP", UserIP, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserAuthentication", UserAuth, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserName", UserName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                paramCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                // ExecuteNonQuery's return value is ignored, and the caller gets no sign of
                // whether a row was written.
                objDBHelper.ExecuteNonQuery("SP_LogExceptionToDB", paramCol, CommandType.StoredProcedure);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Stores a SCORM log payload against domain, course and user ids. It returns true whenever
        /// the procedure call completes; failures surface as exceptions, never as false.
        /// </summary>
        public async Task<bool> SetUserScormLogData(ClsUserScormLogData ObjUserValue)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ObjUserValue.domainid, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_Course_ID", ObjUserValue.courseId, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_User_ID", ObjUserValue.userId, System.Data.DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ScormLogData", ObjUserValue.logData, System.Data.DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The lambda's true is awaited and discarded. The next line's return true is what
                // the caller receives.
                await Task.Run(() => { objDBHelper.ExecuteNonQuery("[API].[AddUserScormLogData]", paramCol, CommandType.StoredProcedure); return true; });
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a user's status for one game together with the UserMaster key-value pairs. The
        /// procedure is expected to return two tables: status rows first and user-master rows
        /// second.
        /// </summary>
        public async Task<List<ClsPlayerGameStatus>> GetPlayerGameStatus(string UserCode, long Ref_Domain_ID, long GameID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameID", GameID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetPlayerGameStatus]", ParamCol, CommandType.StoredProcedure));
                List<ClsPlayerGameStatus> ObjGameStatus = new List<ClsPlayerGameStatus>();
                // Only table 0's rows are checked. Table 1 is read inside the mapping, so whenever
                // table 0 has rows the procedure must also return a second table, or indexing
                // Tables[1] throws.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // Each status row receives every row of table 1, unfiltered, as its
                    // PlayerUserMaster list, built fresh for that row. For example, two status
                    // rows and three user-master rows give two entries, each holding the same
                    // three pairs in separate list instances.
                    IList<ClsPlayerGameStatus> GetGameStatus = Result.Tables[0].AsEnumerable().Select(row => new ClsPlayerGameStatus
                    {
                        GameScore = row.Field<string>("GameScore"),
                        GameStatus = row.Field<string>("GameStatus"),
                        QuizData = row.Field<string>("QuizData"),
                        TotalAccessTime = row.Field<string>("TotalAccessTime"),
                        LastAccessedDate = row.Field<string>("LastAccessedDate"),
                        PlayerUserMaster = Result.Tables[1].AsEnumerable().Select(Objects => new ClsPlayerUserMaster {
                            UserMaster = Objects.Field<string>("UserMaster"),
                            UserMasterData = Objects.Field<string>("UserMasterData"),
                        }).ToList()
                    }).ToList();
                    ObjGameStatus.AddRange(GetGameStatus);
                }
                return ObjGameStatus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a game status using the same entity that GetPlayerGameStatus returns. Only domain,
        /// game id, status, score, quiz data, access time and last access date are sent; the
        /// PlayerUserMaster list is not written. The scalar result comes back as a string, empty
        /// when the procedure returns null.
        /// </summary>
        public async Task<string> SetPlayerGameStatus(string UserCode, ClsPlayerGameStatus ObjGameStatus)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@DomainID", ObjGameStatus.DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameID", ObjGameStatus.GameID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameStatus", ObjGameStatus.GameStatus, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameScore", ObjGameStatus.GameScore, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@QuizData", ObjGameStatus.QuizData, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@TotalAccessTime", ObjGameStatus.TotalAccessTime, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LastAccessedDate", ObjGameStatus.LastAccessedDate, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[SetPlayerGameStatus]", ParamCol, CommandType.StoredProcedure)));
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// ObjRequestInfo and its objSuggestionInfo must both be non-null, because the parameters
        /// read through them. The returned number is whatever the helper's ExecuteNonQuery reports
        /// for the save procedure.
        /// </summary>
        public async Task<int> SaveSuggestion(SuggestionRequestInfo objRequestInfo)
        {
            // The initial 0 is returned only if the call completes without assigning; a failure is
            // rethrown rather than turning into 0.
            int result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@SuggestionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objSuggestionInfo.SuggestionId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Suggestion", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.Suggestion });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceModule", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.ReferenceModule });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.ReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@SubReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.SubReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferencePoint", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.ReferencePoint });                
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[USP_SaveSuggestion]", dataParameterCollection, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Reads suggestions for a module, object and sub-object in a domain. ReferencePoint is
        /// sent by SaveSuggestion but not by this query, so every reference point under that object
        /// is returned.
        /// </summary>
        public async Task<List<SuggestionInfo>> GetUserSuggestions(SuggestionRequestInfo objRequestInfo)
        {
            List<SuggestionInfo> objSuggestionInfoList = new List<SuggestionInfo>();
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceModule", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.ReferenceModule });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.ReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@SubReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objSuggestionInfo.SubReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_GetUserSuggestions]", dataParameterCollection, CommandType.StoredProcedure));
                // Tables.Count >= 1 is enough to map table 0. A table with no rows yields an empty
                // list through Select, so no row check is needed. SuggestionId and SuggestionBy
                // are non-nullable and must never be DBNull.
                if (dataSet != null && dataSet.Tables.Count >= 1)
                {
                    objSuggestionInfoList = dataSet.Tables[0].AsEnumerable().Select(row => new SuggestionInfo
                    {
                        SuggestionId = row.Field<long>("SuggestionId"),
                        Suggestion = row.Field<string>("Suggestion"),
                        SuggestionOn = row.Field<String>("SuggestionOn"),
                        SuggestionBy = row.Field<long>("SuggestionBy"),
                        UserName = row.Field<string>("UserName"),
                        UserPhoto = row.Field<string>("UserPhoto"),
                        ReferenceModule = row.Field<string>("ReferenceModule"),
                        ReferenceObject = row.Field<string>("ReferenceObject"),
                        ReferenceObjectName = row.Field<string>("ReferenceObjectName"),
                        SubReferenceObject = row.Field<string>("SubReferenceObject"),
                        SubReferenceObjectName = row.Field<string>("SubReferenceObjectName"),
                        ReferencePoint = row.Field<string>("ReferencePoint"),
                    }).ToList();
                }
            }
            catch { throw; }
            return objSuggestionInfoList;
        }

        /// <summary>
        /// Stores one key-value pair for a user and a game under a category and sub-category. The
        /// procedure's scalar is discarded, and the method returns true whenever the call
        /// completes.
        /// </summary>
        public async Task<bool> SetUserGameKeyValues(string UserCode, ClsGameKeyValues ObjValue)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@DomainID", ObjValue.DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_User_ID", ObjValue.UserID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_Game_ID", ObjValue.GameID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Category", ObjValue.Category, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@SubCategory", ObjValue.SubCategory, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameKey", ObjValue.Key, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@GameValue", ObjValue.Value, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Attempts", ObjValue.Attempts, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                // ExecuteScalar is used even though its value is thrown away. Success is signalled
                // only by the absence of an exception.
                return await Task.Run(() => { objDBHelper.ExecuteScalar("[API].[SetUserGameKeyValues]", ParamCol, CommandType.StoredProcedure); return true; });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists course categories for a domain. Flag is passed through so the procedure can choose
        /// which categories to return. Sequence is read as long and IsActive and IsDeleted as bool,
        /// so all three columns must be non-null.
        /// </summary>
        public async Task<List<ClsCourseCategory>> GetCourseCategory(string UserCode,long Ref_Domain_ID,string Flag)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Flag", Flag, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[Get_CourseCategory]", paramCol, CommandType.StoredProcedure));
                List<ClsCourseCategory> objResponse = new List<ClsCourseCategory>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // ParentCategory_ID is non-nullable. A top-level category must therefore carry
                    // a concrete value in that column rather than DBNull.
                    IList<ClsCourseCategory> response = dt.AsEnumerable().Select(row => new ClsCourseCategory
                    {
                        CategoryID = row.Field<long>("CategoryID"),
                        ParentCategory_ID = row.Field<long>("ParentCategory_ID"),
                        Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        Sequence = row.Field<long>("Sequence"),
                        CourseURL = row.Field<string>("CourseURL"),
                        Thumbnail = row.Field<string>("Thumbnail"),
                        IsActive = row.Field<bool>("IsActive"),
                        IsDeleted = row.Field<bool>("IsDeleted")
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a category record plus a Flag, whose value the procedure uses to choose the
        /// action. Unlike most methods here, failures are not thrown: any exception makes the
        /// method return the text ERROR. A caller cannot tell that from a procedure that itself
        /// returns ERROR as its response.
        /// </summary>
        public async Task<string> CourseCategory(string UserCode,ClsCourseCategory objClsCALRAZOCourseCategory)
        {
            string ResponseMessage = "";
            try
            {
                var objDBHelper = new MSSqlDBHelper(configuration);
                DataHelper.DataHelper.DBParameterCollection objParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Flag", objClsCALRAZOCourseCategory.Flag, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@CategoryID", objClsCALRAZOCourseCategory.CategoryID, DbType.Int64, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objClsCALRAZOCourseCategory.Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ParentCategory_ID", objClsCALRAZOCourseCategory.ParentCategory_ID, DbType.Int64, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Name", objClsCALRAZOCourseCategory.Name, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Description", objClsCALRAZOCourseCategory.Description, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Thumbnail", objClsCALRAZOCourseCategory.Thumbnail, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Sequence", objClsCALRAZOCourseCategory.Sequence, DbType.Int64, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@CourseURL", objClsCALRAZOCourseCategory.CourseURL, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IsActive", objClsCALRAZOCourseCategory.IsActive, DbType.Boolean, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@TM_IDS", objClsCALRAZOCourseCategory.TM_IDS, DbType.String, ParameterDirection.Input);
                objParamCol.Add(parameter);
                // Unlike the other methods, the helper is created before the parameters. The order
                // makes no difference, because the collection is passed only at execution time.
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[USP_CourseCategory]", objParamCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first row's Response column is read, and extra rows are ignored.
                    // DataRow indexing plus ToString turns DBNull into an empty string. A missing
                    // Response column throws and becomes ERROR through the catch.
                    ResponseMessage = dt.Rows[0]["Response"].ToString();
                }
                return ResponseMessage;
            }
            catch
            {
                return ResponseMessage = "ERROR";
            }
        }

        /// <summary>
        /// Only the comment id, domain and user code are sent; objCommentInfo must be non-null. The
        /// int from ExecuteNonQuery is widened to long for the return value.
        /// </summary>
        public async Task<long> DeleteComment(CommentRequestInfo objRequestInfo)
        {
            long result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentInfo.CommentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[USP_DeleteComment]", dataParameterCollection, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Records a like on a comment from the like record's CommentId, CommentLikeId and LikedBy
        /// values. LikedBy is sent as DbType.String. The helper's ExecuteNonQuery count is returned
        /// as is.
        /// </summary>
        public async Task<int> SaveCommentUserLike(CommentUserLikeRequestInfo objRequestInfo)
        {
            int result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentUserLikeInfo.CommentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentLikeId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentUserLikeInfo.CommentLikeId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@LikedBy", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentUserLikeInfo.LikedBy });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[USP_SaveCommentUserLike]", dataParameterCollection, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }

        public async Task<string> UpdateEnquiryStatus(Guid enquiryCode, string userCode, string statusIdentifier, string eventIdentifier, long domainID, string LoginUserCode)
        {
            try
            {
                string responseMessage = string.Empty;
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@EnquiryCode", enquiryCode, DbType.Guid, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@User_Code", userCode, DbType.String, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Status_Identifier", statusIdentifier, DbType.String, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Event_Identifier", eventIdentifier, DbType.String, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@LoginUserCode", LoginUserCode, DbType.String, ParameterDirection.Input);
                dataParameterCollection.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_UpdateEnquiryStatus]", dataParameterCollection, CommandType.StoredProcedure));
                // No rows leaves the empty string from the declaration. When the first row's
                // Response is DBNull, Field<string> returns null, so this method can return either
                // "" or null depending on the case.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    responseMessage = dataTable.Rows[0].Field<string>("Response");
                }
                return responseMessage;
            }
            catch { throw; }
        }

        /// <summary>
        /// Maps provider configuration rows for a domain and provider id. ProviderID comes from
        /// Ref_VCR_Provider_ID and IntegrationID from Ref_IntegrationProvider_ID. Capacity,
        /// OAuthEnabled and Active_Flag are non-nullable, so those columns must not be DBNull.
        /// </summary>
        public async Task<List<ClsProviderDetails>> GetVideoConferencingProvider(long DomainID, long VCRProviderID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@VCRProviderID", VCRProviderID, DbType.Int64);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetVideoConferencingProvider]", paramCol, CommandType.StoredProcedure));
                List<ClsProviderDetails> objResponse = new List<ClsProviderDetails>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsProviderDetails> response = dt.AsEnumerable().Select(row => new ClsProviderDetails
                    {
                        ProviderID = row.Field<long>("Ref_VCR_Provider_ID"),
                        IntegrationID = row.Field<long>("Ref_IntegrationProvider_ID"),
                        IntegrationProvider = row.Field<string>("IntegrationProvider"),
                        ProviderName = row.Field<string>("ProviderName"),
                        APIKey = row.Field<string>("APIKey"),
                        APISecretKey = row.Field<string>("APISecretKey"),
                        BaseUrl = row.Field<string>("BaseUrl"),
                        SiteName = row.Field<string>("SiteName"),
                        ProfileName = row.Field<string>("ProfileName"),
                        Password = row.Field<string>("Password"),
                        OAuthEnabled = row.Field<bool>("OAuthEnabled"),
                        LoginToken = row.Field<string>("LoginToken"),
                        Capacity = row.Field<int>("Capacity"),
                        RequestType = row.Field<string>("RequestType"),
                        ResponseType = row.Field<string>("ResponseType"),
                        ActiveFlag = row.Field<bool>("Active_Flag"),
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends every editable provider field, including the credential fields, together with the
        /// domain, integration and provider ids. The procedure decides between adding and
        /// modifying. Its scalar comes back as a string, empty when it returns null.
        /// </summary>
        public async Task<string> AddModifyVideoConferencingProvider(string UserCode, ClsProviderDetails ObjProviderDetails)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@DomainID", ObjProviderDetails.DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IntegrationID", ObjProviderDetails.IntegrationID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ProviderID", ObjProviderDetails.ProviderID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ProviderName", ObjProviderDetails.ProviderName, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ProfileName", ObjProviderDetails.ProfileName, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@APIKey", ObjProviderDetails.APIKey, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@APISecretKey", ObjProviderDetails.APISecretKey, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@BaseUrl", ObjProviderDetails.BaseUrl, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Password", ObjProviderDetails.Password, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@OAuthEnabled", ObjProviderDetails.OAuthEnabled, DbType.Boolean);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Capacity", ObjProviderDetails.Capacity, DbType.Int32);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@RequestType", ObjProviderDetails.RequestType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ResponseType", ObjProviderDetails.ResponseType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ActiveFlag", ObjProviderDetails.ActiveFlag, DbType.Boolean);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddModifyVideoConferencingProvider]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists every learning object of a type for a user, with topic, ids, name and keyword.
        /// Ref_Topic_ID and Ref_Object_ID must be non-null in each row.
        /// </summary>
        public async Task<List<ClsUserAllLIObject>> GetUserAllLIObjectList(long DomainID, string UserCode, string ObjectType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetUserAllLIObjectList]", ParamCol, CommandType.StoredProcedure));
                List<ClsUserAllLIObject> objResponse = new List<ClsUserAllLIObject>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserAllLIObject> response = dt.AsEnumerable().Select(Row => new ClsUserAllLIObject
                    {
                        Ref_Topic_ID = Row.Field<long>("Ref_Topic_ID"),
                        Ref_Object_ID = Row.Field<long>("Ref_Object_ID"),
                        ObjectType= Row.Field<string>("ObjectType"),
                        ObjectID = Row.Field<string>("ObjectID"),
                        ObjectName = Row.Field<string>("ObjectName"),
                        ObjectKeyword = Row.Field<string>("ObjectKeyword"),
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the prerequisite chain for one object, identified by ObjectCodeOrID, which can
        /// be either a code or an id because the parameter is text. topicID comes from Ref_Topic_ID
        /// and PrerequisiteID from Ref_Prerequisite_ID. ObjectSequence and IsMandatory must be
        /// non-null.
        /// </summary>
        public async Task<List<ClsUserPrerequisiteObject>> GetUserPrerequisiteObjectStatus(long DomainID, string UserCode, string ObjectType, string ObjectCodeOrID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@ObjectCodeOrID", ObjectCodeOrID, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                List<ClsUserPrerequisiteObject> ObjResponse = new List<ClsUserPrerequisiteObject>();
                DataTable dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetUserPrerequisiteObjectStatus]", paramCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserPrerequisiteObject> Response = dt.AsEnumerable().Select(row => new ClsUserPrerequisiteObject
                    {
                        topicID = row.Field<long>("Ref_Topic_ID"),
                        PrerequisiteID = row.Field<long>("Ref_Prerequisite_ID"),
                        PrerequisiteName = row.Field<string>("PrerequisiteName"),
                        ObjectType = row.Field<string>("ObjectType"),
                        ObjectCodeOrID = row.Field<string>("ObjectCodeOrID"),
                        ObjectName = row.Field<string>("ObjectName"),
                        ObjectStatus = row.Field<string>("ObjectStatus"),
                        ObjectCondition = row.Field<string>("ObjectCondition"),
                        ObjectSequence = row.Field<int>("ObjectSequence"),
                        IsMandatory = row.Field<bool>("IsMandatory"),
                    }).ToList();
                    ObjResponse.AddRange(Response);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves one attachment record against a comment; objCommentAttachmentInfo must be
        /// non-null. Both the comment id and the attachment id are sent, and the helper's
        /// ExecuteNonQuery result is returned.
        /// </summary>
        public async Task<int> SaveCommentAttachemnt(CommentAttachmentRequestInfo objRequestInfo)
        {
            int result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentAttachmentInfo.CommentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentAttachmentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentAttachmentInfo.CommentAttachmentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@AttachmentName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentAttachmentInfo.AttachmentName });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@AttachmentPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentAttachmentInfo.AttachmentPath });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                result = await Task.Run(() => objDbHelper.ExecuteNonQuery("[dbo].[USP_SaveCommentAttachment]", dataParameterCollection, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Builds learning-path cards with their rating options from two result sets. Table 0 holds
        /// one row per path, and table 1 holds rating options keyed by Ref_Rating_ID.
        /// </summary>
        public async Task<List<ClsLearningPathWithoutLogin>> GetLearningPathListWithoutLogin(long Ref_Domain_ID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetB2CInvestorLearningPathList]", ParamCol, CommandType.StoredProcedure));
                List<ClsLearningPathWithoutLogin> objClsLearningPath = new List<ClsLearningPathWithoutLogin>();
                // Only Tables.Count > 0 is checked. Table 1 is read inside the mapping, so when
                // table 0 has rows a second table must exist. Percentage must be a decimal column,
                // and the rating counts must be integers.
                if (Result != null && Result.Tables.Count > 0)
                {
                    // Each path gets the table 1 rows whose Ref_Rating_ID equals its own. For
                    // example, paths with rating ids 5 and 6 and options with ids 5, 5 and 6 give
                    // the first path two options and the second path one. isBookmarked is read as
                    // a string, not a bool, and thumbnailURL is read from ImagePath.
                    IList<ClsLearningPathWithoutLogin> GetLearningPath = Result.Tables[0].AsEnumerable().Select(row => new ClsLearningPathWithoutLogin
                    {
                        REF_LP_ID = row.Field<long>("REF_LP_ID"),
                        TopicName =row.Field<string>("TopicName"),
                        LevelName =row.Field<string>("LevelName"),
                        LearningPath_Name =row.Field<string>("LearningPath_Name"),
                        Description =row.Field<string>("Description"),
                        LPDescription = row.Field<string>("LPDescription"),
                        percentage =row.Field<decimal>("Percentage"),
                        thumbnailURL =row.Field<string>("ImagePath"),
                        objectType = row.Field<string>("ObjectType"),
                        Rating = row.Field<int>("Rating"),
                        avgRating = row.Field<int>("AVGRating"),
                        usersRated = row.Field<int>("UsersRated"),
                        viewCount = row.Field<int>("ViewCount"),
                        ExpiryDate = row.Field<string>("ExpiryDate"),
                        isRecommended =row.Field<bool>("IsRecommended"),
                        isBookmarked =row.Field<string>("IsBookmarked"),
                        topicThumbnail=row.Field<string>("topicThumbnail"),
                        Ref_Topic_ID=row.Field<long>("Ref_Topic_ID"),
                        RatingOption = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Rating_ID") == row.Field<long>("Ref_Rating_ID")).Select(Rating => new ClsRatingOptionWithoutLogin
                        {
                            Rating = Rating.Field<string>("Rating"),
                            RatingOptionID = Rating.Field<long>("Ref_RatingOption_ID"),
                            RatingOption = Rating.Field<string>("RatingOption"),
                            RatingOptionValue = Rating.Field<int>("RatingOptionValue"),
                            RatingOptionSequence = Rating.Field<int>("RatingOptionSequence")
                        }).ToList()
                    }).ToList();
                    objClsLearningPath.AddRange(GetLearningPath);
                }
                return objClsLearningPath;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates a support ticket's status, message and attachment synchronously, without
        /// Task.Run. Each returned row becomes a message and an operation id, read from the
        /// Response and Operation columns.
        /// </summary>
        public List<ClsResponseInfo> ManageSupportTicketDA(ClsTicketRequest ticketRequestInfo, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", ticketRequestInfo.DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@TicketID", ticketRequestInfo.TicketID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Incident_Status", ticketRequestInfo.Status, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IncidentMessage", ticketRequestInfo.Description, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@AttachmentFile", ticketRequestInfo.FileURL, DbType.String);
                paramCol.Add(parameter);
                var objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = objDBHelper.ExecuteDataTable("[API].[ManageSupportTicket]", paramCol, CommandType.StoredProcedure);
                List<ClsResponseInfo> objResponse = new List<ClsResponseInfo>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsResponseInfo> response = dt.AsEnumerable().Select(row => new ClsResponseInfo
                    {
                        message = row.Field<string>("Response"),
                        operationId = row.Field<string>("Operation")
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds threaded comments for a module, object and sub-object from five result sets:
        /// references, comments, attachments, flags and likes. Each reference gets its comment, and
        /// BindSubUserComments then attaches that comment's attachments, flags, likes and nested
        /// replies.
        /// </summary>
        public async Task<List<CommentReferenceInfo>> GetUserComments(UserCommentRequestInfo objRequestInfo)
        {
            List<CommentReferenceInfo> objCommentReferenceInfoList = new List<CommentReferenceInfo>();
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceModule", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ReferenceModule });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.ReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@SubReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.SubReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_GetUserComments]", dataParameterCollection, CommandType.StoredProcedure));

                List<CommentInfo> objCommentInfoList = new List<CommentInfo>();
                List<CommentAttachmentInfo> objCommentAttachmentInfoList = new List<CommentAttachmentInfo>();
                List<CommentUserFlagInfo> objCommentUserFlagInfoList = new List<CommentUserFlagInfo>();
                List<CommentUserLikeInfo> objCommentUserLikeInfoList = new List<CommentUserLikeInfo>();
                // All five tables must be present. With fewer, every list stays empty and an empty
                // list is returned, even if table 0 had rows. FlagedOn and LikedOn must be
                // datetime columns.
                if (dataSet != null && dataSet.Tables.Count >= 5)
                {
                    objCommentReferenceInfoList = dataSet.Tables[0].AsEnumerable().Select(row => new CommentReferenceInfo
                    {
                        CommentReferenceId = row.Field<long>("CommentReferenceId"),
                        CommentId = row.Field<long>("CommentId"),
                        ReferenceModule = row.Field<string>("ReferenceModule"),
                        ReferenceObject = row.Field<string>("ReferenceObject"),
                        SubReferenceObject = row.Field<string>("SubReferenceObject"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName"),
                        UserPhoto = row.Field<string>("UserPhoto")
                    }).ToList();
                    objCommentInfoList = dataSet.Tables[1].AsEnumerable().Select(row => new CommentInfo
                    {
                        CommentId = row.Field<long>("CommentId"),
                        Comment = row.Field<string>("Comment"),
                        CommentParentId = row.Field<long>("CommentParentId"),
                        CommentBy = row.Field<long>("CommentBy"),
                        CommentedOn = row.Field<string>("CommentedOn"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName"),
                        UserPhoto = row.Field<string>("UserPhoto")
                    }).ToList();
                    objCommentAttachmentInfoList = dataSet.Tables[2].AsEnumerable().Select(row => new CommentAttachmentInfo
                    {
                        CommentId = row.Field<long>("CommentId"),
                        AttachmentName = row.Field<string>("AttachmentName"),
                        AttachmentPath = row.Field<string>("AttachmentPath"),
                        CommentAttachmentId = row.Field<long>("CommentAttachmentId"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName")
                    }).ToList();
                    objCommentUserFlagInfoList = dataSet.Tables[3].AsEnumerable().Select(row => new CommentUserFlagInfo
                    {
                        CommentId = row.Field<long>("CommentId"),
                        CommentFlagId = row.Field<long>("CommentFlagId"),
                        FlagedBy = row.Field<long>("FlagedBy"),
                        FlagedOn = row.Field<DateTime>("FlagedOn"),
                        Ref_Flag_Id = row.Field<long>("Ref_Flag_Id"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName")
                    }).ToList();
                    objCommentUserLikeInfoList = dataSet.Tables[4].AsEnumerable().Select(row => new CommentUserLikeInfo
                    {
                        CommentId = row.Field<long>("CommentId"),
                        CommentLikeId = row.Field<long>("CommentLikeId"),
                        LikedBy = row.Field<long>("LikedBy"),
                        LikedOn = row.Field<DateTime>("LikedOn"),
                        UserCode = row.Field<string>("UserCode"),
                        UserName = row.Field<string>("UserName")
                    }).ToList();
                }
                // Runs after the guard, so with fewer than five tables the loop has nothing to
                // visit.
                foreach (CommentReferenceInfo objCommentReferenceInfo in objCommentReferenceInfoList)
                {
                    // A blank CommentInfo is set first. A reference whose CommentId has no row in
                    // table 1 therefore still has a non-null objCommentInfo, though that blank's
                    // child lists are left unset.
                    objCommentReferenceInfo.objCommentInfo = new CommentInfo();
                    if (objCommentInfoList.Where(x => x.CommentId == objCommentReferenceInfo.CommentId).Count() > 0)
                    {
                        // The CommentInfo assigned here is the same object held in
                        // objCommentInfoList, so binding fills that shared instance. Two
                        // references to one comment bind the same object twice, and the second
                        // binding replaces its lists with new ones of the same content.
                        objCommentReferenceInfo.objCommentInfo = objCommentInfoList.Where(x => x.CommentId == objCommentReferenceInfo.CommentId).FirstOrDefault();
                        BindSubUserComments(objCommentReferenceInfo.objCommentInfo, objCommentInfoList, objCommentAttachmentInfoList, objCommentUserFlagInfoList, objCommentUserLikeInfoList);
                    }
                }
            }
            catch { throw; }
            return objCommentReferenceInfoList;
        }

        /// <summary>
        /// Recursively fills one comment's attachments, flags, likes and replies from flat lists,
        /// matching on CommentId. Replies are the comments whose CommentParentId equals this
        /// comment's id. Parent links must form a tree: a comment that is its own ancestor, such as
        /// one whose CommentParentId equals its CommentId, would make the recursion never end.
        /// </summary>
        public void BindSubUserComments(CommentInfo objCommentInfo, List<CommentInfo> objCommentInfoList, List<CommentAttachmentInfo> objCommentAttachmentInfoList, List<CommentUserFlagInfo> objCommentUserFlagInfoList, List<CommentUserLikeInfo> objCommentUserLikeInfoList)
        {
            // Each list is replaced with a new empty one before filling. A comment reached twice
            // therefore ends up with one copy of its children, not duplicates.
            objCommentInfo.objCommentAttachmentInfoList = new List<CommentAttachmentInfo>();
            if (objCommentAttachmentInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).Count() > 0)
            {
                objCommentInfo.objCommentAttachmentInfoList.AddRange(objCommentAttachmentInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).ToList());
            }
            objCommentInfo.objCommentUserFlagInfoList = new List<CommentUserFlagInfo>();
            if (objCommentUserFlagInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).Count() > 0)
            {
                objCommentInfo.objCommentUserFlagInfoList.AddRange(objCommentUserFlagInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).ToList());
            }
            objCommentInfo.objCommentUserLikeInfoList = new List<CommentUserLikeInfo>();
            if (objCommentUserLikeInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).Count() > 0)
            {
                objCommentInfo.objCommentUserLikeInfoList.AddRange(objCommentUserLikeInfoList.Where(x => x.CommentId == objCommentInfo.CommentId).ToList());
            }
            // For example, comments 1, 2 and 3 with parents 0, 1 and 2 bind as 1 → replies [2] →
            // replies [3], and comment 3 gets an empty reply list. Replies keep the order they
            // have in the flat list.
            objCommentInfo.objCommentReplyInfoList = new List<CommentInfo>();
            if (objCommentInfoList.Where(x => x.CommentParentId == objCommentInfo.CommentId).Count() > 0)
            {
                objCommentInfo.objCommentReplyInfoList.AddRange(objCommentInfoList.Where(x => x.CommentParentId == objCommentInfo.CommentId));
                foreach (CommentInfo objSubCommentInfo in objCommentInfo.objCommentReplyInfoList)
                {
                    // The recursion depth equals the depth of the reply chain, so a very long
                    // chain uses one stack frame per level.
                    BindSubUserComments(objSubCommentInfo, objCommentInfoList, objCommentAttachmentInfoList, objCommentUserFlagInfoList, objCommentUserLikeInfoList);
                }
            }
        }

        /// <summary>
        /// Reads meetings for one user-meeting code, with IsManager selecting the view. Each row of
        /// the single table carries both meeting fields and one competency, so competencies are
        /// regrouped from the same table. Competency_Code, Start_Time, End_Time and CreatedDate
        /// must be non-null, while the meeting codes are read as nullable Guids.
        /// </summary>
        public async Task<List<Meetings>> GetMeetingDetailsDAL(long DomainId, Guid UCMM_Code, bool IsManager)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainId, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UCMM_Code", UCMM_Code, DbType.Guid, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@Is_Manager", IsManager, DbType.Boolean, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                DataTable Result = await Task.Run(() => objDbHelper.ExecuteDataTable("SP_GetMeetingDetails", ParamCol, CommandType.StoredProcedure));
                List<Meetings> objClsCALRAZOMeetings = new List<Meetings>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Each row's Competencies are taken from every row with the same Sequence, and
                    // only afterwards are rows with Check 0 dropped. For example, rows with
                    // Sequence 1, 1, 2 and Check 1, 0, 1 give two meetings. The first gets the
                    // competencies of rows 1 and 2, even though row 2 itself is dropped, and the
                    // other gets only row 3's. The regrouping rescans the table once for every
                    // row.
                    IList<Meetings> GetMeetings = Result.AsEnumerable().Select(UserMasterRow => new Meetings
                    {
                        UCMM_Code = UserMasterRow.Field<Guid?>("UCMM_Code"),
                        UserName = UserMasterRow.Field<string>("UserName"),
                        Required_Ref_User_ID = UserMasterRow.Field<long>("Required_Ref_User_ID"),
                        Optional_Ref_User_ID = UserMasterRow.Field<long>("Optional_Ref_User_ID"),
                        Meeting_Code = UserMasterRow.Field<Guid?>("Meeting_Code"),
                        ParentMeeting_Code = UserMasterRow.Field<Guid?>("ParentMeeting_Code"),
                        Ref_User_ID = UserMasterRow.Field<long>("Ref_User_ID"),
                        Subject = UserMasterRow.Field<string>("Subject"),
                        Venue = UserMasterRow.Field<string>("Venue"),
                        IsManager = UserMasterRow.Field<bool>("Is_Manager"),
                        Agenda = UserMasterRow.Field<string>("Agenda"),
                        Category = UserMasterRow.Field<string>("Category"),
                        StartTime = UserMasterRow.Field<DateTime>("Start_Time"),
                        EndTime = UserMasterRow.Field<DateTime>("End_Time"),
                        strMeeting_Date = UserMasterRow.Field<string>("Meeting_Date"),
                        Check = UserMasterRow.Field<long>("Check"),
                        strStartTime = UserMasterRow.Field<string>("StartTime"),
                        strEndTime = UserMasterRow.Field<string>("EndTime"),
                        Duration = UserMasterRow.Field<long>("Duration"),
                        Status = UserMasterRow.Field<string>("Status"),
                        Cancellation_Reason = UserMasterRow.Field<string>("Cancellation_Reason"),
                        Rescheduled_Reason = UserMasterRow.Field<string>("Rescheduled_Reason"),
                        Sequence = UserMasterRow.Field<long>("Sequence"),
                        Created_DateTime = UserMasterRow.Field<DateTime>("CreatedDate"),
                        Attachment = UserMasterRow.Field<string>("Attachment"),
                        Is_Repeat = UserMasterRow.Field<bool>("Is_Repeat"),
                        Reminder = UserMasterRow.Field<long>("Reminder"),
                        Ref_Template_ID = UserMasterRow.Field<long>("Ref_Template_ID"),
                        Extras = UserMasterRow.Field<string>("Extras"),
                        Ref_Domain_ID = UserMasterRow.Field<long>("Ref_Domain_ID"),
                        Comment = UserMasterRow.Field<string>("Comment"),
                        Competencies = Result.AsEnumerable().Select(Com => new CompetencyRequestMeeting
                        {
                            Competency_Code = Com.Field<Guid>("Competency_Code"),
                            Competency_Name = Com.Field<string>("Competency_Name"),
                            Sequence = Com.Field<long>("Sequence"),
                        }).ToList().Where(x => x.Sequence == UserMasterRow.Field<long>("Sequence")).ToList()
                    }).ToList().Where(x => x.Check != 0).ToList();
                    objClsCALRAZOMeetings.AddRange(GetMeetings);
                }
                return objClsCALRAZOMeetings;
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns a list holding a single ClsOrganisations whenever the DataSet is non-null, with
        /// MasterData set only when table 0 has rows. When the DataSet is null the list is empty.
        /// PerentID is sent as text.
        /// </summary>
        public async Task<List<ClsOrganisations>> GetMasterDataListDA(long DomainID, string PerentID, string MasterName, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@PerentID", PerentID, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@MasterName", MasterName, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetMasterDataList]", ParamCol, CommandType.StoredProcedure));
                List<ClsOrganisations> objClsOrganisation = new List<ClsOrganisations>();
                ClsOrganisations objTempClsOrganisation = new ClsOrganisations();
                if (Result != null)
                {
                    if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        // MasterDataID, PerentID and DependencyID are non-nullable longs.
                        // PerentName is filled from MasterName and Name from MasterDataName.
                        IList<ClsMasterDatas> GetMasterData = Result.Tables[0].AsEnumerable().Select(Row => new ClsMasterDatas
                        {
                            Id = Row.Field<long>("MasterDataID"),
                            PerentID = Row.Field<long>("PerentID"),
                            PerentName = Row.Field<string>("MasterName"),
                            Name = Row.Field<string>("MasterDataName"),
                            DependencyID = Row.Field<long>("DependencyID")
                        }).ToList();
                        objTempClsOrganisation.MasterData = GetMasterData.ToList<ClsMasterDatas>();
                    }
                    objClsOrganisation.Add(objTempClsOrganisation);
                }
                return objClsOrganisation;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds filter groups from two tables for a domain and user. Table 0 holds the flat
        /// filter values, and table 1 holds one row per group with its sequence.
        /// </summary>
        public async Task<List<FiltersCollections>> GetUserMasterdata(long DomainID, long RA_UserId)
        {
            try
            {
                List<Filterss> filterCol = new List<Filterss>();
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserID", RA_UserId, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet GetResultSet = await Task.Run(() => objDBHelper.ExecuteDataSet("GetFilterMasterandData", ParamCol, CommandType.StoredProcedure));
                List<FiltersCollections> objClsOption = new List<FiltersCollections>();
                if (GetResultSet != null)
                {
                    if (GetResultSet.Tables.Count > 0 && GetResultSet.Tables[0].Rows.Count > 0)
                    {
                        IList<Filterss> GetMasterDataFilterDetails = GetResultSet.Tables[0].AsEnumerable().Select(Row => new Filterss
                        {
                            MasterID = Row.Field<long>("MasterID"),
                            MasterName = Row.Field<string>("MasterName"),
                            MasterDataID = Row.Field<long>("MasterDataID"),
                            MasterDataName = Row.Field<string>("MasterDataName"),
                        }).ToList();
                        // filterCol stays an empty list when table 0 is missing or has no rows.
                        // The groups are still built in that case, each with an empty FilterCol.
                        filterCol = GetMasterDataFilterDetails.ToList<Filterss>();
                    }
                    if (GetResultSet.Tables.Count > 1)
                    {
                        DataTable naxtDataTable = GetResultSet.Tables[1];
                        if (naxtDataTable.Rows.Count > 0)
                        {
                            // Each group receives the filters whose MasterID matches its own. For
                            // example, filter rows with MasterID 3, 3 and 7 and groups 3 and 7
                            // give group 3 two filters and group 7 one. A filter whose MasterID
                            // has no group row appears nowhere.
                            IList<FiltersCollections> GetMasterDetails = naxtDataTable.AsEnumerable().Select(r => new FiltersCollections
                            {
                                KeyID = r.Field<long>("MasterID"),
                                KeyName = r.Field<string>("MasterName"),
                                Sequence = r.Field<int>("Sequence"),
                                FilterCol = filterCol.Where(k => k.MasterID == r.Field<long>("MasterID")).ToList()
                            }).ToList();
                            objClsOption.AddRange(GetMasterDetails);
                        }
                    }
                }
                return objClsOption;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps a user's game status rows, each describing a course-like game item. Several
        /// properties read differently named columns: courseLevel reads Level_Name, thumbnailURL
        /// reads R_Image1, score reads RawScore, status reads CourseStatus and endDate reads
        /// ExpiredOn. Course_Width, Course_Height and AssessmentAttempts must be non-null integers.
        /// </summary>
        public async Task<List<ClsUserGameStatusDetails>> GetUserGameStatusDetails(long DomainID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                List<ClsUserGameStatusDetails> ObjResponse = new List<ClsUserGameStatusDetails>();
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetUserGameStatusDetails]", ParamCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserGameStatusDetails> Response = dt.AsEnumerable().Select(row => new ClsUserGameStatusDetails
                    {
                        assignmentId = row.Field<long>("Ref_Assignment_ID"),
                        courseId = row.Field<long>("Ref_Course_ID"),
                        topicId = row.Field<long>("Ref_Topic_ID"),
                        type = row.Field<string>("Course_Type"),
                        course_ID = row.Field<string>("Course_ID"),
                        name = row.Field<string>("Course_Name"),
                        courseLevel = row.Field<string>("Level_Name"),
                        thumbnailURL = row.Field<string>("R_Image1"),
                        courseTime = row.Field<string>("Course_Time"),
                        courseWidth = row.Field<int>("Course_Width"),
                        courseHeight = row.Field<int>("Course_Height"),
                        longDescription = row.Field<string>("LongDescription"),
                        startFile = row.Field<string>("Course_StartFile"),
                        orientations = row.Field<string>("Orientations"),
                        launchURL = row.Field<string>("LaunchURL"),
                        downloadURL = row.Field<string>("DownloadURL"),
                        score = row.Field<string>("RawScore"),
                        status = row.Field<string>("CourseStatus"),
                        assessmentStatus = row.Field<string>("AssessmentStatus"),
                        assessmentAttempts = row.Field<int>("AssessmentAttempts"),
                        totalAccessTime = row.Field<string>("TotalAccessTime"),
                        lastAccessedDate = row.Field<string>("LastAccessedDate"),
                        completionDate = row.Field<string>("CompletionDate"),
                        endDate = row.Field<string>("ExpiredOn"),
                        dueDateTime = row.Field<string>("DueDateTime"),
                        availibility = row.Field<string>("Availibility"),
                    }).ToList();
                    ObjResponse.AddRange(Response);
                }
                return ObjResponse;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps recent activity rows for a user into name, icon class, description and time. Time
        /// is already text, so its formatting comes from the procedure.
        /// </summary>
        public async Task<List<ClsUserRecentActivities>> GetGameRecentActivities(long Ref_Domain_ID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ParamCol.Add(parameter);
                List<ClsUserRecentActivities> ObjResponse = new List<ClsUserRecentActivities>();
                MSSqlDBHelper objDbHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[API].[GetGameRecentActivities]", ParamCol, CommandType.StoredProcedure));
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsUserRecentActivities> Response = dt.AsEnumerable().Select(row => new ClsUserRecentActivities
                    {
                        UserName = row.Field<string>("UserName"),
                        IconClass = row.Field<string>("IconClass"),
                        Description = row.Field<string>("Description"),
                        Time = row.Field<string>("Time")
                    }).ToList();
                    ObjResponse.AddRange(Response);
                }
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists rules for a domain by calling USP_ManageRules with only the domain id. Start_Date
        /// and End_Date are read as nullable DateTime, so DBNull becomes null. Rule_Code and
        /// Is_Active must be non-null.
        /// </summary>
        public async Task<List<Ruless>> GetRuleList(long Ref_Domain_ID)
        {
            try
            {
                List<Ruless> response = new List<Ruless>();
                DataHelper.DataHelper.DBParameterCollection ParamCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input);
                ParamCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable rulesData = await Task.Run(() => objDBHelper.ExecuteDataTable("USP_ManageRules", ParamCol, CommandType.StoredProcedure));
                if (rulesData != null && rulesData.Rows.Count > 0)
                {
                    response = rulesData.AsEnumerable().Select(row => new Ruless
                    {
                        Rule_Code = row.Field<Guid>("Rule_Code"),
                        Rule_Name = row.Field<string>("Rule_Name"),
                        Start_Date = row.Field<DateTime?>("Start_Date"),
                        End_Date = row.Field<DateTime?>("End_Date"),
                        Is_Active = row.Field<bool>("Is_Active")
                    }).ToList();
                }
                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Raises a support request and returns the procedure's response rows as message and
        /// operation id. RequestInfo must be non-null, because every parameter reads through it.
        /// </summary>
        public async Task<List<ClsResponseInfo>> SupportRequest(string UserCode, ClsSupportRequest RequestInfo)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                var parameter = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", RequestInfo.DomainID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@SupportDepartment_ID", RequestInfo.DepartmentID, DbType.Int64);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IncidentSubject", RequestInfo.Subject, DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@IncidentMessage", RequestInfo.Description, DbType.String);
                paramCol.Add(parameter);
                // The attachment value goes through ClsEncryption.JSDecryptStringAES before it is
                // stored. Its second argument is the first 16 characters of the string literal,
                // and Substring(0, 16) would throw ArgumentOutOfRangeException if the literal were
                // shorter than 16 characters. All the other request fields go to the procedure as
                // received.
                parameter = new DataHelper.DataHelper.DBParameter("@AttachmentFile", Galravia.API.Security.ClsEncryption.JSDecryptStringAES(RequestInfo.FileURL, "TICKET_FILE_URL_KEY_PLACEHOLDER".Substring(0, 16)), DbType.String);
                paramCol.Add(parameter);
                parameter = new DataHelper.DataHelper.DBParameter("@UserEmail", RequestInfo.UserEmail, DbType.String);
                paramCol.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[SupportRequest]", paramCol, CommandType.StoredProcedure));
                List<ClsResponseInfo> objResponse = new List<ClsResponseInfo>();
                if (dt != null && dt.Rows.Count > 0)
                {
                    IList<ClsResponseInfo> response = dt.AsEnumerable().Select(row => new ClsResponseInfo
                    {
                        message = row.Field<string>("Response"),
                        operationId = row.Field<string>("Operation")
                    }).ToList();
                    objResponse.AddRange(response);
                }
                return objResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a comment or reply; CommentParentId is sent as given to link a reply to its
        /// parent. The procedure's scalar becomes the long result through Convert.ToInt64. A null
        /// scalar gives 0, and DBNull throws InvalidCastException.
        /// </summary>
        public async Task<long> SaveComment(CommentRequestInfo objRequestInfo)
        {
            long result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentInfo.CommentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Comment", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentInfo.Comment });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentBy", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentInfo.CommentBy });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentParentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentInfo.CommentParentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                result = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[dbo].[USP_SaveComment]", dataParameterCollection, CommandType.StoredProcedure)));
            }
            catch { throw; }
            return result;
        }

        /// <summary>
        /// Links a comment to a module, object and sub-object so that GetUserComments can later
        /// find it through the reference table. The helper's ExecuteNonQuery result is returned.
        /// </summary>
        public async Task<int> SaveCommentReference(CommentReferenceRequestInfo objRequestInfo)
        {
            int result = 0;
            try
            {
                DataHelper.DataHelper.DBParameterCollection dataParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentReferenceInfo.CommentId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@CommentReferenceId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCommentReferenceInfo.CommentReferenceId });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceModule", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentReferenceInfo.ReferenceModule });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@ReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentReferenceInfo.ReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@SubReferenceObject", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCommentReferenceInfo.SubReferenceObject });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                dataParameterCollection.Add(new DataHelper.DataHelper.DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[USP_SaveCommentReference]", dataParameterCollection, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }



        /// <summary>
        /// Nothing is released. The only field is the configuration reference, which this method
        /// leaves alone, and each helper is created and dropped within its own method.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
