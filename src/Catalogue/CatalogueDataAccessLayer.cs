/*
 * Runs stored procedures in the database's [API] schema to read a learning catalogue and to enrol
 * a user in a module. The results come back either as a JSON string or as entity lists and
 * objects. Every public method follows the same path. It builds a DBParameterCollection from its
 * arguments, creates a fresh MSSqlDBHelper from the stored configuration, and runs the procedure
 * inside Task.Run. It then maps each returned row into an entity with DataRow.Field<T>. The only
 * shared state is the IConfiguration given to the constructor, so the methods need no call order,
 * and exceptions from the helper or the row mapping reach the caller.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Assessment;
using Galravia.API.Entity.Catalogue;
using Galravia.API.Entity.Elearn;
using Newtonsoft.Json;
using System.Data;

namespace Galravia.API.DataAccessLayer.Catalogue
{
    /// <summary>
    /// Holds no connection or other resource of its own, because each method builds and drops its
    /// own MSSqlDBHelper. The empty Dispose makes wrapping an instance in a using block harmless.
    /// </summary>
    public class CatalogueDataAccessLayer : IDisposable
    {   
        /// <summary>
        /// Set once by the constructor and then only read, when each method hands it to a new
        /// MSSqlDBHelper.
        /// </summary>
        private IConfiguration configuration;

        /// <summary>
        /// Stores the configuration as given, without checking it. Any problem with it shows up
        /// only when a method builds its helper and runs a procedure.
        /// </summary>
        public CatalogueDataAccessLayer(IConfiguration iconfiguration)
        {
            this.configuration = iconfiguration;
        }

        /// <summary>
        /// Returns the filter rows for one domain, catalogue type and user as JSON text rather than
        /// as typed objects. Newtonsoft serializes a DataTable as an array of objects keyed by
        /// column name, so the shape of the JSON follows whatever columns the procedure returns.
        /// </summary>
        public async Task<string> GetUserCatalogueFilters(string UserCode, long DomainID, string CatalogueType)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // Parameter names and DbTypes have to match the stored procedure's declared
                // parameters, because the helper binds them by these names.
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CatalogueType", CatalogueType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                // Task.Run moves the synchronous ExecuteDataTable call onto a thread-pool thread
                // so the caller can await it. The database work itself still blocks that pool
                // thread.
                var outputResult = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetUserCatalogueFilters]", ObJParameterCOl, CommandType.StoredProcedure); });
                // A table with rows is serialized, but an empty table gives the empty string
                // rather than "[]". Callers therefore have to test for "" before parsing the
                // result as JSON.
                if(outputResult.Rows.Count > 0){
                    return JsonConvert.SerializeObject(outputResult);
                }else{
                    return "";
                }
            }
            catch (Exception)
            {
                // The bare throw rethrows the caught exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Sends every field of the filter object to the topic-list procedure and maps each
        /// returned row into a ClsCatalogueTopic. The ID filters go as strings and the numeric ones
        /// as Int32. StartCount and Count act as a page window, and whatever the procedure returns
        /// for that window is what the caller receives.
        /// </summary>
        public async Task<List<ClsCatalogueTopic>> GetUserCatalogueTopicList(string UserCode, ClsCatalogueFilters ObjFilters)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // Of all the filter fields, only DomainID is typed Int64 here. The topic, level,
                // content, training, category, provider and language filters are passed as
                // strings, exactly as they sit on ObjFilters.
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", ObjFilters.DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CatalogueType", ObjFilters.CatalogueType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@TopicID", ObjFilters.TopicID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@LevelID", ObjFilters.LevelID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@ContentID", ObjFilters.ContentID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@TrainingID", ObjFilters.TrainingID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CategoryID", ObjFilters.CategoryID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@ProviderID", ObjFilters.ProviderID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@LanguageID", ObjFilters.LanguageID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                // Duration goes as Int32, so the value on ObjFilters has to fit that range when
                // the parameter is bound.
                parameter = new DBParameter("@Duration", ObjFilters.Duration, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                // StartCount and Count are forwarded without any check, so zero or negative values
                // reach the procedure unchanged.
                parameter = new DBParameter("@StartCount", ObjFilters.StartCount, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Count", ObjFilters.Count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                var outputResult = await  Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetUserCatalogueTopicList]", ObJParameterCOl, CommandType.StoredProcedure); }); 

                List<ClsCatalogueTopic> ObjResult = new List<ClsCatalogueTopic>();
                // A null table or a table with no rows leaves ObjResult empty, so the method
                // returns an empty list rather than null.
                if (outputResult != null && outputResult.Rows.Count > 0)
                {
                    // Field<T> unboxes each value to exactly the type named. A DBNull in a long or
                    // int column throws InvalidCastException, and so does an int column read as
                    // long, for example Ref_Topic_ID coming back as int. A missing column name
                    // throws ArgumentException. String columns may hold DBNull and come through as
                    // null.
                    IList<ClsCatalogueTopic> topicLists = outputResult.AsEnumerable().Select(TopicListRow => new ClsCatalogueTopic()
                    {
                        Topic_ID = TopicListRow.Field<long>("Ref_Topic_ID"),
                        ParentID = TopicListRow.Field<long>("parentID"),
                        IsParent = TopicListRow.Field<int>("IsParent"),
                        Topic_Name = TopicListRow.Field<string>("Topic_Name"),
                        Topic_image = TopicListRow.Field<string>("Topic_image"),
                        Topic_Description = TopicListRow.Field<string>("Topic_Description"),
                        IsContentAvailable = TopicListRow.Field<int>("ContentAvailable")

                    }).ToList();
                    // The projected rows are copied into the list created above, which is the one
                    // returned.
                    ObjResult.AddRange(topicLists);

                }
                return ObjResult;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the same parameter set as the topic list but reads several result sets through
        /// ExecuteDataSet. It expects them in a fixed order: courses first, then assessments, then
        /// learning paths. Each one fills one list on the returned ClsCatalogue.
        /// </summary>
        public async Task<ClsCatalogue> GetUserCatalogueTopicObjectList(string UserCode, ClsCatalogueFilters ObjFilters)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", ObjFilters.DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CatalogueType", ObjFilters.CatalogueType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@TopicID", ObjFilters.TopicID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@LevelID", ObjFilters.LevelID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@ContentID", ObjFilters.ContentID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@TrainingID", ObjFilters.TrainingID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CategoryID", ObjFilters.CategoryID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@ProviderID", ObjFilters.ProviderID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@LanguageID", ObjFilters.LanguageID, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Duration", ObjFilters.Duration, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@StartCount", ObjFilters.StartCount, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Count", ObjFilters.Count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                // ExecuteDataSet is used here because one call returns up to three tables, and
                // each is read by its position.
                var outputResult = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[GetUserCatalogueTopicObjectList]", ObJParameterCOl, CommandType.StoredProcedure); });

                // The response object exists before the null check, so a null DataSet still
                // returns a ClsCatalogue. In that case its three list properties are never
                // assigned here and keep whatever ClsCatalogue gives them.
                ClsCatalogue response = new ClsCatalogue();
                List<CourseInfo> ObjCourselList = new List<CourseInfo>();
                List<ClsAssessment> ObjAssessmentList = new List<ClsAssessment>();
                List<ClsLearningPath> ObjLearningPath = new List<ClsLearningPath>();

                if (outputResult != null)
                {
                    // Tables are matched by index, not by name. If the procedure returns only two
                    // result sets, courses and assessments are filled and LearningPath gets an
                    // empty list. Returning the sets in a different order would map the wrong
                    // columns and throw.
                    if (outputResult.Tables.Count > 0)
                    {
                        if (outputResult.Tables[0].Rows.Count > 0)
                        {
                            // Each course row needs non-null Ref_Course_ID, Ref_Topic_ID (long)
                            // and OrderNo (int), because Field<long> and Field<int> cannot take
                            // DBNull. The remaining string columns may be null.
                            IList<CourseInfo> Courselistss = outputResult.Tables[0].AsEnumerable().Select(row => new CourseInfo()
                            {
                                id = row.Field<long>("Ref_Course_ID"),
                                topicId = row.Field<long>("Ref_Topic_ID"),
                                AssignmentOrder = row.Field<int>("OrderNo"),
                                type = row.Field<string>("Course_Type"),
                                Course_ID = row.Field<string>("Course_ID"),
                                name = row.Field<string>("Course_Name"),
                                thumbnailURL = row.Field<string>("ThumbnailURL"),
                                Course_Time = row.Field<string>("Course_Time"),
                                courseLevel = row.Field<string>("CourseLevel"),
                                providerName = row.Field<string>("ProviderName"),
                                authorName = row.Field<string>("AuthorName"),
                                longDescription = row.Field<string>("LongDescription"),
                                courseStatus = row.Field<string>("Course_Status"),
                                price = row.Field<string>("Price"),
                                AddToCart = row.Field<string>("AddToCart"),
                                isLiked = row.Field<string>("IsLiked"),
                                isBookmarked = row.Field<string>("IsBookmarked")
                            }).ToList();
                            ObjCourselList.AddRange(Courselistss);
                        }
                    }
                    // The second result set holds assessments, and it is read only when the
                    // DataSet has at least two tables.
                    if (outputResult.Tables.Count > 1)
                    {
                        if (outputResult.Tables[1].Rows.Count > 0)
                        {
                            // The assessment Id, Ref_Topic_ID and OrderNo columns must be non-null
                            // and exactly long, long and int. The other fields are read as
                            // strings.
                            IList<ClsAssessment> assessmentlistss = outputResult.Tables[1].AsEnumerable().Select(assessmentRow => new ClsAssessment()
                            {
                                id = assessmentRow.Field<long>("Id"),
                                Topic_ID = assessmentRow.Field<long>("Ref_Topic_ID"),
                                AssignmentOrder = assessmentRow.Field<int>("OrderNo"),
                                name = assessmentRow.Field<string>("name"),
                                description = assessmentRow.Field<string>("description"),
                                duration = assessmentRow.Field<string>("Duration"),
                                thumbnailURL = assessmentRow.Field<string>("ThumbnailURL"),
                                status = assessmentRow.Field<string>("status"),
                                scoreDisplayType = assessmentRow.Field<string>("scoreDisplayType"),
                                isLiked = assessmentRow.Field<string>("IsLiked"),
                                isBookmarked = assessmentRow.Field<string>("IsBookmarked")
                            }).ToList();
                            ObjAssessmentList.AddRange(assessmentlistss);
                        }
                    }

                    // The third result set holds learning paths, and it is read only when at least
                    // three tables are present.
                    if (outputResult.Tables.Count > 2)
                    {
                        if (outputResult.Tables[2].Rows.Count > 0)
                        {
                            // Percentage is unboxed as decimal, so the column must be a SQL
                            // decimal or numeric type. A float column would throw
                            // InvalidCastException. ImagePath is mapped onto thumbnailURL.
                            IList<ClsLearningPath> learningPathlistss = outputResult.Tables[2].AsEnumerable().Select(LP => new ClsLearningPath()
                            {
                                REF_LP_ID = LP.Field<long>("Ref_LP_ID"),
                                AssignmentOrder = LP.Field<int>("OrderNo"),
                                LearningPathID = LP.Field<string>("LearningPathID"),
                                LearningPath_Name = LP.Field<string>("LearningPath_Name"),
                                Description = LP.Field<string>("Description"),
                                thumbnailURL = LP.Field<string>("ImagePath"),
                                percentage = LP.Field<decimal>("Percentage"),
                                price = LP.Field<string>("Price"),
                                AddToCart = LP.Field<string>("AddToCart"),
                                isLiked = LP.Field<string>("IsLiked"),
                                isBookmarked = LP.Field<string>("IsBookmarked")

                            }).ToList();
                            ObjLearningPath.AddRange(learningPathlistss);
                        }
                    }

                    // These assignments run whenever the DataSet is non-null, even with no tables.
                    // Callers then get three lists that may be empty but are never null.
                    response.courses = ObjCourselList;
                    response.assessmentList = ObjAssessmentList;
                    response.LearningPath = ObjLearningPath;
                }
                return response;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Pages through recently added catalogue objects for a domain, catalogue type and user,
        /// using StartCount and Count, and maps each row into a ClsRecentAddedObjects.
        /// </summary>
        public async Task<List<ClsRecentAddedObjects>> GetRecentAddedObjectsInCatalogue(long DomainID, string UserCode, string CatalogueType, int StartCount, int Count)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@CatalogueType", CatalogueType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@StartCount", StartCount, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Count", Count, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsRecentAddedObjects> ObjResponse = new List<ClsRecentAddedObjects>();

                var outputResult = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetRecentAddedObjectsInCatalogue]", ObJParameterCOl, CommandType.StoredProcedure); });
                // A null or empty table returns the empty list created above.
                if (outputResult != null && outputResult.Rows.Count > 0)
                {
                    // CreatedDate and EndDate are read with Field<string>, so the procedure must
                    // return them as text. A datetime column would throw InvalidCastException
                    // here. Ref_Topic_ID and ObjectID must be non-null bigint values.
                    IList<ClsRecentAddedObjects> recentAdedObject = outputResult.AsEnumerable().Select(row => new ClsRecentAddedObjects
                    {
                        TopicID = row.Field<long>("Ref_Topic_ID"),
                        ObjectID = row.Field<long>("ObjectID"),
                        TopicName = row.Field<string>("Topic_Name"),
                        ObjectName = row.Field<string>("ObjectName"),
                        CreatedDate = row.Field<string>("CreatedDate"),
                        EndDate = row.Field<string>("EndDate")

                    }).ToList();
                    ObjResponse.AddRange(recentAdedObject);
                }
                return ObjResponse;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// method used to get a training with its batch list
        /// </summary>
        /// <param name="DomainID"></param>
        /// <param name="UserCode"></param>
        /// <param name="TrainingID"></param>
        /// <returns></returns>
        public async Task<ClsTrainingNameWithBatchList> GetTrainingNameWithBatchList(long DomainID, string UserCode, long TrainingID)
        {
            // Reads two result sets: table 0 with the training's header row and table 1 with its
            // batches. It returns one ClsTrainingNameWithBatchList whose batchCatalogue holds
            // every batch row.
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                // This procedure takes @DomainID, not the @Ref_Domain_ID used by the catalogue
                // procedures, so the name has to stay as the procedure declares it.
                DBParameter parameter = new DBParameter("@DomainID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@TrainingID", TrainingID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                // The result is read as a DataSet because the header and the batches come back as
                // separate result sets.
                var outputResult = await Task.Run(() => { return objDBHelper.ExecuteDataSet("[API].[GetTrainingNameWithBatchList]", ObJParameterCOl, CommandType.StoredProcedure); });

                DataSet? Result = outputResult;
                ClsTrainingNameWithBatchList response = new ClsTrainingNameWithBatchList();
                // Both tables must be present before anything is mapped. If the procedure returns
                // only the header table, the default empty response is returned even when a
                // training row exists.
                if (Result != null && Result.Tables.Count > 1)
                {
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        // The header rows are projected to a list and only element [0] is kept.
                        // Every header row gets the same full batch list built from table 1, and
                        // nothing here filters batches by training ID. For example, one header row
                        // and three batch rows give a response with three entries in
                        // batchCatalogue.
                        response = Result.Tables[0].AsEnumerable().Select(row => new ClsTrainingNameWithBatchList()
                        {
                            trainingID = row.Field<long>("Ref_Training_ID"),
                            name = row.Field<string>("TrainingName"),
                            categoryName = row.Field<string>("CategoryName"),
                            level = row.Field<string>("Level_Name"),
                            image = row.Field<string>("ImageUrl"),
                            description = row.Field<string>("Description"),
                            batchCatalogue = Result.Tables[1].AsEnumerable().Select(AgendaRow => new ClsTrainingBatchCatalogue()
                            {
                                TrainingBatchID = AgendaRow.Field<long>("Ref_TrainingBatch_ID"),
                                BatchID = AgendaRow.Field<string>("BatchID"),
                                BatchName = AgendaRow.Field<string>("BatchName"),
                                VenueName = AgendaRow.Field<string>("VenueName"),
                                Language = AgendaRow.Field<string>("Language_Name"),
                                TrainerName = AgendaRow.Field<string>("TrainerName"),
                                NoOfSession = AgendaRow.Field<int>("NoOfSession"),
                                StartDate = AgendaRow.Field<string>("StartDate"),
                                StartTime = AgendaRow.Field<string>("StartTime"),
                                EndDate = AgendaRow.Field<string>("EndDate"),
                                EndTime = AgendaRow.Field<string>("EndTime"),
                                IsEnrolled = AgendaRow.Field<string>("IsEnrolled"),
                                SelfNominationRange = AgendaRow.Field<string>("SelfNominationRange")
                            }).ToList()
                        }).ToList()[0];

                    }
                }
                // With no header rows, or fewer than two tables, this returns a new
                // ClsTrainingNameWithBatchList with none of its fields set here.
                return response;
            }
            catch (Exception eX)
            {
                throw (eX);
            }
        }

        /// <summary>
        /// Enrols the user in the given module by running ModuleEnrolment and returning the first
        /// column of the first row as text. Convert.ToString turns a null or DBNull scalar into the
        /// empty string, so "" also covers the case where the procedure returns no value.
        /// </summary>
        public async Task<string> Enroll(string UserCode, ClsEnroll ObjEnroll)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter parameter = new DBParameter("@Ref_Domain_ID", ObjEnroll.DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@Module_ID", ObjEnroll.Module_ID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                parameter = new DBParameter("@ModuleType", ObjEnroll.ModuleType, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);

                // This procedure takes @User_Code with an underscore, unlike the @UserCode used by
                // the other procedures.
                parameter = new DBParameter("@User_Code", UserCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(parameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);


                // ExecuteScalar and the string conversion both run inside Task.Run, so the awaited
                // value is already the final string.
                var outputResult = await Task.Run(() => { return Convert.ToString(objDBHelper.ExecuteScalar("[API].[ModuleEnrolment]", ObJParameterCOl, CommandType.StoredProcedure)); });
                return outputResult;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the enrolled users for a domain and user code, one row per user and module pair.
        /// Each row is mapped into a ClsEnrolledUsers.
        /// </summary>
        public async Task<List<ClsEnrolledUsers>> GetEnrolledUsersList(long DomainID, string UserCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // These parameters use the three-argument DBParameter constructor, with no
                // direction given, unlike the four-argument calls elsewhere in this class.
                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);

                var dataResult = await Task.Run(() => { return objDBHelper.ExecuteDataTable("[API].[GetEnrolledUsersList]", paramCol, CommandType.StoredProcedure); });

                List<ClsEnrolledUsers> result = new List<ClsEnrolledUsers>();

                // A null table or a table with no rows leaves the result as an empty list, never
                // null.
                if (dataResult != null)
                {
                    if (dataResult.Rows.Count > 0)
                    {
                        // Ref_User_ID and Ref_Module_ID must be non-null bigint columns. The name
                        // and type columns are strings and may be null.
                        IList<ClsEnrolledUsers> list = dataResult.AsEnumerable().Select(row => new ClsEnrolledUsers
                        {
                            userID = row.Field<long>("Ref_User_ID"),
                            userCode = row.Field<string>("User_Code"),
                            userName = row.Field<string>("UserName"),
                            moduleID = row.Field<long>("Ref_Module_ID"),
                            moduleName = row.Field<string>("ModuleName"),
                            moduleType = row.Field<string>("ModuleType")
                        }).ToList();
                        result.AddRange(list);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// There is nothing to release, because every helper is local to the method that created
        /// it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
