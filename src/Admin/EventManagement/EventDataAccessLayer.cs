/*
 * Reads and writes training-event records through SQL Server stored procedures in the API schema,
 * and turns the result tables into ClsEventDetails and ClsManageEvent objects. Each public method
 * builds a parameter collection, creates a new MSSqlDBHelper from the stored configuration, runs
 * its procedures on a thread-pool thread and maps any rows that come back. AddModifyEventDetails
 * is the only method that makes more than one call. It saves the event first, then saves each
 * moderator against the event ID that the first call returned, and folds the outcomes into one
 * status string. The class keeps no state besides the configuration, so the methods can be called
 * in any order.
 */
using System;
using System.Threading.Tasks;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Galravia.API.Entity.Admin.EventManagement;

using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Admin.EventManagement
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Implements IDisposable so callers can put it in a using block, but Dispose is empty.
    /// </summary>
    public class EventDataAccessLayer: IDisposable
    {
        /// <summary>
        /// The only state the class holds; it is handed to every MSSqlDBHelper that the methods
        /// create.
        /// </summary>
        IConfiguration _configuration;

        public EventDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Returns the events of one domain, passing DomainID and UserCode to the procedure, with
        /// summary columns only: names, type, dates as text and the active flag. Detail and
        /// recurrence fields stay unset, and the result is an empty list, not null, when no rows
        /// come back.
        /// </summary>
        public async Task<List<ClsEventDetails>> GetEventList(String UserCode, Int64 DomainID)
        {
            
            try
            {
                // Parameter names must match the parameters the stored procedure declares, since
                // the values are bound by name.
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                paramCol.Add(new DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@UserCode", UserCode, DbType.String));
                

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // ExecuteDataSet returns its DataSet directly rather than a Task, so Task.Run
                // moves the blocking call to a thread-pool thread and lets the caller await it.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetEventList]", paramCol, CommandType.StoredProcedure));

                List<ClsEventDetails> ObjList = new List<ClsEventDetails>();

                if (Result != null)
                {
                    // Only the first table is read. Every mapped column must be present, and the
                    // Int64 and Boolean ones must be non-null, because Field<T> throws on DBNull
                    // for a non-nullable type.
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        ObjList = (from row in Result.Tables[0].AsEnumerable()
                                   select new ClsEventDetails()
                                   {
                                       Ref_Event_ID = row.Field<Int64>("Ref_Event_ID"),
                                       TrainingName = row.Field<String>("TrainingName"),
                                       LocationName = row.Field<String>("LocationName"),
                                       EventType = row.Field<String>("EventType"),
                                       EventName = row.Field<String>("EventName"),
                                       StartDateTime = row.Field<String>("StartDateTime"),
                                       EndDateTime = row.Field<String>("EndDateTime"),
                                       IsActive = row.Field<Boolean>("IsActive")
                                   }).ToList();
                    }
                }

                return ObjList;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Saves one event and its moderators, then returns a status code or the collected
        /// moderator messages. A Ref_Event_ID of 0 means a new event and a positive value means an
        /// update. IsFromExcel goes only to the moderator procedure.
        /// </summary>
        public async Task<string> AddModifyEventDetails(string UserCode, ClsEventDetails ObjEvent, bool IsFromExcel = false)
        {
            // Collects the moderator replies. It stays blank when no moderator call returns text,
            // and only then is an event status chosen below.
            string Result = "";

            try
            {
                // The whole record, recurrence fields included, is sent on both insert and update.
                var paramCol = new DataHelper.DBParameterCollection();
                paramCol.Add(new DataHelper.DBParameter("@Ref_Domain_ID", ObjEvent.Ref_Domain_ID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@Ref_Event_ID", ObjEvent.Ref_Event_ID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@Ref_Training_ID", ObjEvent.Ref_Training_ID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@Ref_Location_ID", ObjEvent.Ref_Location_ID, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@LocationName", ObjEvent.LocationName, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@EventType", ObjEvent.EventType, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@EventName", ObjEvent.EventName, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@EventAgenda", ObjEvent.EventAgenda, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@StartDateTime", ObjEvent.StartDateTime, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@EndDateTime", ObjEvent.EndDateTime, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@PatternType", ObjEvent.PatternType, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@PatternInterval", ObjEvent.PatternInterval, DbType.Int32));
                paramCol.Add(new DataHelper.DBParameter("@PatternIndex", ObjEvent.PatternIndex, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@DayOfMonth", ObjEvent.DayOfMonth, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@MonthOfYear", ObjEvent.MonthOfYear, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@DaysOfWeek", ObjEvent.DaysOfWeek, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@PatternEndDate", ObjEvent.PatternEndDate, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@NoOfOccurrences", ObjEvent.NoOfOccurrences, DbType.Int32));
                paramCol.Add(new DataHelper.DBParameter("@SkipHolidays", ObjEvent.SkipHolidays, DbType.Boolean));
                paramCol.Add(new DataHelper.DBParameter("@Others", ObjEvent.Others, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@IsActive", ObjEvent.IsActive, DbType.Boolean));
                paramCol.Add(new DataHelper.DBParameter("@UserCode", UserCode, DbType.String));

                var objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // The procedure's scalar is read as the event ID. A positive value is the saved
                // event, a new ID on insert. -1 and -2 map to the conflict and missing-location
                // messages below, and any other value falls through to EVENTEXISTS.
                long EventID = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar(
                    "[API].[AddModifyEventDetails]", paramCol, CommandType.StoredProcedure)));

                // Moderators are saved only after a successful event save, and against the
                // returned EventID rather than ObjEvent.Ref_Event_ID, so a newly added event's
                // moderators get its new ID. ModeratorDetails must not be null here, because
                // foreach over null throws.
                if (EventID > 0)
                {
                    foreach (var moderator in ObjEvent.ModeratorDetails)
                    {
                        var modParamCol = new DataHelper.DBParameterCollection();
                        modParamCol.Add(new DataHelper.DBParameter("@Ref_Domain_ID", ObjEvent.Ref_Domain_ID, DbType.Int64));
                        modParamCol.Add(new DataHelper.DBParameter("@Ref_Event_ID", EventID, DbType.Int64));
                        modParamCol.Add(new DataHelper.DBParameter("@ModeratorCode", moderator.ModeratorCode, DbType.String));
                        modParamCol.Add(new DataHelper.DBParameter("@ModeratorType", moderator.ModeratorType, DbType.String));
                        modParamCol.Add(new DataHelper.DBParameter("@Ref_Role_ID", moderator.Ref_Role_ID, DbType.Int64));
                        modParamCol.Add(new DataHelper.DBParameter("@JobProfile", moderator.JobProfile, DbType.String));
                        modParamCol.Add(new DataHelper.DBParameter("@UserCode", UserCode, DbType.String));
                        modParamCol.Add(new DataHelper.DBParameter("@IsFromExcel", IsFromExcel, DbType.Boolean));

                        // The calls run one after another on the same helper, and each moderator's
                        // reply is kept even when it is empty.
                        string modResult = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar(
                            "[API].[AddModifyModeratorDetails]", modParamCol, CommandType.StoredProcedure)));

                        // Each reply gets a space and a newline in front. Two empty replies
                        // therefore leave only whitespace, while any non-empty reply makes Result
                        // non-blank.
                        Result = Result + " \n" + modResult;
                    }
                }

                // Trim strips the added spaces and newlines, so this branch runs when no moderator
                // returned text or there were no moderators. Otherwise the moderator messages are
                // returned as they are and no event status is set. For example, EventID 57 with
                // Ref_Event_ID 0 and silent moderators gives EVENTADDED, and with Ref_Event_ID 57
                // it gives EVENTUPDATED.
                if (Result.Trim() == "" || Result.Trim() == "\n\r\n" || Result.Trim() == "\n")
                {
                    if (EventID > 0 && ObjEvent.Ref_Event_ID == 0)
                    {
                        Result = "EVENTADDED";
                    }
                    else if (EventID > 0 && ObjEvent.Ref_Event_ID > 0)
                    {
                        Result = "EVENTUPDATED";
                    }
                    else if (EventID == -1)
                    {
                        // The -1 and -2 messages name the event and the location so the caller can
                        // tell which record failed. Like the moderator messages, they start with a
                        // newline.
                        Result = "\n In Event '" + ObjEvent.EventName + "'  Location '" + ObjEvent.LocationName +
                                 "' can not have 2 events at the same date & time or conflicting time on same day";
                    }
                    else if (EventID == -2)
                    {
                        Result = "\n In Event '" + ObjEvent.EventName + "' Localtion '" + ObjEvent.LocationName +
                                 "' does not exist";
                    }
                    else
                    {
                        // Reached for EventID 0 or any negative value other than -1 and -2.
                        Result = "EVENTEXISTS";
                    }
                }
                return Result;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Applies ObjEvent.Action to the events given in the EventIDs string in one procedure call
        /// and returns one entry per row that the procedure reports. The returned objects leave
        /// Ref_Domain_ID and Action unset.
        /// </summary>
        public async Task<List<ClsManageEvent>> ManageEvent(String UserCode, ClsManageEvent ObjEvent)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                paramCol.Add(new DataHelper.DBParameter("@Ref_Domain_ID", ObjEvent.Ref_Domain_ID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@EventIDs", ObjEvent.EventIDs, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@Action", ObjEvent.Action, DbType.String));
                paramCol.Add(new DataHelper.DBParameter("@UserCode", UserCode, DbType.String));


                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageEvent]", paramCol, CommandType.StoredProcedure));

                List<ClsManageEvent> ObjList = new List<ClsManageEvent>();

                if (Result != null)
                {
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        ObjList = (from row in Result.Tables[0].AsEnumerable()
                                   select new ClsManageEvent()
                                   {
                                       // The row's Name column is stored in EventIDs, so in the
                                       // returned entries that property holds a per-row label and
                                       // Response holds the message for it.
                                       EventIDs = row.Field<String>("Name"),
                                       Response = row.Field<String>("Response")
                                   }).ToList();
                    }
                }
                return ObjList;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Loads the full record of one event, including its recurrence settings and moderators, as
        /// a list that is empty when the first table has no rows.
        /// </summary>
        public async Task<List<ClsEventDetails>> GetEventDetails(String UserCode, Int64 DomainID, Int64 EventID)
        {
            
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                paramCol.Add(new DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@EventID", EventID, DbType.Int64));
                paramCol.Add(new DataHelper.DBParameter("@UserCode", UserCode, DbType.String));


                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetEventDetails]", paramCol, CommandType.StoredProcedure));

                List<ClsEventDetails> ObjList = new List<ClsEventDetails>();

                if (Result != null)
                {
                    // When rows exist, the procedure must return at least two tables: events in
                    // the first and moderators in the second.
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        ObjList = (from row in Result.Tables[0].AsEnumerable()
                                   select new ClsEventDetails()
                                   {
                                       // Recurrence columns such as PatternInterval, DayOfMonth,
                                       // MonthOfYear and NoOfOccurrences are read as non-nullable
                                       // Int32. The procedure must return a value for each, even
                                       // for events without a pattern, or Field<T> throws.
                                       Ref_Event_ID = row.Field<Int64>("Ref_Event_ID"),
                                       Ref_Training_ID = row.Field<Int64>("Ref_Training_ID"),
                                       Ref_Location_ID = row.Field<Int64>("Ref_Location_ID"),
                                       EventName = row.Field<String>("EventName"),
                                       EventType = row.Field<String>("EventType"),
                                       StartDateTime = row.Field<String>("StartDateTime"),
                                       EndDateTime = row.Field<String>("EndDateTime"),
                                       EventAgenda = row.Field<String>("EventAgenda"),
                                       PatternType = row.Field<String>("PatternType"),
                                       PatternInterval = row.Field<Int32>("PatternInterval"),
                                       PatternIndex = row.Field<String>("PatternIndex"),
                                       DaysOfWeek = row.Field<String>("DaysOfWeek"),
                                       DayOfMonth = row.Field<Int32>("DayOfMonth"),
                                       MonthOfYear = row.Field<Int32>("MonthOfYear"),
                                       NoOfOccurrences = row.Field<Int32>("NoOfOccurrences"),
                                       PatternEndDate = row.Field<String>("PatternEndDate"),
                                       SkipHolidays = row.Field<Boolean>("SkipHolidays"),
                                       CancellationReason=row.Field<String>("CancellationReason"),
                                       Others = row.Field<String>("Others"),
                                       IsActive = row.Field<Boolean>("IsActive"),
                                       EditAllow=row.Field<String>("EditAllow"),
                                       ModeratorDetails = (from row1 in Result.Tables[1].AsEnumerable()
                                                           where row1.Field<Int64>("Ref_Event_ID") == row.Field<Int64>("Ref_Event_ID")
                                                           select new ClsEventModeratorDetails()
                                                           {
                                                               // Each event row gets the moderator rows from the
                                                               // second table whose Ref_Event_ID matches its own.
                                                               // The second table is scanned once per event row,
                                                               // and an event with no match gets an empty list.
                                                               Ref_Moderator_ID = row1.Field<Int64>("Ref_Moderator_ID"),
                                                               ModeratorCode = row1.Field<String>("ModeratorCode"),
                                                               ModeratorType = row1.Field<String>("ModeratorType"),
                                                               JobProfile = row1.Field<String>("JobProfile"),
                                                               Ref_Role_ID = row1.Field<Int64>("Ref_Role_ID"),
                                                           }).ToList()
                                   }).ToList();
                    }
                }

                return ObjList;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Releases nothing: the class keeps only the configuration, and each method creates and
        /// drops its own helper.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }

}
