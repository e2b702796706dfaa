/*
 * Runs two reporting stored procedures and turns the first result table of each into a list of
 * report objects. Both methods follow the same path: they build a DataHelper parameter collection,
 * make a new MSSqlDBHelper from the class's _configuration, run the procedure on a thread-pool
 * thread, and map each row by column name. Neither method keeps state between calls. A missing or
 * empty result gives an empty list rather than null.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.LearningPath;
using System.Data;
using static Galravia.API.Entity.Admin.LearningPath.ClsLearingPath;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Returns one summary entry per row of the procedure's first table, in row order. Domain,
        /// learning path, search and flag filters come from objReportParams, and UserCode is passed
        /// separately.
        /// </summary>
        public async Task<List<ClsLearningPathSummaryReport>> GetLearningPathSummaryReport(ClsReportParams objReportParams, string UserCode)
        {
            try
            {
                // Parameter names must match the ones [API].[GetLearningPathSummaryReport]
                // declares. One param variable is reused, and each new instance is added before
                // the next is made.
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                var param = new DataHelper.DBParameter("@Ref_Domain_ID", objReportParams.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@Ref_LP_ID", objReportParams.Ref_LP_ID, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@SearchBy", objReportParams.SearchBy, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@SearchParam", objReportParams.SearchParam, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@Flag", objReportParams.Flag, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@MasterData", objReportParams.MasterData, DbType.String);
                paramCol.Add(param);
                // A new helper is built on every call from the shared configuration.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // ExecuteDataSet is called synchronously, so Task.Run moves the blocking database
                // call off the caller's thread while the method still returns a Task.
                DataSet objDS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLearningPathSummaryReport]", paramCol, CommandType.StoredProcedure));
                // Created before the checks so that every path below returns a list, never null.
                List<ClsLearningPathSummaryReport> lstLearningPath = new List<ClsLearningPathSummaryReport>();
                // A null DataSet, no tables or a first table with no rows all skip the mapping and
                // return the empty list. Tables after the first are ignored.
                if (objDS != null)
                {
                    if (objDS.Tables != null && objDS.Tables.Count > 0)
                    {
                        if (objDS.Tables[0].Rows.Count > 0)
                        {
                            // Field<string> gives null for a DBNull cell, so the text columns may
                            // come back null. Each mapped column must exist in the result, or the
                            // lookup by name throws.
                            IList<ClsLearningPathSummaryReport> _LearningPath = (from row in objDS.Tables[0].AsEnumerable()
                                                                                 select new ClsLearningPathSummaryReport
                                                                                 {
                                                                                     // Ref_LP_ID is read as a non-nullable long, so a
                                                                                     // NULL in that column makes Field<long> throw. Every
                                                                                     // other column here is read as text, including the
                                                                                     // dates, percentage and step counts.
                                                                                     Ref_LP_ID = row.Field<long>("Ref_LP_ID"),
                                                                                     LPType = row.Field<string>("LPType"),
                                                                                     NoOfSteps = row.Field<string>("NoOfSteps"),
                                                                                     User_Code = row.Field<string>("User_Code"),
                                                                                     UserName = row.Field<string>("UserName"),
                                                                                     LearningPathName = row.Field<string>("LearningPathName"),
                                                                                     Level = row.Field<string>("Level"),
                                                                                     Percentage = row.Field<string>("Percentage"),
                                                                                     StepCompleted = row.Field<string>("StepCompleted"),
                                                                                     CompletionDate = row.Field<string>("CompletionDate"),
                                                                                     LastAccessDate = row.Field<string>("LastAccessDate"),
                                                                                     ExpiryDate = row.Field<string>("ExpiryDate"),
                                                                                     Is_LP_Active = row.Field<string>("Is_LP_Active"),
                                                                                     LearningPathStatus = row.Field<string>("LearningPathStatus"),
                                                                                 }).ToList();
                            // For example, three result rows give a list of three entries.
                            lstLearningPath.AddRange(_LearningPath);
                        }
                    }
                }
                // Returns the list, which may be empty.
                return lstLearningPath;
            }
            catch
            {
                // A bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns learning-path assignment counts split into the Distributor, Employee, Investor
        /// and NA columns plus Total. LPName and UserType are optional filters that default to
        /// null.
        /// </summary>
        public async Task<List<ClsLPUserWiseAssignmentReport>> GetUserTypeWiseAssignmentReport(long Ref_Domain_ID, string UserCode, string LPName = null, string UserType = null)
        {
            try
            {                
                // These four names must match the parameters of
                // [API].[GetLPUserTypeWiseAssignmentReport]. The order they are added in differs
                // from the method's own parameter order.
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                var param = new DataHelper.DBParameter("@LPName", LPName, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@UserType", UserType, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // As in the summary report, the blocking call runs through Task.Run with a fresh
                // helper.
                DataSet objDS = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLPUserTypeWiseAssignmentReport]", paramCol, CommandType.StoredProcedure));
                List<ClsLPUserWiseAssignmentReport> lstLearningPath = new List<ClsLPUserWiseAssignmentReport>();
                if (objDS != null)
                {
                    if (objDS.Tables != null && objDS.Tables.Count > 0)
                    {
                        if (objDS.Tables[0].Rows.Count > 0)
                        {
                            // Only the first table is read, and it is read only when it has at
                            // least one row.
                            IList<ClsLPUserWiseAssignmentReport> _LearningPath = (from row in objDS.Tables[0].AsEnumerable()
                                                                                 select new ClsLPUserWiseAssignmentReport
                                                                                 { 
                                                                                     // All six numeric columns are read as non-nullable
                                                                                     // long, so a NULL count in any row throws instead of
                                                                                     // being read as zero.
                                                                                     Ref_LP_ID = row.Field<long>("Ref_LP_ID"),
                                                                                     LearningPath_Name = row.Field<string>("LearningPath_Name"),
                                                                                     Distributor = row.Field<long>("Distributor"),
                                                                                     Employee = row.Field<long>("Employee"),
                                                                                     Investor = row.Field<long>("Investor"),
                                                                                     NA = row.Field<long>("NA"),
                                                                                     Total = row.Field<long>("Total")
                                                                                 }).ToList();
                            lstLearningPath.AddRange(_LearningPath);
                        }
                    }
                }
                // An absent or empty result gives an empty list.
                return lstLearningPath;
            }
            catch
            {
                // The exception reaches the caller unchanged.
                throw;
            }
        }
    }
}
