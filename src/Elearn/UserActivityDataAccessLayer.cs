/*
 * Reads e-learning course records for a user or their team from SQL Server through four stored
 * procedures and maps each result row into entity objects. Every public method follows the same
 * path: it builds a parameter collection with the domain id and email (plus content id and start
 * date for progress), creates a fresh MSSqlDBHelper from the stored configuration, runs the
 * procedure on a thread-pool thread, and projects the first result table into a list. The only
 * state shared across calls is the configuration, so the methods can be called in any order and
 * need no setup beyond construction. Each result is a new list, empty when the procedure returns
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Galravia.API.Entity.Elearn;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Elearn
{
    public class UserActivityDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Held for the object's lifetime and handed to a new MSSqlDBHelper on every call; no
        /// helper or connection object is kept between calls.
        /// </summary>
        IConfiguration configuration;
        /// <summary>
        /// Constructor Class
        /// </summary>
        /// <param name="iconfiguration"></param>
        public UserActivityDataAccessLayer(IConfiguration iconfiguration)
        {
            this.configuration = iconfiguration;
        }

        /// <summary>
        /// Get the User Course Progress Records
        /// </summary>
        /// <param name="domainId"></param>
        /// <param name="userEmail"></param>
        /// <param name="contentId"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public async Task<List<ClsUserActivity>> GetUserCourseProgress(long domainId, string userEmail, string contentId, string startDate)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter;
                objDBParameter = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Null and empty emails both become null, so the stored procedure cannot tell them
                // apart; for example, "" and null produce the same query.
                objDBParameter = new DBParameter("@UserEmail", string.IsNullOrEmpty(userEmail) ? null : userEmail, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Content id and start date follow the same rule as the email: an empty string is
                // sent as null rather than as an empty value.
                objDBParameter = new DBParameter("@ContentID", string.IsNullOrEmpty(contentId) ? null : contentId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DBParameter("@StartDate", string.IsNullOrEmpty(startDate) ? null : startDate, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Create the instance  User Data
                var objDBHelper = new MSSqlDBHelper(this.configuration);
                List<ClsUserActivity> ObjResponse = new List<ClsUserActivity>();

                // The helper call is synchronous, so Task.Run moves it onto a thread-pool thread
                // and the caller can await it instead of blocking while the query runs.
                DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserCourseProgress]", ObJParameterCOl, CommandType.StoredProcedure));
                // A null DataSet or one with no tables is treated as "no rows", so the method
                // returns an empty list rather than failing on Tables[0].
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Only the first table is read; any further result sets are ignored.
                    // Field<long> on a DBNull Ref_Course_ID throws InvalidCastException, while the
                    // Field<string> columns simply come back null. For example, a row with
                    // RawScore NULL still maps, with score set to null.
                    IList<ClsUserActivity> lstActivity = (from row in objDs.Tables[0].AsEnumerable()
                                                        select new ClsUserActivity()
                                                        {
                                                            contentId = row.Field<long>("Ref_Course_ID"),
                                                            userEmail = row.Field<string>("User_Email"),
                                                            score = row.Field<string>("RawScore"),
                                                            status = row.Field<string>("Course_Status"),
                                                            totalAccessTime = row.Field<string>("Total_AccessTime"),
                                                            completedOn = row.Field<string>("CompletedOn"),
                                                            lastAccessedOn = row.Field<string>("LastAccessedOn"),
                                                        }).ToList();
                    // The projection is materialised by ToList before being copied into the
                    // response, so the returned list does not depend on the DataSet afterwards.
                    ObjResponse.AddRange(lstActivity);
                }

                // The caller always receives a list, never null. An empty list means no matching
                // rows or no result set.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure from the parameter setup, the database call or the row mapping goes
                // back to the caller as an exception, so an error is never turned into an empty
                // result.
                throw ex;
            }
        }

        /// <summary>
        /// Get the user Pending Mandatory Courses
        /// </summary>
        /// <param name="domainId"></param>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        public async Task<List<ClsUserMandatoryCourses>> GetUserPendingMandatoryCourses(long domainId, string userEmail)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter;
                objDBParameter = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserEmail", string.IsNullOrEmpty(userEmail) ? null : userEmail, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Create the instance  User Data
                var objDBHelper = new MSSqlDBHelper(this.configuration);
                List<ClsUserMandatoryCourses> ObjResponse = new List<ClsUserMandatoryCourses>();

                // This procedure is read with ExecuteDataTable rather than ExecuteDataSet. The
                // guard therefore checks the row count, and an empty table skips the mapping and
                // returns an empty list.
                DataTable objDs = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserPendingMandatoryCourses]", ObJParameterCOl, CommandType.StoredProcedure));
                if (objDs != null && objDs.Rows.Count > 0)
                {
                    // Every column is read as a string, so a NULL in any of them yields a null
                    // property rather than an exception. DeepLink is filled only here; the
                    // completed-courses method leaves it unset.
                    IList<ClsUserMandatoryCourses> lstActivity = (from row in objDs.AsEnumerable()
                                                          select new ClsUserMandatoryCourses()
                                                          {
                                                              courseName = row.Field<string>("Course_Name"),
                                                              score = row.Field<string>("RawScore"),
                                                              status = row.Field<string>("Course_Status"),
                                                              lastAccessedOn = row.Field<string>("LastAccessedOn"),
                                                              assignmentDate = row.Field<string>("AssignmentDate"),
                                                              deepLink = row.Field<string>("DeepLink")
 

                                                          }).ToList();
                    ObjResponse.AddRange(lstActivity);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the Team Pending Mandatory Courses
        /// </summary>
        /// <param name="domainId"></param>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        public async Task<List<ClsTeamPendingMandatoryCourses>> GetTeamPendingMandatoryCourses(long domainId, string userEmail)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter;
                objDBParameter = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserEmail", string.IsNullOrEmpty(userEmail) ? null : userEmail, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Create the instance  User Data
                var objDBHelper = new MSSqlDBHelper(this.configuration);
                List<ClsTeamPendingMandatoryCourses> ObjResponse = new List<ClsTeamPendingMandatoryCourses>();

                // Same pattern as the single-user query, but the email is passed to a procedure
                // that returns rows for the team. The rows are mapped without any further
                // filtering or grouping on this side.
                DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTeamPendingMandatoryCourses]", ObJParameterCOl, CommandType.StoredProcedure));
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Each row becomes one entry carrying both the member's identity columns
                    // (code, email, name) and the course columns. A member with several pending
                    // courses therefore appears once per row the procedure returns.
                    IList<ClsTeamPendingMandatoryCourses> lstActivity = (from row in objDs.Tables[0].AsEnumerable()
                                                              select new ClsTeamPendingMandatoryCourses()
                                                              {
                                                                  userCode = row.Field<string>("User_Code"),
                                                                  userEmail = row.Field<string>("User_Email"),
                                                                  userName = row.Field<string>("UserName"),
                                                                  courseName = row.Field<string>("Course_Name"),
                                                                  score = row.Field<string>("RawScore"),
                                                                  status = row.Field<string>("Course_Status"),
                                                                  lastAccessedOn = row.Field<string>("LastAccessedOn"),
                                                                  assignmentDate = row.Field<string>("AssignmentDate"),
                                                              }).ToList();
                    ObjResponse.AddRange(lstActivity);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the user Completed Courses
        /// </summary>
        /// <param name="domainId"></param>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        public async Task<List<ClsUserMandatoryCourses>> GetUserCompletedCourses(long domainId, string userEmail)
        {
            try
            {
                DBParameterCollection ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter;
                objDBParameter = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                objDBParameter = new DBParameter("@UserEmail", string.IsNullOrEmpty(userEmail) ? null : userEmail, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objDBParameter);

                // Create the instance  User Data
                var objDBHelper = new MSSqlDBHelper(this.configuration);
                List<ClsUserMandatoryCourses> ObjResponse = new List<ClsUserMandatoryCourses>();

                // Reuses the same parameter shape as the pending-courses query, so the two differ
                // only in which stored procedure is run and which columns are mapped.
                DataSet objDs = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserCompletedCourses]", ObJParameterCOl, CommandType.StoredProcedure));
                if (objDs != null && objDs.Tables.Count > 0)
                {
                    // Reuses ClsUserMandatoryCourses as the row type. It fills completedOn and
                    // leaves deepLink unassigned, so callers should not expect a link on completed
                    // entries.
                    IList<ClsUserMandatoryCourses> lstActivity = (from row in objDs.Tables[0].AsEnumerable()
                                                                  select new ClsUserMandatoryCourses()
                                                                  {
                                                                      courseName = row.Field<string>("Course_Name"),
                                                                      score = row.Field<string>("RawScore"),
                                                                      status = row.Field<string>("Course_Status"),
                                                                      assignmentDate = row.Field<string>("AssignmentDate"),
                                                                      completedOn = row.Field<string>("CompletedOn"),
                                                                      lastAccessedOn = row.Field<string>("LastAccessedOn")

                                                                  }).ToList();
                    ObjResponse.AddRange(lstActivity);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Does nothing, because the class keeps only the configuration reference and each method
        /// creates and drops its own helper. Wrapping the class in a using block has no effect on
        /// database resources here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
