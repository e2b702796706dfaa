/*
 * Fetches the trainers linked to a learning path for a given domain and user by running a stored
 * procedure and mapping each returned row to a ClsLPTrainer. The four inputs become typed
 * parameters, and the procedure runs on a thread-pool task through a SQL helper built from the
 * class's configuration. The resulting table is projected into a list. A null or empty table
 * yields an empty list rather than null, and errors propagate unchanged.
 */
using System;
using System.Collections.Generic;
using Galravia.API.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.LearningPath;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.Security;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        public async Task<List<ClsLPTrainer>> GetAssignmentTrainerDetails(string UserCode, long DomainID, long LearningPathID, long Ref_User_ID)
        {
            try
            {
                // Parameter names must match those the stored procedure declares, which is why
                // LearningPathID is sent as @Ref_LP_ID.
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter objDBParameter;
                objDBParameter = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_LP_ID", LearningPathID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DataHelper.DataHelper.DBParameter("@Ref_User_ID", Ref_User_ID, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(objDBParameter);

                var objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataTable is synchronous, so Task.Run moves it off the caller's thread,
                // though a pool thread is still blocked until the query finishes.
                var dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetLPTrainer]", paramCol, CommandType.StoredProcedure));
                // The list is created before the null and row checks, so callers get an empty
                // list, not null, when nothing comes back.
                List<ClsLPTrainer> lstMoreResponseList = new List<ClsLPTrainer>();
                if (dataTable != null)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        var LearningPath_StepList = (from row in dataTable.AsEnumerable()
                                                     select new ClsLPTrainer
                                                     {
                                                         // Field<long> throws on a DB null, so Ref_LP_ID and
                                                         // Ref_Trainer_ID must be non-null in every row,
                                                         // while the string columns map DB null to null.
                                                         Ref_LP_ID = row.Field<long>("Ref_LP_ID"),
                                                         LearningPath_Name = row.Field<string>("LearningPath_Name"),
                                                         Ref_Trainer_ID = row.Field<long>("Ref_Trainer_ID"),
                                                         TrainerUserCode = row.Field<string>("TrainerUserCode"),
                                                         TrainerUserEmail = row.Field<string>("TrainerUserEmail"),
                                                         TrainerUserName = row.Field<string>("TrainerUserName")
                                                     }).ToList();
                        lstMoreResponseList.AddRange(LearningPath_StepList);
                    }
                }
                return lstMoreResponseList;
            }
            catch
            {
                // A bare throw rethrows with the original stack trace, so this block adds no
                // handling of its own.
                throw;
            }
        }
        
        
        /// <summary>
        /// Nothing is released, since the SQL helper is created inside each call and not kept on
        /// the instance.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
