/*
 * Runs the training module's stored procedures and turns what they return into entity objects for
 * the API. Each public method puts its arguments into a DBParameterCollection, builds a new
 * MSSqlDBHelper from the stored configuration, runs one named procedure (UserTrainingRequest runs
 * it once per request item), and maps the scalar, DataTable or DataSet it gets back. Result sets
 * are read by position and column name, so each procedure's table order, column names and column
 * types must match what the mapping expects. DataRowExtensions.Field<T> throws when a column is
 * missing, holds a type other than T, or is NULL for a non-nullable T. The configuration is the
 * only shared state, and the methods can be called in any order.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galravia.API.Entity.Shared;
using Galravia.API.Entity.Training;
using Galravia.API.DataHelper.DataHelper;
using System.Threading.Tasks;

namespace Galravia.API.DataAccessLayer.Training
{
    /// <summary>
    /// Holds nothing but the configuration, so one instance can serve any number of calls. Each
    /// method builds its own parameters and helper and shares nothing with any other method.
    /// </summary>
    public class TrainingDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never reassigned. Every method passes it unchanged to a
        /// new MSSqlDBHelper, so whatever the helper reads from it applies to every procedure call
        /// made through this instance.
        /// </summary>
        IConfiguration configuration = null;
        /// <summary>
        /// Stores the injected configuration as given and does not check it for null. A null value
        /// only matters later, when a method hands it to MSSqlDBHelper.
        /// </summary>
        public TrainingDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }
        #region TMS_TrainingRequest

        /// <summary>
        /// Sends each item of ObjTrainingRequest.Request to [API].[UserTrainingRequest] in list
        /// order, one procedure call per item. The caller's UserCode is attached to every call. The
        /// method contains no await, so all database work runs synchronously on the calling thread
        /// before the returned task completes. Any exception raised inside the method is stored on
        /// that task and is thrown when the task is awaited.
        /// </summary>
        public async Task<string> UserTrainingRequest(string UserCode,ClsRequest ObjTrainingRequest)
        {

            try
            {
                string Result = "";
                // List<T>.ForEach stops at the first item whose call throws. Items already sent
                // stay sent, because nothing here groups the calls into one unit. A null Request
                // list throws NullReferenceException here, before any call is made.
                ObjTrainingRequest.Request.ForEach(Request =>
                {
                    // A new collection for each item means each call carries only that item's nine
                    // parameters, with no values left over from the item before.
                    DBParameterCollection paramCol = new DBParameterCollection();
                    DBParameter sqlParam = new DBParameter("@DomainID", Request.DomainID, DbType.Int64);
                    paramCol.Add(sqlParam);

                    sqlParam = new DBParameter("@TrainingID", Request.TrainingID, DbType.Int64);
                    paramCol.Add(sqlParam);

                    // UserIDs is passed through as one string, and its format is left to the
                    // procedure. The same holds for FilePath, ManagerStatus and ManagerRemark
                    // below.
                    sqlParam = new DBParameter("@UserIDs", Request.UserIDs, DbType.String);
                    paramCol.Add(sqlParam);


                    sqlParam = new DBParameter("@Subject", Request.Subject, DbType.String);
                    paramCol.Add(sqlParam);


                    sqlParam = new DBParameter("@Description", Request.Description, DbType.String);
                    paramCol.Add(sqlParam);


                    sqlParam = new DBParameter("@FilePath", Request.FilePath, DbType.String);
                    paramCol.Add(sqlParam);


                    sqlParam = new DBParameter("@ManagerStatus", Request.ManagerStatus, DbType.String);
                    paramCol.Add(sqlParam);


                    sqlParam = new DBParameter("@ManagerRemark", Request.ManagerRemark, DbType.String);
                    paramCol.Add(sqlParam);

                    // UserCode comes from the method argument, not from the item, so every call in
                    // the loop is made under the same user code.
                    sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                    paramCol.Add(sqlParam);

                    // A new helper is built for every item. With three items, the loop builds
                    // three helpers and makes three separate procedure calls.
                    MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                    // Result is overwritten on every pass. Convert.ToString turns a null or DBNull
                    // scalar into an empty string, so an item whose procedure returns nothing
                    // leaves Result empty.
                    Result = Convert.ToString(objDBHelper.ExecuteScalar("[API].[UserTrainingRequest]",
                                     paramCol, CommandType.StoredProcedure));
                });

                // Returns only the last item's scalar. For example, with two items returning "A"
                // and "B", the caller gets "B". An empty Request list returns the initial empty
                // string.
                return Result;
            }
            catch(Exception ex)
            {
                // Rethrows whatever the loop raised. Because the method is async, the exception
                // reaches the caller through the returned task.
                throw ex;
            }
        }
        #endregion


        /// <summary>
        /// Loads the user, manager and trainer agenda lists for one user from
        /// [dbo].[GetUserAgendaForListView]. Tables 0, 1 and 2 of the returned DataSet are mapped
        /// into the three lists of a ClsAgendaListView. StartIndex and Count are handed to the
        /// procedure for paging, and ForwardBackward and AgendaType are passed through without
        /// being read here.
        /// </summary>
        public async Task<ClsAgendaListView> GetUserAgendaForListView(long DomainID, string UserCode, string UserType,
                                                                        string AgendaType, string ForwardBackward, DateTime? FromDate, long StartIndex, long Count)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserType", UserType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@AgendaType", AgendaType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@ForwardBackward", ForwardBackward, DbType.String);
                paramCol.Add(sqlParam);

                // FromDate is nullable and is passed as given with DbType.DateTime, so the
                // procedure decides what a missing date means. The calendar method below sends its
                // dates as strings instead.
                sqlParam = new DBParameter("@FromDate", FromDate, DbType.DateTime);
                paramCol.Add(sqlParam);

                // Nothing here checks StartIndex or Count. Negative or zero values reach the
                // procedure unchanged.
                sqlParam = new DBParameter("@StartIndex", StartIndex, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@Count", Count, DbType.Int64);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // The helper call is synchronous, so Task.Run moves it to a thread-pool thread,
                // and the caller's thread is free while the procedure runs.
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetUserAgendaForListView]",
                                                                paramCol, CommandType.StoredProcedure));

                // The result object and its three lists are created before the DataSet is
                // inspected. If Result is null, the lists are never attached and the returned
                // object keeps whatever defaults ClsAgendaListView sets.
                ClsAgendaListView AgendaListView = new ClsAgendaListView();
                List<ClsUserAgendaList> ListUserAgenda = new List<ClsUserAgendaList>();
                List<ClsManagerAgendaList> ListManagerAgenda = new List<ClsManagerAgendaList>();
                List<ClsTrainerAgendaList> ListTrainerAgenda = new List<ClsTrainerAgendaList>();

                if (Result != null)
                {
                    // Table 0 holds the user's own agenda rows. A table is skipped when it is
                    // absent or has no rows, which leaves its list empty.
                    if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        // Ref_Training_ID is read as long, so a NULL there throws and fails the
                        // whole call. Every other column, including seat counts and the Is...
                        // flags, is read as string. The procedure must return those as text,
                        // because Field<string> does not convert numbers or bits. The EventStart
                        // column feeds the start property.
                        IList<ClsUserAgendaList> userAgendaList = Result.Tables[0].AsEnumerable()
                        .Select(AgendaRow => new ClsUserAgendaList
                        {
                            TrainingID = AgendaRow.Field<long>("Ref_Training_ID"),
                            TrainingBatch_ID = AgendaRow.Field<string>("Ref_TrainingBatch_ID"),
                            Timing_ID = AgendaRow.Field<string>("Timing_ID"),
                            BatchID = AgendaRow.Field<string>("BatchID"),
                            TrainingName = AgendaRow.Field<string>("TrainingName"),
                            Category_Name = AgendaRow.Field<string>("Category_Name"),
                            NominationType = AgendaRow.Field<string>("NominationType"),
                            SessionName = AgendaRow.Field<string>("SessionName"),
                            SessionStartDate = AgendaRow.Field<string>("SessionStartDate"),
                            StartTime = AgendaRow.Field<string>("StartTime"),
                            SessionEndDate = AgendaRow.Field<string>("SessionEndDate"),
                            EndTime = AgendaRow.Field<string>("EndTime"),
                            IsAutoAccepted = AgendaRow.Field<string>("IsAutoAccepted"),
                            IsSelfNominate = AgendaRow.Field<string>("IsSelfNominate"),
                            AvailableSeats = AgendaRow.Field<string>("AvailableSeats"),
                            WaitingSeats = AgendaRow.Field<string>("WaitingSeats"),
                            EquivalentStatus = AgendaRow.Field<string>("EquivalentStatus"),
                            UserConfirmed = AgendaRow.Field<string>("UserConfirmed"),
                            UserStatus = AgendaRow.Field<string>("UserStatus"),
                            ManagerStatus = AgendaRow.Field<string>("ManagerStatus"),
                            AcceptanceRange = AgendaRow.Field<string>("AcceptanceRange"),
                            SelfNominationRange = AgendaRow.Field<string>("SelfNominationRange"),
                            start = AgendaRow.Field<string>("EventStart"),
                            AGENDADATE = AgendaRow.Field<string>("AGENDADATE"),
                            ProviderName = AgendaRow.Field<string>("ProviderName")
                        })
                        .ToList();

                        ListUserAgenda.AddRange(userAgendaList);
                    }

                    // Table 1 holds the manager's view. Unlike the user table, it has no training
                    // ID, timing or user status columns, and it adds IsSendNominate, UserCounts
                    // and SendNominationRange. All of them are read as strings, so NULLs come back
                    // as null rather than throwing.
                    if (Result.Tables.Count > 1 && Result.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsManagerAgendaList> managerAgendaList = Result.Tables[1].AsEnumerable()
                        .Select(ManagerRow => new ClsManagerAgendaList
                        {
                            TrainingBatch_ID = ManagerRow.Field<string>("Ref_TrainingBatch_ID"),
                            BatchID = ManagerRow.Field<string>("BatchID"),
                            TrainingName = ManagerRow.Field<string>("TrainingName"),
                            Category_Name = ManagerRow.Field<string>("Category_Name"),
                            SessionName = ManagerRow.Field<string>("SessionName"),
                            SessionStartDate = ManagerRow.Field<string>("SessionStartDate"),
                            StartTime = ManagerRow.Field<string>("StartTime"),
                            SessionEndDate = ManagerRow.Field<string>("SessionEndDate"),
                            EndTime = ManagerRow.Field<string>("EndTime"),
                            IsSelfNominate = ManagerRow.Field<string>("IsSelfNominate"),
                            IsSendNominate = ManagerRow.Field<string>("IsSendNominate"),
                            AvailableSeats = ManagerRow.Field<string>("AvailableSeats"),
                            WaitingSeats = ManagerRow.Field<string>("WaitingSeats"),
                            UserCounts = ManagerRow.Field<string>("UserCounts"),
                            AcceptanceRange = ManagerRow.Field<string>("AcceptanceRange"),
                            SendNominationRange = ManagerRow.Field<string>("SendNominationRange"),
                            start = ManagerRow.Field<string>("EventStart"),
                            AGENDADATE = ManagerRow.Field<string>("AGENDADATE"),
                            ProviderName = ManagerRow.Field<string>("ProviderName")
                        })
                        .ToList();

                        ListManagerAgenda.AddRange(managerAgendaList);
                    }

                    // Table 2 holds the trainer's view, with feedback settings, trainer status and
                    // the QR code and compilation file paths. Every column is read as string, so
                    // only a missing column or a non-text column type makes this mapping throw.
                    if (Result.Tables.Count > 2 && Result.Tables[2].Rows.Count > 0)
                    {
                        IList<ClsTrainerAgendaList> trainerAgendaList = Result.Tables[2].AsEnumerable()
                        .Select(TrainerRow => new ClsTrainerAgendaList
                        {
                            TrainingBatch_ID = TrainerRow.Field<string>("Ref_TrainingBatch_ID"),
                            Timing_ID = TrainerRow.Field<string>("Timing_ID"),
                            BatchID = TrainerRow.Field<string>("BatchID"),
                            TrainingName = TrainerRow.Field<string>("TrainingName"),
                            Category_Name = TrainerRow.Field<string>("Category_Name"),
                            ProviderName = TrainerRow.Field<string>("ProviderName"),
                            SessionName = TrainerRow.Field<string>("SessionName"),
                            SessionStartDate = TrainerRow.Field<string>("SessionStartDate"),
                            StartTime = TrainerRow.Field<string>("StartTime"),
                            SessionEndDate = TrainerRow.Field<string>("SessionEndDate"),
                            EndTime = TrainerRow.Field<string>("EndTime"),
                            IsFeedBackOn = TrainerRow.Field<string>("IsFeedBackOn"),
                            InitiateFeedbackOn = TrainerRow.Field<string>("InitiateFeedbackOn"),
                            Trainee_FF_ID = TrainerRow.Field<string>("Trainee_FF_ID"),
                            Trainer_Satus = TrainerRow.Field<string>("Trainer_Satus"),
                            AvailableSeats = TrainerRow.Field<string>("AvailableSeats"),
                            AcceptanceRange = TrainerRow.Field<string>("AcceptanceRange"),
                            QrCodeFilePath = TrainerRow.Field<string>("QrCodeFilePath"),
                            CompilationFilePath = TrainerRow.Field<string>("CompilationFilePath"),
                            start = TrainerRow.Field<string>("EventStart"),
                            AGENDADATE = TrainerRow.Field<string>("AGENDADATE")
                        })
                        .ToList();

                        ListTrainerAgenda.AddRange(trainerAgendaList);
                    }

                    // All three lists are attached whenever Result is not null, even when empty.
                    // For example, a user with no manager or trainer rows gets empty
                    // ManagerTraining and TrainerTraining lists, not nulls.
                    AgendaListView.UserTraining = ListUserAgenda;
                    AgendaListView.ManagerTraining = ListManagerAgenda;
                    AgendaListView.TrainerTraining = ListTrainerAgenda;
                }
                // Returned even when the procedure produced no tables, so callers always get an
                // object and never a null.
                return AgendaListView;
            }
            catch (Exception ex)
            {
                // Rethrows whatever was raised while building parameters, running the procedure or
                // mapping rows. The caller sees it when awaiting the task.
                throw ex;
            }
        }

        /// <summary>
        /// Loads calendar events from [API].[GetUserAgendaForCalendar] for one user between
        /// FromDate and ToDate. Up to three result tables are mapped into the same
        /// ClsTrainingCalendar shape, and only one of them ends up in the returned object.
        /// </summary>
        public async Task<ClsAgendaCalendar> GetUserAgendaForCalendar(long DomainID, string UserCode, string UserType, 
                                                                        string AgendaType, string FromDate, string ToDate)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserType", UserType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@AgendaType", AgendaType, DbType.String);
                paramCol.Add(sqlParam);

                // Both range ends are sent as strings with DbType.String, so their format and any
                // parsing are up to the procedure. Nothing here checks that FromDate comes before
                // ToDate.
                sqlParam = new DBParameter("@FromDate", FromDate, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@ToDate", ToDate, DbType.String);
                paramCol.Add(sqlParam);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetUserAgendaForCalendar]",
                                                                paramCol, CommandType.StoredProcedure));

                ClsAgendaCalendar AgendaCalendar = new ClsAgendaCalendar();
                List<ClsTrainingCalendar> ListUserAgenda = new List<ClsTrainingCalendar>();
                List<ClsTrainingCalendar> ListManagerAgenda = new List<ClsTrainingCalendar>();
                List<ClsTrainingCalendar> ListTrainerAgenda = new List<ClsTrainingCalendar>();

                if (Result != null)
                {
                    // Table 0 holds the user's events. Title, Url, EventStart, EventEnd, ClassName
                    // and EventDescription map to the lower-case title, url, start, end, className
                    // and description properties. Every column is read as string, so NULLs are
                    // tolerated.
                    if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        IList<ClsTrainingCalendar> userAgendaList = Result.Tables[0].AsEnumerable()
                       .Select(AgendaRow => new ClsTrainingCalendar
                       {
                           TrainingBatch_ID = AgendaRow.Field<string>("Ref_TrainingBatch_ID"),
                           BatchID = AgendaRow.Field<string>("BatchID"),
                           TrainingName = AgendaRow.Field<string>("TrainingName"),                           
                           SessionName = AgendaRow.Field<string>("SessionName"),                           
                           IsSelfNominate = AgendaRow.Field<string>("IsSelfNominate"),
                           title = AgendaRow.Field<string>("Title"),
                           url = AgendaRow.Field<string>("Url"),
                           start = AgendaRow.Field<string>("EventStart"),
                           end = AgendaRow.Field<string>("EventEnd"),
                           className = AgendaRow.Field<string>("ClassName"),
                           description = AgendaRow.Field<string>("EventDescription"),
                           
                       })
                       .ToList();

                        ListUserAgenda.AddRange(userAgendaList);
                    }

                    // Table 1 holds the manager's events. It has the same columns as table 0 plus
                    // IsSendNominate, so the procedure must return that column whenever this table
                    // has rows.
                    if (Result.Tables.Count > 1 && Result.Tables[1].Rows.Count > 0)
                    {
                        IList<ClsTrainingCalendar> managerAgendaList = Result.Tables[1].AsEnumerable()
                       .Select(ManagerRow => new ClsTrainingCalendar
                       {
                           TrainingBatch_ID = ManagerRow.Field<string>("Ref_TrainingBatch_ID"),
                           BatchID = ManagerRow.Field<string>("BatchID"),
                           TrainingName = ManagerRow.Field<string>("TrainingName"),                           
                           SessionName = ManagerRow.Field<string>("SessionName"),                           
                           IsSelfNominate = ManagerRow.Field<string>("IsSelfNominate"),
                           IsSendNominate = ManagerRow.Field<string>("IsSendNominate"),
                           title = ManagerRow.Field<string>("Title"),
                           url = ManagerRow.Field<string>("Url"),
                           start = ManagerRow.Field<string>("EventStart"),
                           end = ManagerRow.Field<string>("EventEnd"),
                           className = ManagerRow.Field<string>("ClassName"),
                           description = ManagerRow.Field<string>("EventDescription"),
                           
                       })
                       .ToList();

                        ListManagerAgenda.AddRange(managerAgendaList);
                    }

                    // Table 2 holds the trainer's events. It adds Timing_ID and does not read
                    // IsSelfNominate, so that property stays at its default for trainer entries.
                    if (Result.Tables.Count > 2 && Result.Tables[2].Rows.Count > 0)
                    {
                        IList<ClsTrainingCalendar> trainerAgendaList = Result.Tables[2].AsEnumerable()
                       .Select(TrainerRow => new ClsTrainingCalendar
                       {
                           TrainingBatch_ID = TrainerRow.Field<string>("Ref_TrainingBatch_ID"),
                           Timing_ID = TrainerRow.Field<string>("Timing_ID"),
                           BatchID = TrainerRow.Field<string>("BatchID"),
                           TrainingName = TrainerRow.Field<string>("TrainingName"),                           
                           SessionName = TrainerRow.Field<string>("SessionName"),                          
                           title = TrainerRow.Field<string>("Title"),
                           url = TrainerRow.Field<string>("Url"),
                           start = TrainerRow.Field<string>("EventStart"),
                           end = TrainerRow.Field<string>("EventEnd"),
                           className = TrainerRow.Field<string>("ClassName"),
                           description = TrainerRow.Field<string>("EventDescription"),
                           
                       })
                       .ToList();

                        ListTrainerAgenda.AddRange(trainerAgendaList);
                    }

                    // Training is assigned up to three times, and the last non-empty list wins, so
                    // trainer rows take priority over manager rows, which take priority over user
                    // rows. For example, with 3 user rows, 0 manager rows and 2 trainer rows,
                    // Training holds the 2 trainer events and the user events are not returned.
                    if(ListUserAgenda.Count > 0)
                    {
                        AgendaCalendar.Training = ListUserAgenda;
                    }
                    if (ListManagerAgenda.Count > 0)
                    {
                        AgendaCalendar.Training = ListManagerAgenda;
                    }
                    if (ListTrainerAgenda.Count > 0)
                    {
                        AgendaCalendar.Training = ListTrainerAgenda;
                    }
                }
                // When all three lists are empty, or Result is null, Training is never assigned
                // and keeps the default from ClsAgendaCalendar.
                return AgendaCalendar;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads everything shown for one training batch from [dbo].[GetUserAgendaDetails]. That
        /// covers batch details, trainers, sessions, pre and post assessments, pre and post
        /// e-learning, documents, participants and competencies, read from tables 0 to 9 in that
        /// order. UserType is passed to the procedure and also comes back per row in table 0.
        /// </summary>
        public async Task<ClsUserAgendaDetails> GetUserAgendaDetails(long DomainID, string UserCode, long TrainingBatch_ID, string UserType)
        {
            try
            {
                // Four inputs identify the batch and the viewer. The procedure alone decides what
                // each UserType value may see.
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserType", UserType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetUserAgendaDetails]",
                                                                paramCol, CommandType.StoredProcedure));

                // One list per result table is created up front, so any table the procedure does
                // not return is attached as an empty list rather than null.
                ClsUserAgendaDetails AgendaDetails = new ClsUserAgendaDetails();
                List<ClsTrainingBatchDetail> ListTrainingBatchDetail = new List<ClsTrainingBatchDetail>();
                List<ClsTrainer> ListTrainer = new List<ClsTrainer>();
                List<ClsSession> ListSession = new List<ClsSession>();
                List<ClsPreAssess> ListPreAssess = new List<ClsPreAssess>();
                List<ClsPostAssess> ListPostAssess = new List<ClsPostAssess>();
                List<ClsPreElearn> ListPreElearn = new List<ClsPreElearn>();
                List<ClsPostElearn> ListPostElearn = new List<ClsPostElearn>();
                List<ClsDocument> ListDocument = new List<ClsDocument>();
                List<ClsParticipantsForAttendance> ListParticipantsForAttendance = new List<ClsParticipantsForAttendance>();
                List<ClsTrainingCompetencyProficiency> ListTrainingCompetencyProficiency = new List<ClsTrainingCompetencyProficiency>();
                
                // If Result is null, none of the ten lists is attached, and the returned object
                // keeps the defaults from ClsUserAgendaDetails.
                if (Result != null)
                {
                    if (Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                    {
                        // The long, int and bool columns here, such as Ref_TrainingBatch_ID,
                        // UserCounts, Ref_TraineeFeedBack_ID, the FeedBackOn flags and the
                        // nomination flags, are read as non-nullable types. A NULL in any of them
                        // throws and fails the whole call.
                        IList<ClsTrainingBatchDetail> trainingBatchDetail = Result.Tables[0].AsEnumerable()
                       .Select(AgendaRow => new ClsTrainingBatchDetail
                       {
                           TrainingBatch_ID = AgendaRow.Field<long>("Ref_TrainingBatch_ID"),
                           BatchID = AgendaRow.Field<string>("BatchID"),
                           BatchStatus = AgendaRow.Field<string>("BatchStatus"),
                           CategoryName = AgendaRow.Field<string>("Category_Name"),
                           TrainingName = AgendaRow.Field<string>("TrainingName"),
                           Language = AgendaRow.Field<string>("Language"),
                           Level = AgendaRow.Field<string>("Level_Name"),
                           UserCode = AgendaRow.Field<string>("User_Code"),
                           UserName = AgendaRow.Field<string>("UserName"),
                           UserStatus = AgendaRow.Field<string>("UserStatus"),
                           ManagerStatus = AgendaRow.Field<string>("ManagerStatus"),
                           TrainerStatus = AgendaRow.Field<string>("TrainerStatus"),
                           UserType = AgendaRow.Field<string>("UserType"),
                           UserCounts = AgendaRow.Field<int>("UserCounts"),
                           Ref_TraineeFeedBack_ID = AgendaRow.Field<long>("Ref_TraineeFeedBack_ID"),
                           FeedBackStatus = AgendaRow.Field<string>("FeedBackStatus"),
                           FeedBackAvailableOn = AgendaRow.Field<string>("FeedBackAvailableOn"),
                           InitiateFeedbackOn = AgendaRow.Field<string>("InitiateFeedbackOn"),
                           FeedBackOnSession = AgendaRow.Field<bool>("FeedBackOnSession"),
                           FeedBackOnVenue = AgendaRow.Field<bool>("FeedBackOnVenue"),
                           FeedBackOnTrainer = AgendaRow.Field<bool>("FeedBackOnTrainer"),
                           NominationType = AgendaRow.Field<string>("NominationType"),
                           NominatedBy = AgendaRow.Field<string>("NominatedBy"),
                           Capacity = AgendaRow.Field<string>("Capacity"),
                           SeatStatus = AgendaRow.Field<string>("SeatStatus"),
                           AvailableSeat = AgendaRow.Field<string>("AvailableSeat"),
                           NoOfWaitingSeats = AgendaRow.Field<string>("NoOfWaitingSeats"),
                           Confirmed = AgendaRow.Field<string>("Confirmed"),
                           Attended = AgendaRow.Field<string>("Attended"),
                           IsCertificate = AgendaRow.Field<string>("IsCertificate"),
                           SelfNomination = AgendaRow.Field<bool>("IsSelfNominate"),
                           SendNomination = AgendaRow.Field<bool>("IsSendNominate"),
                           IsAutoAccepted = AgendaRow.Field<bool>("IsAutoAccepted"),
                           AcceptanceRange = AgendaRow.Field<string>("AcceptanceRange"),
                           SelfNominationRange = AgendaRow.Field<string>("SelfNominationRange"),
                           SendNominationRange = AgendaRow.Field<string>("SendNominationRange"),
                           SelfNominationStartDate = AgendaRow.Field<string>("SelfNominationStartDate"),
                           SelfNominationEndDate = AgendaRow.Field<string>("SelfNominationEndDate"),
                           SendNominationStartDate = AgendaRow.Field<string>("SendNominationStartDate"),
                           SendNominationEndDate = AgendaRow.Field<string>("SendNominationEndDate"),
                           AcceptanceRangeStartDate = AgendaRow.Field<string>("AcceptanceRangeStartDate"),
                           AcceptanceRangeEndDate = AgendaRow.Field<string>("AcceptanceRangeEndDate"),
                           WaitingListRejectionDate = AgendaRow.Field<string>("WaitingListRejectionDate"),
                           TrainingClosureDate = AgendaRow.Field<string>("TrainingClosureDate"),
                           ManDay = AgendaRow.Field<string>("ManDay"),
                           ManHours = AgendaRow.Field<string>("ManHours"),
                           Agenda = AgendaRow.Field<string>("Agenda"),
                           Objective = AgendaRow.Field<string>("Objective"),
                           Prerquisites = AgendaRow.Field<string>("Prerquisites"),
                           TrainingEquipment = AgendaRow.Field<string>("TrainingEquipment"),
                           Travel = AgendaRow.Field<string>("Travel"),
                           Hotel = AgendaRow.Field<string>("Hotel"),
                           Other = AgendaRow.Field<string>("Other"),
                           HotelNeeded = AgendaRow.Field<string>("HotelNeeded"),
                           OrganiserName = AgendaRow.Field<string>("OrganiserName"),
                           OrganiserEmail = AgendaRow.Field<string>("OrganiserEmail"),
                           OrganiserPhone = AgendaRow.Field<string>("OrganiserPhone"),
                           UserRejectionReason = AgendaRow.Field<string>("UserRejectionReason"),
                           ManagerRejectionReason = AgendaRow.Field<string>("ManagerRejectionReason"),
                           LearningPath = AgendaRow.Field<string>("LearningPath")
                       })
                       .ToList();

                        ListTrainingBatchDetail.AddRange(trainingBatchDetail);
                    }

                    if (Result.Tables.Count > 1 && Result.Tables[1].Rows.Count > 0)
                    {
                        // Table 1 holds the trainers. Ref_TBTiming_ID, Ref_User_ID and
                        // Ref_Trainer_ID are read as long, so a NULL in any of them, for example a
                        // trainer not tied to a session, throws and fails the whole call.
                        IList<ClsTrainer> trainer = Result.Tables[1].AsEnumerable()
                       .Select(TrainerRow => new ClsTrainer
                       {
                           TimingID = TrainerRow.Field<long>("Ref_TBTiming_ID"),
                           Ref_User_ID = TrainerRow.Field<long>("Ref_User_ID"),
                           TrainerID = TrainerRow.Field<long>("Ref_Trainer_ID"),
                           Name = TrainerRow.Field<string>("Name"),
                           Type = TrainerRow.Field<string>("Type"),
                           SessionName = TrainerRow.Field<string>("SessionName"),
                           Status = TrainerRow.Field<string>("Status"),
                           QrCodeFilePath = TrainerRow.Field<string>("QrCodeFilePath"),
                       })
                       .ToList();

                        ListTrainer.AddRange(trainer);
                    }

                    if (Result.Tables.Count > 2 && Result.Tables[2].Rows.Count > 0)
                    {
                        // Table 2 holds the sessions. TimingID and Ref_VenueDetail_ID are
                        // non-nullable longs, so every session row needs a venue detail ID.
                        // VenueDetails is filled from the VenueName column, while Venue comes from
                        // the Venue column.
                        IList<ClsSession> session = Result.Tables[2].AsEnumerable()
                       .Select(SessionRow => new ClsSession
                       {
                           TimingID = SessionRow.Field<long>("TimingID"),
                           VenueID = SessionRow.Field<long>("Ref_VenueDetail_ID"),
                           Name = SessionRow.Field<string>("Name"),                           
                           ProviderName = SessionRow.Field<string>("ProviderName"),
                           StartDate = SessionRow.Field<string>("StartDate"),
                           StartTime = SessionRow.Field<string>("StartTime"),
                           EndDate = SessionRow.Field<string>("EndDate"),
                           EndTime = SessionRow.Field<string>("EndTime"),
                           Venue = SessionRow.Field<string>("Venue"),
                           VenueDetails = SessionRow.Field<string>("VenueName"),
                           Address = SessionRow.Field<string>("Address"),
                           UserAttendance = SessionRow.Field<string>("UserAttendance"),
                           ModeratorPassword = SessionRow.Field<string>("ModeratorPassword"),
                           AttendeePassword = SessionRow.Field<string>("AttendeePassword"),
                           IsRecording = SessionRow.Field<string>("IsRecording"),
                           recordingAvailableForUser = SessionRow.Field<string>("RecordingAvailableForUser"),
                           Extra = SessionRow.Field<string>("Extra"),
                       })
                       .ToList();

                        ListSession.AddRange(session);
                    }

                    if (Result.Tables.Count > 3 && Result.Tables[3].Rows.Count > 0)
                    {
                        // Table 3 holds pre-assessments. The database columns AssesmentID,
                        // AssesmentName and AssesmentStatus map to ID, Name and Status.
                        // AssesmentID, TopicID and TimingID must all be non-NULL.
                        IList<ClsPreAssess> preAssess = Result.Tables[3].AsEnumerable()
                       .Select(PreAssessRow => new ClsPreAssess
                       {                           
                           ID = PreAssessRow.Field<long>("AssesmentID"),
                           TopicID = PreAssessRow.Field<long>("TopicID"),
                           TimingID = PreAssessRow.Field<long>("TimingID"),
                           Name = PreAssessRow.Field<string>("AssesmentName"),
                           ExpiryDate = PreAssessRow.Field<string>("ExpiryDate"),
                           Status = PreAssessRow.Field<string>("AssesmentStatus"),
                           Availibility = PreAssessRow.Field<string>("Availibility"),                           
                           Score = PreAssessRow.Field<string>("Score"),                           
                       })
                       .ToList();

                        ListPreAssess.AddRange(preAssess);
                    }

                    if (Result.Tables.Count > 4 && Result.Tables[4].Rows.Count > 0)
                    {
                        // Table 4 holds post-assessments, with the same columns and NULL rules as
                        // table 3 but mapped into ClsPostAssess.
                        IList<ClsPostAssess> postAssess = Result.Tables[4].AsEnumerable()
                       .Select(PostAssessRow => new ClsPostAssess
                       {
                           ID = PostAssessRow.Field<long>("AssesmentID"),
                           TopicID = PostAssessRow.Field<long>("TopicID"),
                           TimingID = PostAssessRow.Field<long>("TimingID"),
                           Name = PostAssessRow.Field<string>("AssesmentName"),
                           ExpiryDate = PostAssessRow.Field<string>("ExpiryDate"),
                           Availibility = PostAssessRow.Field<string>("Availibility"),
                           Status = PostAssessRow.Field<string>("AssesmentStatus"),
                           Score = PostAssessRow.Field<string>("Score"),
                       })
                       .ToList();

                        ListPostAssess.AddRange(postAssess);
                    }

                    if (Result.Tables.Count > 5 && Result.Tables[5].Rows.Count > 0)
                    {
                        // Table 5 holds pre e-learning items. Every column is read as string,
                        // including isAcctive, so NULLs become null and only a missing or non-text
                        // column throws.
                        IList<ClsPreElearn> preElearn = Result.Tables[5].AsEnumerable()
                       .Select(PreElearnRow => new ClsPreElearn
                       {
                           Name = PreElearnRow.Field<string>("Name"),
                           ExpiryDate = PreElearnRow.Field<string>("ExpiryDate"),
                           Score = PreElearnRow.Field<string>("Score"),
                           Status = PreElearnRow.Field<string>("Status"),
                           isAcctive = PreElearnRow.Field<string>("isAcctive"),
                           Url = PreElearnRow.Field<string>("Url"),
                       })
                       .ToList();

                        ListPreElearn.AddRange(preElearn);
                    }

                    if (Result.Tables.Count > 6 && Result.Tables[6].Rows.Count > 0)
                    {
                        // Table 6 holds post e-learning items, with the same columns as table 5.
                        IList<ClsPostElearn> postElearn = Result.Tables[6].AsEnumerable()
                       .Select(PostElearnRow => new ClsPostElearn
                       {
                           Name = PostElearnRow.Field<string>("Name"),
                           ExpiryDate = PostElearnRow.Field<string>("ExpiryDate"),
                           Score = PostElearnRow.Field<string>("Score"),
                           Status = PostElearnRow.Field<string>("Status"),
                           isAcctive = PostElearnRow.Field<string>("isAcctive"),
                           Url = PostElearnRow.Field<string>("Url"),
                       })
                       .ToList();

                        ListPostElearn.AddRange(postElearn);
                    }

                    if (Result.Tables.Count > 7 && Result.Tables[7].Rows.Count > 0)
                    {
                        // Table 7 holds the documents. Ref_Document_ID and
                        // Ref_DocumentVersionLog_ID are read as long and IsDownloaded as int.
                        // Field<T> unboxes without converting, so IsDownloaded must arrive as a
                        // 32-bit integer: a bit or bigint column throws InvalidCastException, and
                        // so does a NULL.
                        IList<ClsDocument> document = Result.Tables[7].AsEnumerable()
                       .Select(DocumentRow => new ClsDocument
                       {
                           DocumentID = DocumentRow.Field<long>("Ref_Document_ID"),
                           DocumentVersionID = DocumentRow.Field<long>("Ref_DocumentVersionLog_ID"),
                           Name = DocumentRow.Field<string>("Name"),
                           Size = DocumentRow.Field<string>("Size"),
                           Url = DocumentRow.Field<string>("Url"),
                           Type = DocumentRow.Field<string>("Type"),
                           IsDownloaded = DocumentRow.Field<int>("IsDownloaded"),
                           UserOrTrainer = DocumentRow.Field<string>("UserOrTrainer"),
                           Doctype = DocumentRow.Field<string>("DocType"),
                       })
                       .ToList();

                        ListDocument.AddRange(document);
                    }

                    if (Result.Tables.Count > 8 && Result.Tables[8].Rows.Count > 0)
                    {
                        // Table 8 holds the batch participants, keyed by the non-nullable
                        // Ref_User_ID. Only name and the two statuses are read here, while
                        // GetParticipantsForAttendance returns a fuller per-session version.
                        IList<ClsParticipantsForAttendance> participantsForAttendance = Result.Tables[8].AsEnumerable()
                       .Select(Attendance => new ClsParticipantsForAttendance
                       {
                           userID = Attendance.Field<long>("Ref_User_ID"),
                           userName = Attendance.Field<string>("UserName"),
                           userStatus = Attendance.Field<string>("UserStatus"),
                           managerStatus = Attendance.Field<string>("ManagerStatus"),
                       })
                       .ToList();

                        ListParticipantsForAttendance.AddRange(participantsForAttendance);
                    }

                    if (Result.Tables.Count > 9 && Result.Tables[9].Rows.Count > 0)
                    {
                        // Table 9 holds competency and proficiency pairs. All four columns are
                        // read as strings, including Color, which is passed through as returned.
                        IList<ClsTrainingCompetencyProficiency> trainingCompetencyProficiency = Result.Tables[9].AsEnumerable()
                       .Select(row => new ClsTrainingCompetencyProficiency
                       {
                           CompetencyType = row.Field<string>("Competency_Type"),
                           CompetencyName = row.Field<string>("Competency_Name"),
                           ProficiencyName = row.Field<string>("Proficiency_Name"),
                           Color = row.Field<string>("Color"),
                       })
                       .ToList();

                        ListTrainingCompetencyProficiency.AddRange(trainingCompetencyProficiency);
                    }

                    // All ten lists are attached together once Result is known to be non-null,
                    // whatever each table held.
                    AgendaDetails.TrainingBatchDetail = ListTrainingBatchDetail;
                    AgendaDetails.Trainer = ListTrainer;
                    AgendaDetails.Session = ListSession;
                    AgendaDetails.PreAssess = ListPreAssess;
                    AgendaDetails.PostAssess = ListPostAssess;
                    AgendaDetails.PreElearn = ListPreElearn;
                    AgendaDetails.PostElearn = ListPostElearn;
                    AgendaDetails.Document = ListDocument;
                    AgendaDetails.Participants = ListParticipantsForAttendance;
                    AgendaDetails.Competency = ListTrainingCompetencyProficiency;
                }
                return AgendaDetails;
            }
            catch (Exception ex)
            {
                // Rethrows any failure from the ten mappings. One bad row in any table means the
                // caller gets no details at all.
                throw ex;
            }
        }

        /// <summary>
        /// Records attendance from a scanned QR code through [dbo].[MarkAttendanceUsingQRCode] and
        /// returns its scalar as a string. Unlike most methods here, there is no try/catch, so
        /// failures reach the awaiting caller directly. A null ObjCode throws on the first property
        /// read, and the exception is carried by the returned task.
        /// </summary>
        public async Task<string> MarkAttendanceUsingQRCode(string UserCode, QRCode ObjCode)
        {
            DBParameterCollection paramCol = new DBParameterCollection();
            DBParameter sqlParam = new DBParameter("@Ref_Domain_ID", ObjCode.RefDomainID, DbType.Int64, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@Ref_User_ID", ObjCode.RefUserId, DbType.Int64, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@BatchID", ObjCode.Batch_ID, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@QRCodeID", ObjCode.QRID, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            // Latitude and Longitude are sent as strings, so any validation of the coordinates is
            // left to the procedure.
            sqlParam = new DBParameter("@Latitude", ObjCode.Latitude, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@Longitude", ObjCode.Longitude, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            // Unique_ID is bound as DbType.Guid, which lines up with a uniqueidentifier parameter.
            // GetTrainingSessions reads the UniqueID column back as a string.
            sqlParam = new DBParameter("@UniqueID", ObjCode.Unique_ID, DbType.Guid, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@IMEINO", ObjCode.IMEI_NO, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            // The caller's UserCode is sent alongside ObjCode.RefUserId. Both reach the procedure,
            // and this method does not check that they belong to the same user.
            sqlParam = new DBParameter("@UserCode", UserCode, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);


            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
            // Convert.ToString maps a null or DBNull scalar to an empty string, so a procedure
            // that returns no value gives the caller an empty string rather than null.
            return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[MarkAttendanceUsingQRCode]", paramCol, CommandType.StoredProcedure)));
        }

        /// <summary>
        /// Applies one Action to one nomination through [dbo].[AcceptRejectCancelTraining]. It
        /// sends no user code, so who may act is decided only by the procedure and by whatever the
        /// caller checks beforehand. A null ObjObject throws on the first property read, and the
        /// exception is carried by the returned task.
        /// </summary>
        public async Task<string> AcceptRejectCancelTraining(ClsAcceptRejectCancel ObjObject)
        {
            DBParameterCollection paramCol = new DBParameterCollection();
            DBParameter sqlParam = new DBParameter("@NominationID", ObjObject.NominationID, DbType.Int64, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@UserType", ObjObject.UserType, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@RejectionReason", ObjObject.RejectionReason, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            sqlParam = new DBParameter("@Action", ObjObject.Action, DbType.String, ParameterDirection.Input);
            paramCol.Add(sqlParam);

            MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
            return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[AcceptRejectCancelTraining]", paramCol, CommandType.StoredProcedure)));
        }

        /// <summary>
        /// Lists the users available for nominating into a batch, for the given NominationType,
        /// from [API].[TMS_GetUserForTrainingNomination]. It returns an empty list when the
        /// procedure yields no table or no rows.
        /// </summary>
        public async Task<List<ClsTrainingNomination>> GetUserForTrainingNomination(long DomainID, string UserCode, long TrainingBatch_ID, string NominationType)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@NominationType", NominationType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // ExecuteDataTable is used because the procedure returns a single result set. Any
                // later tables would not be read.
                DataTable result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[TMS_GetUserForTrainingNomination]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsTrainingNomination> response = new List<ClsTrainingNomination>();
                if (result != null)
                {
                    if (result.Rows.Count > 0)
                    {
                        // Ref_User_ID must be non-NULL. SeatAvailabillity and Confirmed are read
                        // as strings, so the procedure must return them as text.
                        IList<ClsTrainingNomination> data = result.AsEnumerable()
                        .Select(row => new ClsTrainingNomination
                        {
                            userID = row.Field<long>("Ref_User_ID"),
                            userName = row.Field<string>("UserName"),
                            userStatus = row.Field<string>("UserStatus"),
                            managerStatus = row.Field<string>("ManagerStatus"),
                            seatAvailabillity = row.Field<string>("SeatAvailabillity"),
                            confirmed = row.Field<string>("Confirmed"),
                        })
                        .ToList();

                        response.AddRange(data);
                    }
                }
                return response;
            }
            catch
            {
                // The bare throw passes the original exception up unchanged.
                throw;
            }
        }

        /// <summary>
        /// Accepts, rejects or cancels nominations in one batch through
        /// [API].[TMS_AcceptRejectCancelBatch] and returns one ClsResponseInfo per row the
        /// procedure sends back. An empty list means the procedure returned no rows.
        /// </summary>
        public async Task<List<ClsResponseInfo>> AcceptRejectCancelBatch(string UserCode, ClsAcceptReject objAcceptReject)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", objAcceptReject.domainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", objAcceptReject.trainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@ActionBy", objAcceptReject.actionBy, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@Action", objAcceptReject.action, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@NominationType", objAcceptReject.nominationType, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@Reservation", objAcceptReject.reservation, DbType.String);
                paramCol.Add(sqlParam);

                // All affected users go in one string parameter, and the procedure decides how it
                // is split. Nothing here checks it for empty or null.
                sqlParam = new DBParameter("@NominatedUsers_ID", objAcceptReject.nominatedUsers_ID, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@Reason", objAcceptReject.reason, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[TMS_AcceptRejectCancelBatch]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsResponseInfo> response = new List<ClsResponseInfo>();
                if (result != null)
                {
                    if (result.Rows.Count > 0)
                    {
                        // message comes from the Response column, while operationId is the same
                        // fixed text for every row. For example, two returned rows give two
                        // entries with different messages and the same operationId.
                        IList<ClsResponseInfo> data = result.AsEnumerable()
                        .Select(row => new ClsResponseInfo
                        {
                            message = row.Field<string>("Response"),
                            operationId = "Accept Reject Cancel",

                        })
                        .ToList();

                        response.AddRange(data);
                    }
                }
                return response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists a batch's participants with their statuses, plus the batch status and seat
        /// figures, from [API].[TMS_GetParticipantsList].
        /// </summary>
        public async Task<List<ClsParticipantsList>> GetParticipantsList(long DomainID, string UserCode, long TrainingBatch_ID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[TMS_GetParticipantsList]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsParticipantsList> response = new List<ClsParticipantsList>();
                if (result != null)
                {
                    if (result.Rows.Count > 0)
                    {
                        // Each row repeats batchStatus, availableSeats and waitingSeats, so every
                        // participant carries the batch-level figures as the procedure returned
                        // them. Only Ref_User_ID is non-nullable.
                        IList<ClsParticipantsList> data = result.AsEnumerable()
                        .Select(row => new ClsParticipantsList
                        {
                            userID = row.Field<long>("Ref_User_ID"),
                            userName = row.Field<string>("UserName"),
                            userStatus = row.Field<string>("UserStatus"),
                            managerStatus = row.Field<string>("ManagerStatus"),
                            userConfirmed = row.Field<string>("UserConfirmed"),
                            batchStatus = row.Field<string>("BatchStatus"),
                            availableSeats= row.Field<string>("AvailableSeats"),
                            waitingSeats = row.Field<string>("WaitingSeats")
                        })
                        .ToList();

                        response.AddRange(data);
                    }
                }
                return response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one entry per session of a batch, each carrying its participants' attendance and
        /// feedback, from the two tables of [API].[TMS_GetParticipantsForAttendance].
        /// </summary>
        public async Task<List<ClsAttendances>> GetParticipantsForAttendance(long DomainID, string UserCode, long TrainingBatch_ID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[TMS_GetParticipantsForAttendance]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsAttendances> Response = new List<ClsAttendances>();
                // Only the table count is checked, not the row count. When table 0 has no rows,
                // the mapping below yields an empty list without touching table 1.
                if (Result != null && Result.Tables.Count>0)
                {
                        // Table 0 lists the sessions and table 1 the attendance rows. For each
                        // session, table 1 is scanned for rows with the same Ref_TBTiming_ID.
                        // Table 1 is therefore read once per session and must exist whenever table
                        // 0 has rows. For example, sessions 11 and 12 with rows (11, A), (12, B)
                        // and (11, C) give session 11 A and C and session 12 B. Rows matching no
                        // session are dropped, and a session with no matches gets an empty list.
                        IList<ClsAttendances> data = Result.Tables[0].AsEnumerable()
                        .Select(SessionRow => new ClsAttendances
                        {
                            Name = SessionRow.Field<string>("Name"),
                            timing_ID = SessionRow.Field<long>("Ref_TBTiming_ID"),
                            StartDate = SessionRow.Field<string>("StartDate"),
                            StartTime = SessionRow.Field<string>("StartTime"),
                            EndDate = SessionRow.Field<string>("EndDate"),
                            EndTime = SessionRow.Field<string>("EndTime"),
                            attendances = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_TBTiming_ID") == SessionRow.Field<long>("Ref_TBTiming_ID")).Select(Attendance => new ClsParticipantsForAttendance
                            {
                                userID = Attendance.Field<long>("Ref_User_ID"),
                                timing_ID = Attendance.Field<long>("Ref_TBTiming_ID"),
                                userName = Attendance.Field<string>("UserName"),
                                userStatus = Attendance.Field<string>("UserStatus"),
                                managerStatus = Attendance.Field<string>("ManagerStatus"),
                                userAttendance = Attendance.Field<string>("UserAttendance"),
                                trainerFeedback = Attendance.Field<string>("TrainerFeedback"),
                                userFeedback = Attendance.Field<string>("UserFeedback"),
                                userCode = Attendance.Field<string>("User_Code"),
                            })
                            .ToList()
                        })
                        .ToList();

                        // The sessions are added in the order table 0 returned them, and each
                        // session's attendance list keeps table 1's order.
                        Response.AddRange(data);
                }
                return Response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves attendance for one session through [API].[SetUserAttendance] and returns each
        /// response row with its message and Operation text.
        /// </summary>
        public async Task<List<ClsResponseInfo>> SetUserAttendance(string UserCode, ClsAttendanceMark objAttendance)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", objAttendance.domainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", objAttendance.trainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@Timing_ID", objAttendance.timing_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                // All participants for the session go in one string, in whatever format the
                // procedure parses. Timing_ID picks the session within the batch.
                sqlParam = new DBParameter("@Participants", objAttendance.participants, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[SetUserAttendance]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsResponseInfo> response = new List<ClsResponseInfo>();
                if (result != null)
                {
                    if (result.Rows.Count > 0)
                    {
                        // Both Response and Operation are read as strings. Unlike
                        // AcceptRejectCancelBatch, the operation label comes from the procedure
                        // rather than from a fixed value.
                        IList<ClsResponseInfo> data = result.AsEnumerable()
                        .Select(row => new ClsResponseInfo
                        {
                            message = row.Field<string>("Response"),
                            Operation = row.Field<string>("Operation"),

                        })
                        .ToList();

                        response.AddRange(data);
                    }
                }
                return response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Triggers feedback for a batch through [API].[ActivateUserFeedBack] and returns the
        /// procedure's response rows. The parameters are added in a different order from the other
        /// methods, but each one is still bound by its name.
        /// </summary>
        public async Task<List<ClsResponseInfo>> ActivateUserFeedBack(string UserCode, long TrainingBatch_ID, long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataTable result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActivateUserFeedBack]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsResponseInfo> response = new List<ClsResponseInfo>();
                if (result != null)
                {
                    if (result.Rows.Count > 0)
                    {
                        // Only message is set, so every other ClsResponseInfo property keeps its
                        // default for these results.
                        IList<ClsResponseInfo> data = result.AsEnumerable()
                        .Select(row => new ClsResponseInfo
                        {
                            message = row.Field<string>("Response")
                        })
                        .ToList();

                        response.AddRange(data);
                    }
                }
                return response;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists the sessions of a batch, each with that batch's trainers, from the two tables of
        /// [API].[GetTrainingSessions].
        /// </summary>
        public async Task<List<ClsTrainingSessions>> GetTrainingSessions(long DomainID, string UserCode, long TrainingBatch_ID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter sqlParam = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@TrainingBatch_ID", TrainingBatch_ID, DbType.Int64);
                paramCol.Add(sqlParam);

                sqlParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(sqlParam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTrainingSessions]",
                                                                paramCol, CommandType.StoredProcedure));

                List<ClsTrainingSessions> Response = new List<ClsTrainingSessions>();
                // As in GetParticipantsForAttendance, only the table count is checked. Table 1 is
                // read inside the mapping and must exist whenever table 0 has rows.
                if (Result != null && Result.Tables.Count>0)
                {
                    // Trainers are matched by Ref_TrainingBatch_ID, not by session, so every
                    // session of a batch gets the same trainer list. For example, two sessions of
                    // batch 5 with trainers X and Y each list X and Y. QRCodePerSession must be a
                    // non-NULL 32-bit integer, and UniqueID must come back as text, because
                    // Field<string> does not convert a uniqueidentifier.
                    IList<ClsTrainingSessions> data = Result.Tables[0].AsEnumerable()
                                                     .Select(row => new ClsTrainingSessions
                                                     {
                                                         trainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                                         batchID = row.Field<string>("BatchID"),
                                                         timingID = row.Field<long>("Ref_TBTiming_ID"),
                                                         trainingName = row.Field<string>("TrainingName"),
                                                         sessionName = row.Field<string>("SessionName"),
                                                         startDate = row.Field<string>("SessionStartDate"),
                                                         startTime = row.Field<string>("StartTime"),
                                                         endDate = row.Field<string>("SessionEndDate"),
                                                         endTime = row.Field<string>("EndTime"),
                                                         QRCodePerSession = row.Field<int>("QRCodePerSession"),
                                                         Unique_ID = row.Field<string>("UniqueID"),
                                                         trainerName = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(Trainer => new ClsTrainerName
                                                         {
                                                             trainerName = Trainer.Field<string>("TrainerName"),
                                                             trainerType = Trainer.Field<string>("TrainerType"),
                                                         })
                                                         .ToList()
                                                     })
                                                     .ToList();

                    Response.AddRange(data);
                }
                return Response;
            }
            catch (Exception ex)
            {
                // Rethrows any failure from the procedure call or the two-table mapping to the
                // awaiting caller.
                throw ex;
            }
        }
        /// <summary>
        /// Releases nothing, because the class owns no resources beyond the configuration
        /// reference. Wrapping an instance in a using block is allowed but has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
