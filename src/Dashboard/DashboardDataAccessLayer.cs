/*
 * Reads dashboard, ranking, performance, achievement, badge, certificate and analytics-widget data
 * from SQL Server stored procedures and turns the returned tables into entity objects or JSON
 * strings. Every public method follows the same path: build a parameter collection from its
 * arguments, create a fresh MSSqlDBHelper from the shared configuration, run one stored procedure
 * on a thread-pool thread, then project the rows into typed objects by column name. The only state
 * shared between calls is the injected IConfiguration, so methods can be called in any order and
 * each call opens its own helper. Empty or null results come back as empty lists, default objects
 * or an empty string rather than null, except where a method reads a table index without checking
 * it first.
 */
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.Entity.Dashboard;
using Newtonsoft.Json;

namespace Galravia.API.DataAccessLayer.Dashboard
{
    /// <summary>
    /// Data-access class for the dashboard API; it keeps no per-call state, so one instance can
    /// serve several calls in sequence.
    /// </summary>
    public class DashboardDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Shared configuration passed into every MSSqlDBHelper created below; it is the only thing
        /// the methods have in common.
        /// </summary>
        IConfiguration configuration;

        /// <summary>
        /// Stores the injected configuration without reading it; a missing or null configuration
        /// only shows up later, when a helper is built from it.
        /// </summary>
        public DashboardDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        /// <summary>
        /// Runs [API].[GetDomainStatistics] and fills only the statistics category named by
        /// StatisticsType, leaving every other category as an empty list. For example,
        /// StatisticsType "Elearn" becomes "ELEARN" through ToUpper and fills only Elearn. A value
        /// such as "learning-path" matches no branch, so every list stays empty and objActivityTab
        /// is not assigned here. A null StatisticsType throws NullReferenceException at the first
        /// ToUpper call, and the catch block throws it again.
        /// </summary>
        public async Task<DashboardStatistics> GetDomainStatistics(long Ref_Domain_ID, string UserCode, string StatisticsType, string FromDate, string ToDate)
        {
            try
            {
                // FromDate and ToDate are sent as strings, so their format is whatever the
                // procedure parses; this method does no date validation.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@StatisticsType", StatisticsType, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@FromDate", FromDate, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@ToDate", ToDate, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
            };

                // A new helper per call keeps the method independent of any other call on this
                // instance.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // ExecuteDataSet is synchronous, so Task.Run moves it to a thread-pool thread and
                // the awaiting caller is not blocked. The thread pool still waits for the
                // database.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetDomainStatistics]", ObJParameterCOl, CommandType.StoredProcedure));

                // The response object is built up front so that a null Result still returns a
                // complete object with empty lists instead of null.
                DashboardStatistics ObjDashboardStatistics = new DashboardStatistics();

                // Overall
                OverallUserStatistics ObjOverallUserStatistics = new OverallUserStatistics();
                // All category lists start empty and are assigned to the response at the end, so
                // the caller always gets non-null lists even for categories this StatisticsType
                // does not fill.
                List<OverallStatistics> ObjOverallStatistics = new List<OverallStatistics>();

                // Elearn
                List<ElearnStatistics> ObjElearnStatistics = new List<ElearnStatistics>();

                // Assess
                List<AssessStatistics> ObjAssessStatistics = new List<AssessStatistics>();

                // Learning-Path
                List<LearningPathStatistics> ObjLearningPathStatistics = new List<LearningPathStatistics>();

                // Library
                List<LibraryStatistics> ObjLibraryStatistics = new List<LibraryStatistics>();

                // Classroom-Training
                List<ClassroomTrainingStatistics> ObjClassroomTrainingStatistics = new List<ClassroomTrainingStatistics>();

                // Usability
                List<UsabilityStatistics> ObjUsabilityStatistics = new List<UsabilityStatistics>();

                // Communication
                List<CommunicationStatistics> ObjCommunicationStatistics = new List<CommunicationStatistics>();

                // A null DataSet skips all mapping and falls through to the final assignments,
                // which yields an all-empty response.
                if (Result != null)
                {
                    // Each branch compares against an upper-case literal, so matching ignores
                    // case. ToUpper uses the current culture, which affects letters such as 'i'
                    // under some cultures.
                    if (StatisticsType.ToUpper() == "OVERALL")
                    {
                        // The overall branch needs two tables: table 0 holds per-domain rows and
                        // table 1 holds the all-domain user totals. With fewer than two tables it
                        // reads neither, but it still sets the activity tab below.
                        if (Result.Tables.Count >= 2)
                        {
                            if (Result.Tables[0].Rows.Count > 0)
                            {
                                // Field<T> needs each column's stored type to match T exactly. A
                                // bigint column read as int, or an int column read as long, throws
                                // InvalidCastException. A DBNull in an int or long column also
                                // throws, while a DBNull in a string column yields null.
                                var Data = Result.Tables[0].AsEnumerable().Select(row => new OverallStatistics
                                {
                                    DomainID = row.Field<long>("Ref_Domain_ID"),
                                    DomainName = row.Field<string>("DomainName"),
                                    TrainingMDs = row.Field<int>("TrainingMDs"),
                                    CompleteTrainingMDs = row.Field<int>("CompleteTrainingMDs"),
                                    FutureTrainingMDs = row.Field<int>("FutureTrainingMDs")
                                }).ToList<OverallStatistics>();

                                // AddRange keeps the procedure's row order; nothing here sorts or
                                // removes duplicates.
                                ObjOverallStatistics.AddRange(Data);
                            }

                            if (Result.Tables[1].Rows.Count > 0)
                            {
                                // Only the first row of table 1 is used; any further rows are
                                // ignored. If table 1 has no rows, the object created at the top,
                                // with its default values, stays in place.
                                ObjOverallUserStatistics = Result.Tables[1].AsEnumerable().Select(row => new OverallUserStatistics
                                {
                                    AllDomainActiveAdminUser = row.Field<int>("ActiveAdminUsers"),
                                    AllDomainActiveSessions = row.Field<int>("ActiveSessions"),
                                    AllDomainActiveUser = row.Field<int>("ActiveUsers")
                                }).FirstOrDefault();
                            }
                        }

                        // Only the OVERALL and USABILITY branches assign objActivityTab, and both
                        // set the same five flags to true; every other type leaves it as the
                        // DashboardStatistics constructor made it.
                        ObjDashboardStatistics.objActivityTab = new ActivityTab()
                        {
                            elearn = true,
                            assessment = true,
                            classroomtraining = true,
                            overall = true,
                            usability = true
                        };
                    }
                    else if (StatisticsType.ToUpper() == "ELEARN")
                    {
                        // Unlike the overall branch, this branch and the ones after it index
                        // Tables[0] without checking Tables.Count. The procedure must return at
                        // least one table for these types, or the indexer throws.
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // Ratio and percentage columns are read as double and count columns as
                            // int. A decimal or float column where double is expected throws
                            // InvalidCastException, because Field<T> does not convert types.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new ElearnStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                AssignmentPerCourses = row.Field<double>("AssignmentPerCourse"),
                                AssignmentPerUser = row.Field<double>("AssignmentPerUser"),
                                Assignments = row.Field<int>("Assignments"),
                                Completed = row.Field<int>("Completed"),
                                CompletePercentage = row.Field<double>("CompletePercentage"),
                                InProgress = row.Field<int>("InProgress"),
                                InProgressPercentage = row.Field<double>("InProgressPercentage"),
                                MDs = row.Field<double>("MDs"),
                                NotStarted = row.Field<int>("NotStarted"),
                                NotStartedPercentage = row.Field<double>("NotStartedPercentage"),
                                Rating = row.Field<double>("Rating"),
                                AverageScore = row.Field<double>("AverageScore")
                            }).ToList();

                            ObjElearnStatistics.AddRange(Data);
                        }
                    }
                    else if (StatisticsType.ToUpper() == "ASSESS")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // The property names differ from the column names here: NotAttempted
                            // and NotAttemptedPercentage are read from the NotStarted and
                            // NotStartedPercentage columns.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new AssessStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                Attempted = row.Field<int>("Attempted"),
                                Assignments = row.Field<int>("Assignments"),
                                Failed = row.Field<int>("Failed"),
                                FailedPercentage = row.Field<double>("FailedPercentage"),
                                NotAttempted = row.Field<int>("NotStarted"),
                                NotAttemptedPercentage = row.Field<double>("NotStartedPercentage"),
                                Passed = row.Field<int>("Passed"),
                                PassedPercentage = row.Field<double>("PassedPercentage"),
                                ReAttempted = row.Field<int>("ReAttempted"),
                                ReAttemptPercentage = row.Field<double>("ReAttemptPercentage"),
                                AverageScore = row.Field<double>("AverageScore")
                            }).ToList();

                            ObjAssessStatistics.AddRange(Data);
                        }
                    }
                    else if (StatisticsType.ToUpper() == "LEARNINGPATH")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // The LearningPathStatistics property AssignmentPerCourses is filled
                            // from the AssignmentPerLearningPath column. TotalSteps is the only
                            // column that the learning-path mapping reads and the e-learning
                            // mapping does not.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new LearningPathStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                AssignmentPerCourses = row.Field<double>("AssignmentPerLearningPath"),
                                AssignmentPerUser = row.Field<double>("AssignmentPerUser"),
                                Assignments = row.Field<int>("Assignments"),
                                Completed = row.Field<int>("Completed"),
                                CompletePercentage = row.Field<double>("CompletePercentage"),
                                InProgress = row.Field<int>("InProgress"),
                                InProgressPercentage = row.Field<double>("InProgressPercentage"),
                                MDs = row.Field<double>("MDs"),
                                NotStarted = row.Field<int>("NotStarted"),
                                NotStartedPercentage = row.Field<double>("NotStartedPercentage"),
                                Rating = row.Field<double>("Rating"),
                                TotalSteps = row.Field<int>("TotalSteps")
                            }).ToList();

                            ObjLearningPathStatistics.AddRange(Data);
                        }
                    }
                    else if (StatisticsType.ToUpper() == "LIBRARY")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // The library mapping reads no Rating or score columns; Download and
                            // NeverDownload are counts and each has its own percentage column.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new LibraryStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                Download = row.Field<int>("Download"),
                                Assignments = row.Field<int>("Assignments"),
                                DownloadPercentage = row.Field<double>("DownloadPercentage"),
                                NeverDownload = row.Field<int>("NeverDownload"),
                                NeverDownloadPercentage = row.Field<double>("NeverDownloadPercentage")
                            }).ToList();

                            ObjLibraryStatistics.AddRange(Data);
                        }
                    }
                    else if (StatisticsType.ToUpper() == "CLASSROOMTRAINING")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // PlannedBatches is read from the column "Planned". AdhocVSPlanned is
                            // taken as a preformatted string rather than two numbers.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new ClassroomTrainingStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                AllBatches = row.Field<int>("AllBatches"),
                                AdhocVSPlanned = row.Field<string>("AdhocVSPlanned"),
                                Attendance = row.Field<double>("Attendance"),
                                CompleteBatchPercentage = row.Field<double>("CompleteBatchPercentage"),
                                CompletedBatch = row.Field<int>("CompletedBatch"),
                                OnGoingBatchePercentage = row.Field<double>("OnGoingBatchPercentage"),
                                OnGoingBatches = row.Field<int>("OnGoingBatches"),
                                PlannedBatches = row.Field<int>("Planned"),
                                PlannedBatchPercentage = row.Field<double>("PlannedBatchPercentage"),
                                UpComingBatchePercentage = row.Field<double>("UpComingBatchPercentage"),
                                UpComingBatches = row.Field<int>("UpComingBatches"),
                                InternalTrainings = row.Field<int>("InternalTrainings"),
                                ExternalTrainings = row.Field<int>("ExternalTrainings"),
                                VirtualTrainings = row.Field<int>("VirtualTrainings"),
                                Participants = row.Field<int>("Participants")
                            }).ToList();

                            ObjClassroomTrainingStatistics.AddRange(Data);
                        }
                    }
                    else if (StatisticsType.ToUpper() == "USABILITY")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // AppVsWeb and UserAccessRatio arrive as strings from the procedure
                            // and are passed through untouched; only the user counts are typed as
                            // int.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new UsabilityStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                ActiveAdminUser = row.Field<int>("ActiveAdminUsers"),
                                ActiveUser = row.Field<int>("ActiveUsers"),
                                AppVsWeb = row.Field<string>("AppVsWeb"),
                                InactiveUser = row.Field<int>("InActiveUsers"),
                                TotalUser = row.Field<int>("TotalUsers"),
                                UserAccessRatio = row.Field<string>("UserAccessRatio")
                            }).ToList();

                            ObjUsabilityStatistics.AddRange(Data);
                        }

                        // Same flag set as in the overall branch, so the usability view and the
                        // overall view report identical tab availability.
                        ObjDashboardStatistics.objActivityTab = new ActivityTab()
                        {
                            elearn = true,
                            assessment = true,
                            classroomtraining = true,
                            overall = true,
                            usability = true
                        };
                    }
                    else if (StatisticsType.ToUpper() == "COMMUNICATION")
                    {
                        if (Result.Tables[0].Rows.Count > 0)
                        {
                            // Three email counts per domain; every column is read as int, so
                            // bigint counts from the procedure would throw InvalidCastException.
                            var Data = Result.Tables[0].AsEnumerable().Select(row => new CommunicationStatistics
                            {
                                DomainID = row.Field<long>("Ref_Domain_ID"),
                                DomainName = row.Field<string>("DomainName"),
                                AssignmentEmails = row.Field<int>("AssignmentEmails"),
                                ReminderEmails = row.Field<int>("ReminderEmails"),
                                WelcomeEmails = row.Field<int>("WelcomeEmails")
                            }).ToList();

                            ObjCommunicationStatistics.AddRange(Data);
                        }
                    }
                }

                // Every category is assigned whether or not its branch ran, so the response shape
                // is the same for every StatisticsType; only one category, or overall plus its
                // user totals, holds data.
                ObjDashboardStatistics.overallUser = ObjOverallUserStatistics;
                ObjDashboardStatistics.Overall = ObjOverallStatistics;

                ObjDashboardStatistics.Elearn = ObjElearnStatistics;
                ObjDashboardStatistics.Assess = ObjAssessStatistics;
                ObjDashboardStatistics.Library = ObjLibraryStatistics;
                ObjDashboardStatistics.LearningPath = ObjLearningPathStatistics;

                ObjDashboardStatistics.ClassroomTraining = ObjClassroomTrainingStatistics;
                ObjDashboardStatistics.Usability = ObjUsabilityStatistics;
                ObjDashboardStatistics.Communication = ObjCommunicationStatistics;

                return ObjDashboardStatistics;
            }
            catch (Exception exp)
            {
                // Any exception from the database call or from a column cast reaches the caller
                // through this rethrow; nothing is logged or turned into a partial result.
                throw exp;
            }
        }

        /// <summary>
        /// Runs [API].[GetOverallTopRankers] for a domain and returns one ClsRanker per returned
        /// row, in procedure order. Count is passed to the procedure unchanged, so any row limit is
        /// applied there and not here. A null or empty table yields an empty list.
        /// </summary>
        public async Task<List<ClsRanker>> GetOverallTopRankers(long DomainID, string UserCode, int Count)
        {
            try
            {
                // DomainID and Count are typed Int64 and Int32 to match the long and int
                // arguments; UserCode goes in as a string.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ", DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Count ", Count, DbType.Int32, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // ExecuteDataTable is used because the procedure is read as a single result table,
                // unlike the DataSet used for domain statistics.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetOverallTopRankers]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsRanker> ObjListRanker = new List<ClsRanker>();

                // Both a null table and a table with zero rows lead to the same empty list, so
                // callers cannot tell "no data" from "no result".
                if (Result != null && Result.Rows.Count > 0)
                {
                    // Ref_User_ID must be a bigint column and CurrentRank, LastRank and TotalPoint
                    // must be int columns; a DBNull in any of them throws during ToList.
                    var Data = Result.AsEnumerable().Select(row => new ClsRanker
                    {
                        Id = row.Field<long>("Ref_User_ID"),
                        RankNo = row.Field<int>("CurrentRank"),
                        LastRank = row.Field<int>("LastRank"),
                        Total_Point = row.Field<int>("TotalPoint"),
                        full_name = row.Field<string>("FullName"),
                        profile_picture = row.Field<string>("ProfilePicture")
                    }).ToList();

                    // ToList has already run the whole projection, so a cast failure on any row
                    // throws before anything is added and no partial list is returned.
                    ObjListRanker.AddRange(Data);
                }

                return ObjListRanker;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Ranks users within one master, named by ObjFilter.MasterName, for a domain. The row
        /// mapping is the same as in GetOverallTopRankers. A null ObjFilter throws
        /// NullReferenceException while the parameter list is built, before any database call.
        /// </summary>
        public async Task<List<ClsRanker>> GetUserMasterWiseRankers(string UserCode, ClsRankFilter ObjFilter)
        {
            try
            {
                // Domain, master name and count all come from the filter object; UserCode is the
                // only separate argument.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ",ObjFilter.DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@MasterName",ObjFilter.MasterName, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Count ",ObjFilter.Count, DbType.Int32, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input),
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Same single-table execution pattern as the other ranker methods, against
                // [API].[GetUserMasterWiseRankers].
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserMasterWiseRankers]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsRanker> ObjListRanker = new List<ClsRanker>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // The projection matches the overall ranker mapping field for field, so both
                    // methods expect the same column names and types from their procedures.
                    var Data = Result.AsEnumerable().Select(row => new ClsRanker
                    {
                        Id = row.Field<long>("Ref_User_ID"),
                        RankNo = row.Field<int>("CurrentRank"),
                        LastRank = row.Field<int>("LastRank"),
                        Total_Point = row.Field<int>("TotalPoint"),
                        full_name = row.Field<string>("FullName"),
                        profile_picture = row.Field<string>("ProfilePicture"),
                    }).ToList();

                    ObjListRanker.AddRange(Data);
                }

                return ObjListRanker;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Runs [API].[GetCustomTopRankers] with a Condition and Value pair from the filter. Both
        /// are sent as plain strings, and how they are read is up to the procedure. The result rows
        /// carry two more columns than the other ranker procedures return.
        /// </summary>
        public async Task<List<ClsRanker>> GetCustomTopRankers(string UserCode, ClsRankFilter ObjFilter)
        {
            try
            {
                // Value is typed as a string even when the condition compares numbers, so any
                // conversion happens in the procedure.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID",ObjFilter.DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Condition",ObjFilter.Condition, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Value",ObjFilter.Value, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Count",ObjFilter.Count, DbType.Int32, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Returns a single table; a null return is handled below like an empty one.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCustomTopRankers]", ObJParameterCOl, CommandType.StoredProcedure));


                List<ClsRanker> ObjListRanker = new List<ClsRanker>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // On top of the common ranker columns this mapping needs Ref_Rating_ID as
                    // bigint and Rating as int; a procedure that leaves these columns out makes
                    // Field throw ArgumentException for the missing column.
                    var Data = Result.AsEnumerable().Select(row => new ClsRanker
                    {
                        Id = row.Field<long>("Ref_User_ID"),
                        ratingId = row.Field<long>("Ref_Rating_ID"),
                        RankNo = row.Field<int>("CurrentRank"),
                        LastRank = row.Field<int>("LastRank"),
                        Total_Point = row.Field<int>("TotalPoint"),
                        rating = row.Field<int>("Rating"),
                        full_name = row.Field<string>("FullName"),
                        profile_picture = row.Field<string>("ProfilePicture"),
                    }).ToList();

                    ObjListRanker.AddRange(Data);
                }

                return ObjListRanker;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        // Elearn, Assess, Training, LearningPath

        public async Task<ClsUserPerformanceReport> GetPerformanceReport(long DomainID, string UserCode, string ReportType, string ObjectType)
        {
            // Runs [API].[GetPerformanceReport] and fills four report lists from table 0. Each
            // list receives every row of that table, mapped from the same Status, value and color
            // columns; the four lists differ only in the property that holds Status. For example,
            // a table with three rows yields four lists of three items each. With no tables or no
            // rows, a new ClsUserPerformanceReport is returned as constructed.
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID",DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@ReportType", ReportType, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Created before the call so that the empty-result path returns an object rather
                // than null.
                ClsUserPerformanceReport ObjResponse = new ClsUserPerformanceReport();

                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetPerformanceReport]", ObJParameterCOl, CommandType.StoredProcedure));


                // The checks run left to right, so Tables[0] is read only after a non-null DataSet
                // with at least one table is confirmed.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    // The outer Select runs once per row of table 0. Each pass rebuilds all four
                    // full lists from the whole table, so three rows give three identical report
                    // objects, each with four lists of three items.
                    var Data = Result.Tables[0].AsEnumerable().Select(row => new ClsUserPerformanceReport
                    {
                        Elearn = Result.Tables[0].AsEnumerable().Select(ERow => new ClsElearnReport
                        {
                            UserCourse = ERow.Field<string>("Status"),
                            value = ERow.Field<int>("value"),
                            color = ERow.Field<string>("color")
                        }).ToList(),
                        Assess = Result.Tables[0].AsEnumerable().Select(ARow => new ClsAssessReport
                        {
                            UserAssessment = ARow.Field<string>("Status"),
                            value = ARow.Field<int>("value"),
                            color = ARow.Field<string>("color")
                        }).ToList(),
                        Training = Result.Tables[0].AsEnumerable().Select(TRow => new ClsTrainingReport
                        {
                            UserTrainings = TRow.Field<string>("Status"),
                            value = TRow.Field<int>("value"),
                            color = TRow.Field<string>("color")
                        }).ToList(),
                        LearningPath = Result.Tables[0].AsEnumerable().Select(LRow => new ClsLearningPathReport
                        {
                            UserLearningPath = LRow.Field<string>("Status"),
                            value = LRow.Field<int>("value"),
                            color = LRow.Field<string>("color")
                        }).ToList(),
                    }).ToList();

                    // Only the first of those objects is kept; Data is non-empty here because the
                    // row count was checked above.
                    ObjResponse = Data[0];

                }

                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public async Task<List<ClsAchievement>> GetAchievement(long DomainID, string UserCode, string AchievementType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID ",DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@User_Code", UserCode, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@AchievementType ", AchievementType, DbType.String, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAchievement]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsAchievement> ObjListAchivementObjectCount = new List<ClsAchievement>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // The three column names are upper case; DataRow column lookup ignores case
                    // unless the table is case-sensitive, and DBNull values in them become null
                    // strings.
                    var Data = Result.AsEnumerable().Select(row => new ClsAchievement
                    {
                        UserAchievement = row.Field<string>("USERACHIEVEMENT"),
                        TeamAchievement = row.Field<string>("TEAMACHIEVEMENT"),
                        OrganisationAchievement = row.Field<string>("ORGANISATIONACHIEVEMENT")
                    }).ToList();

                    ObjListAchivementObjectCount.AddRange(Data);
                }

                return ObjListAchivementObjectCount;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Runs [API].[GetUserAndTeamJourney] and returns a list with a single
        /// ClsUserAndTeamJourney when the DataSet is not null, or an empty list when it is. Table 0
        /// supplies the journey entries and table 1 supplies the certificate counts per module
        /// type.
        /// </summary>
        public async Task<List<ClsUserAndTeamJourney>> GetUserAndTeamJourney(long DomainID, string UserCode, string JourneyView)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID",DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@JourneyView", JourneyView, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAndTeamJourney]", ObJParameterCOl, CommandType.StoredProcedure));

                // One response object gathers both tables, and it is wrapped in a list only to
                // match the return type.
                ClsUserAndTeamJourney objResponse = new ClsUserAndTeamJourney();
                List<ClsUserAndTeamJourney> ObclsUserAndTeamJourneyList = new List<ClsUserAndTeamJourney>();

                if (Result != null)
                {
                    // Tables[0] and Tables[1] are both indexed without checking Tables.Count, so
                    // the procedure must return two tables whenever it returns a DataSet. If a
                    // table has no rows, the matching property keeps the value given by the
                    // ClsUserAndTeamJourney constructor.
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        // ModuleScore, CompletionDate and CompletionYear are read as strings, so
                        // their formatting is set by the procedure. IsCertificate must be a bit
                        // column, and a DBNull in it throws.
                        var objJourneyList = Result.Tables[0].AsEnumerable().Select(Row => new ClsJourneyList
                        {
                            UserName = Row.Field<string>("UserName"),
                            ModuleID = Row.Field<long>("ModuleID"),
                            ModuleName = Row.Field<string>("ModuleName"),
                            ModuleType = Row.Field<string>("ModuleType"),
                            ModuleScore = Row.Field<string>("ModuleScore"),
                            CompletionDate = Row.Field<string>("CompletionDate"),
                            IsCertificate = Row.Field<bool>("IsCertificate"),
                            Year = Row.Field<string>("CompletionYear"),
                            Image = Row.Field<string>("BadgeImage")
                        }).ToList();
                        objResponse.Journey = objJourneyList;
                    }

                    // Certificate counts are read as int per ModuleType; any total across module
                    // types is left to the caller.
                    if (Result.Tables[1].Rows.Count > 0)
                    {
                        var objCertificateCountList = Result.Tables[1].AsEnumerable().Select(Row => new ClsCertificateCount
                        {
                            ModuleType = Row.Field<string>("ModuleType"),
                            Count = Row.Field<int>("Count")
                        }).ToList();

                        objResponse.CertificateCount = objCertificateCountList;
                    }
                    // The response is added even when both tables were empty, so a non-null
                    // DataSet always yields exactly one element.
                    ObclsUserAndTeamJourneyList.Add(objResponse);
                }
                return ObclsUserAndTeamJourneyList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs [dbo].[USP_GetUserBadges], the only procedure here outside the API schema. It is
        /// keyed by numeric user and domain IDs instead of a user code, and every returned row
        /// becomes a ClsUserBadge with its name, image path, total count and type.
        /// </summary>
        public async Task<List<ClsUserBadge>> GetUserBadgesList(long Ref_User_ID, long Ref_Domain_ID)
        {
            try
            {
                // Both IDs are sent as Int64, matching the long parameters.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_User_ID", Ref_User_ID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetUserBadges]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsUserBadge> ObjListBadgesChart = new List<ClsUserBadge>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // TotalBadge must be an int column; Badge_Name, Image_Path and Badge_Type may
                    // be null and then map to null strings.
                    var Data = Result.AsEnumerable().Select(row => new ClsUserBadge
                    {
                        Name = row.Field<string>("Badge_Name"),
                        Image = row.Field<string>("Image_Path"),
                        Count = row.Field<int>("TotalBadge"),
                        Type = row.Field<string>("Badge_Type")
                    }).ToList();

                    ObjListBadgesChart.AddRange(Data);
                }

                return ObjListBadgesChart;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs [API].[GetUserWeeklyLoginTrack] and returns the result table as JSON, or an empty
        /// string when the table has no rows. Unlike the other methods, this one does not check the
        /// table for null before reading Rows.
        /// </summary>
        public async Task<string> GetUserWeeklyLoginTrack(long DomainID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String,ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserWeeklyLoginTrack]", ObJParameterCOl, CommandType.StoredProcedure));

                // Zero rows returns "" rather than "[]", so callers must handle an empty string as
                // well as an empty JSON array.
                if (Result.Rows.Count > 0)
                {
                    // Newtonsoft serializes a DataTable as an array with one object per row, keyed
                    // by column name; for example, two rows with columns X and Y become
                    // [{"X":..,"Y":..},{"X":..,"Y":..}]. The procedure's column names therefore
                    // become the JSON contract.
                    var Data = JsonConvert.SerializeObject(Result);

                    return Data;
                }
                return "";
            }
            catch
            {
                throw;
            }
        }

        /* Achievement */

        public async Task<List<ClsUserCertificateList>> GetUserCertificateList(string UserCode, long DomainID, string CertificateType, string ObjectType, string CouponCode)
        {
            // Runs [API].[GetUserCertificateList], filtered by certificate type, object type and
            // coupon code, and maps each row to a ClsUserCertificateList. A null or empty table
            // returns an empty list. All three filter strings go to the procedure as given, and
            // any filtering on null or empty values happens there.
            try
            {
                // Five input parameters; the procedure receives the user code last, after the
                // domain and filter values.
                DataHelper.DataHelper.DBParameterCollection ObjParameterCol = new DataHelper.DataHelper.DBParameterCollection
            {
                new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@CertificateType", CertificateType, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@ObjectType", ObjectType, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@CouponCode", CouponCode, DbType.String, ParameterDirection.Input),
                new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
            };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserCertificateList]", ObjParameterCol, CommandType.StoredProcedure));

                List<ClsUserCertificateList> ObjUserCertificateList = new List<ClsUserCertificateList>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // ModuleID must be a bigint column; ObjectScore and CertificateDate come
                    // through as strings, so the procedure decides their format.
                    var Data = Result.AsEnumerable().Select(row => new ClsUserCertificateList
                    {
                        ModuleID = row.Field<long>("ModuleID"),
                        ObjectType = row.Field<string>("ObjectType"),
                        ObjectName = row.Field<string>("ObjectName"),
                        ObjectScore = row.Field<string>("ObjectScore"),
                        CertificateDate = row.Field<string>("CertificateDate"),
                        CertificateUrl = row.Field<string>("CertificateUrl")
                    }).ToList();

                    // Rows keep the order the procedure returned them in.
                    ObjUserCertificateList.AddRange(Data);
                }

                return ObjUserCertificateList;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        // *** ANALYTICS WIDGETS *** //

        public async Task<List<ClsUserAnalyticsWidgetData>> GetUserAnalyticsWidgets(long Ref_Domain_ID, string UserCode)
        {
            // Runs [API].[GetUserAnalyticsWidgets] and maps table 0 of the DataSet to widget
            // descriptors that carry both user-level and domain-level values. A null DataSet or an
            // empty table 0 returns an empty list.
            try
            {
                // Only domain and user code are sent; every widget property comes from the
                // procedure.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
                };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAnalyticsWidgets]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsUserAnalyticsWidgetData> ObjAnalyticsWidgetsData = new List<ClsUserAnalyticsWidgetData>();
                // The null check comes first, but Tables[0] is then indexed without a count check,
                // so a non-null DataSet with no tables throws here.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // Interval and Sequence must be int columns and Ref_Widget_ID a bigint column.
                    // The four UserWidgetValue and DomainWidgetValue columns are passed through as
                    // raw strings.
                    var Data = Result.Tables[0].AsEnumerable().Select(row => new ClsUserAnalyticsWidgetData
                    {
                        WidgetID = row.Field<long>("Ref_Widget_ID"),
                        WidgetType = row.Field<string>("WidgetType"),
                        DataSource = row.Field<string>("DataSource"),
                        WidgetName = row.Field<string>("WidgetName"),
                        TagLine = row.Field<string>("TagLine"),
                        WidgetInfo = row.Field<string>("WidgetInfo"),
                        ImageUrl = row.Field<string>("ImageUrl"),
                        Location = row.Field<string>("Location"),
                        Frequency = row.Field<string>("Frequency"),
                        Interval = row.Field<int>("Interval"),
                        Sequence = row.Field<int>("Sequence"),
                        UserWidgetValue = row.Field<string>("UserWidgetValue"),
                        UserWidgetValue1 = row.Field<string>("UserWidgetValue1"),
                        DomainWidgetValue = row.Field<string>("DomainWidgetValue"),
                        DomainWidgetValue1 = row.Field<string>("DomainWidgetValue1"),
                    }).ToList();

                    ObjAnalyticsWidgetsData.AddRange(Data);
                }

                return ObjAnalyticsWidgetsData;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs [API].[GetDomainAnalyticsWidgets] filtered by widget type and tab, and returns
        /// widget definitions from table 0. Each definition carries an API URL and a filter string
        /// for a client to use in later calls.
        /// </summary>
        public async Task<List<ClsAnalyticsWidgets>> GetDomainAnalyticsWidgets(long Ref_Domain_ID, string UserCode, string WidgetType, string WidgetTab)
        {
            try
            {
                // WidgetType and WidgetTab go in as strings exactly as given; no trimming or case
                // folding happens here.
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64, ParameterDirection.Input),
                    new DataHelper.DataHelper.DBParameter("@WidgetType", WidgetType, DbType.String, ParameterDirection.Input),
                    new DataHelper.DataHelper.DBParameter("@WidgetTab", WidgetTab, DbType.String, ParameterDirection.Input),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input)
                };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetDomainAnalyticsWidgets]", ObJParameterCOl, CommandType.StoredProcedure));

                List<ClsAnalyticsWidgets> ObjAnalyticsWidgets = new List<ClsAnalyticsWidgets>();
                // The null DataSet check runs before Tables[0] is read, but an empty Tables
                // collection still throws on the indexer.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                {
                    // WidgetSequence is the only non-string field and must be an int column; the
                    // list keeps the procedure's row order, so any ordering by sequence has to
                    // come from the procedure.
                    var Data = Result.Tables[0].AsEnumerable().Select(row => new ClsAnalyticsWidgets
                    {
                        AnalyticsTab = row.Field<string>("AnalyticsTab"),
                        WidgetIdentifier = row.Field<string>("WidgetIdentifier"),
                        WidgetName = row.Field<string>("WidgetName"),
                        WidgetUI = row.Field<string>("WidgetUI"),
                        WidgetType = row.Field<string>("WidgetType"),
                        WidgetInfo = row.Field<string>("WidgetInfo"),
                        WidgetGroupBy = row.Field<string>("WidgetGroupBy"),
                        WidgetFilters = row.Field<string>("WidgetFilters"),
                        WidgetAPIUrl = row.Field<string>("WidgetAPIUrl"),
                        WidgetSequence = row.Field<int>("WidgetSequence")
                    }).ToList();

                    ObjAnalyticsWidgets.AddRange(Data);
                }

                return ObjAnalyticsWidgets;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs [API].[GetDomainAnalyticsWidgetData] for one widget identifier and a year and
        /// month, and returns the rows as a JSON array string. A null or empty table returns an
        /// empty string.
        /// </summary>
        public async Task<string> GetDomainAnalyticsWidgetData(string UserCode, long DomainID, string WidgetIdentifier, string Year, string Month)
        {
            try
            {
                // Starts as "" so that the no-data path returns an empty string instead of null.
                string ObjResponse = "";

                // These parameters use the three-argument DBParameter constructor without an
                // explicit direction, unlike the earlier methods. Year and Month are strings, so
                // their format is checked only by the procedure.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", WidgetIdentifier, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Year", Year, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Month", Month, DbType.String)
                };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // The helper here is built from configuration alone, whereas the manager and user
                // variants below pass "replication" as a second argument.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainAnalyticsWidgetData]", paramCol, CommandType.StoredProcedure));

                if (Result != null && Result.Rows.Count > 0)
                {
                    // The column names returned by the procedure become the JSON property names,
                    // so renaming a column in the procedure changes what clients receive.
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the manager view of a widget's data as JSON for a year and month. Its parameters
        /// and empty-string result match GetDomainAnalyticsWidgetData; it differs only in the
        /// procedure name and the helper it builds.
        /// </summary>
        public async Task<string> GetManagerAnalyticsWidgetData(string UserCode, long DomainID, string WidgetIdentifier, string Year, string Month)
        {
            try
            {
                string ObjResponse = "";

                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", WidgetIdentifier, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Year", Year, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Month", Month, DbType.String)
                };

                // The helper receives "replication" as a second constructor argument, so this
                // query can run against a different connection than the plain helper used
                // elsewhere.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration, "replication");

                // Single result table from [API].[GetManagerAnalyticsWidgetData]; null and empty
                // are handled together below.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetManagerAnalyticsWidgetData]", paramCol, CommandType.StoredProcedure));

                if (Result != null && Result.Rows.Count > 0)
                {
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                // Either the serialized rows or "" when nothing came back.
                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the per-user view of a widget's data as JSON. It has the same parameters, the
        /// same "replication" helper and the same empty-string result as the manager variant, but
        /// calls [API].[GetUserAnalyticsWidgetData].
        /// </summary>
        public async Task<string> GetUserAnalyticsWidgetData(string UserCode, long DomainID, string WidgetIdentifier, string Year, string Month)
        {
            try
            {
                string ObjResponse = "";

                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", WidgetIdentifier, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Year", Year, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@Month", Month, DbType.String)
                };

                // Same second constructor argument as the manager variant; the domain, trainer and
                // admin variants omit it.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration, "replication");

                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserAnalyticsWidgetData]", paramCol, CommandType.StoredProcedure));

                if (Result != null && Result.Rows.Count > 0)
                {
                    // Serializes every row and column the procedure returns; nothing is filtered
                    // or renamed here.
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns a trainer widget's data as JSON. Domain, widget identifier and two filter
        /// strings come from the filter object; this variant takes no year or month. A null filter
        /// object throws NullReferenceException before the query runs.
        /// </summary>
        public async Task<string> GetTrainerAnalyticsWidgetData(string UserCode, ClsAnalyticsWidgetFilters ObjAnalyticsFilters)
        {
            try
            {
                string ObjResponse = "";

                // WidgetFilters and WidgetFilterValues are sent as two separate strings, and how
                // they line up is up to the procedure.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@DomainID", ObjAnalyticsFilters.DomainID, DbType.Int64),
                    new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", ObjAnalyticsFilters.WidgetIdentifier, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetFilters", ObjAnalyticsFilters.WidgetFilters, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetFilterValues", ObjAnalyticsFilters.WidgetFilterValues, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String)
                };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Uses the plain helper, not the "replication" one, against
                // [API].[GetTrainerAnalyticsWidgetData].
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTrainerAnalyticsWidgetData]", paramCol, CommandType.StoredProcedure));

                if (Result != null && Result.Rows.Count > 0)
                {
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                // Either the serialized rows or "" when the table is null or has no rows.
                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns an admin widget's data as JSON. It works like the trainer variant but also sends
        /// MasterDataIDs from the filter object as one string parameter.
        /// </summary>
        public async Task<string> GetAdminAnalyticsWidgetData(string UserCode, ClsAnalyticsWidgetFilters ObjAnalyticsFilters)
        {
            try
            {
                string ObjResponse = "";

                // MasterDataIDs is passed as one string, so any list inside it has to be split by
                // the procedure.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection
                {
                    new DataHelper.DataHelper.DBParameter("@DomainID", ObjAnalyticsFilters.DomainID, DbType.Int64),
                    new DataHelper.DataHelper.DBParameter("@MasterDataIDs", ObjAnalyticsFilters.MasterDataIDs, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", ObjAnalyticsFilters.WidgetIdentifier, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetFilters", ObjAnalyticsFilters.WidgetFilters, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@WidgetFilterValues", ObjAnalyticsFilters.WidgetFilterValues, DbType.String),
                    new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String)
                };

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                // Single-table result from [API].[GetAdminAnalyticsWidgetData], run through the
                // plain helper.
                DataTable Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAdminAnalyticsWidgetData]", paramCol, CommandType.StoredProcedure));

                if (Result != null && Result.Rows.Count > 0)
                {
                    ObjResponse = JsonConvert.SerializeObject(Result);
                }
                // Either the serialized rows or "", the same contract as the other widget-data
                // methods.
                return ObjResponse;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// No method keeps a helper or connection on the instance, so there is nothing to release
        /// and disposal has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
