/*
 * Exercises the learner side of the training data access layer against queued stored-procedure
 * answers. Each test queues result sets for a procedure name, calls one layer method, then checks
 * two things: the objects the method maps from those rows, and the parameters recorded for that
 * procedure. The column lists below give the row shapes that several tests share. A column written
 * as "Name:type" carries a typed value, and the others hold whatever the test fills in. Every test
 * queues fresh answers before each call, and the calendar cases rely on the order of the queued
 * sets to decide which rows are shown.
 */
using Galravia.API.DataAccessLayer.Training;
using Galravia.API.Entity.Training;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// The learner's side of classroom training: requests, agenda, attendance, nominations, feedback and sessions.
    /// </summary>
    public class LearnerTrainingTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own layer
        /// object.
        /// </summary>
        private readonly TrainingDataAccessLayer dal = Create<TrainingDataAccessLayer>();

        /// <summary>
        /// Ref_Training_ID is typed bigint so that the 7L placed in it by the agenda test comes
        /// back as the long TrainingID 7L.
        /// </summary>
        private const string UserAgenda = "Ref_Training_ID:bigint, Ref_TrainingBatch_ID, Timing_ID, BatchID, TrainingName, Category_Name, NominationType, SessionName, SessionStartDate, StartTime, SessionEndDate, EndTime, IsAutoAccepted, IsSelfNominate, AvailableSeats, WaitingSeats, EquivalentStatus, UserConfirmed, UserStatus, ManagerStatus, AcceptanceRange, SelfNominationRange, EventStart, AGENDADATE, ProviderName";
        /// <summary>
        /// UserCounts is untyped here, and the agenda test both supplies and expects it as the
        /// string "4".
        /// </summary>
        private const string ManagerAgenda = "Ref_TrainingBatch_ID, BatchID, TrainingName, Category_Name, SessionName, SessionStartDate, StartTime, SessionEndDate, EndTime, IsSelfNominate, IsSendNominate, AvailableSeats, WaitingSeats, UserCounts, AcceptanceRange, SendNominationRange, EventStart, AGENDADATE, ProviderName";
        private const string TrainerAgenda = "Ref_TrainingBatch_ID, Timing_ID, BatchID, TrainingName, Category_Name, ProviderName, SessionName, SessionStartDate, StartTime, SessionEndDate, EndTime, IsFeedBackOn, InitiateFeedbackOn, Trainee_FF_ID, Trainer_Satus, AvailableSeats, AcceptanceRange, QrCodeFilePath, CompilationFilePath, EventStart, AGENDADATE";
        private const string Calendar = "Ref_TrainingBatch_ID, Timing_ID, BatchID, TrainingName, SessionName, IsSelfNominate, IsSendNominate, Title, Url, EventStart, EventEnd, ClassName, EventDescription";
        /// <summary>
        /// Here UserCounts is an int and the feedback flags are bits, unlike the manager agenda, so
        /// the details test expects UserCounts as the integer 12.
        /// </summary>
        private const string BatchDetail = "Ref_TrainingBatch_ID:bigint, BatchID, BatchStatus, Category_Name, TrainingName, Language, Level_Name, User_Code, UserName, UserStatus, ManagerStatus, TrainerStatus, UserType, UserCounts:int, Ref_TraineeFeedBack_ID:bigint, FeedBackStatus, FeedBackAvailableOn, InitiateFeedbackOn, FeedBackOnSession:bit, FeedBackOnVenue:bit, FeedBackOnTrainer:bit, NominationType, NominatedBy, Capacity, SeatStatus, AvailableSeat, NoOfWaitingSeats, Confirmed, Attended, IsCertificate, IsSelfNominate:bit, IsSendNominate:bit, IsAutoAccepted:bit, AcceptanceRange, SelfNominationRange, SendNominationRange, SelfNominationStartDate, SelfNominationEndDate, SendNominationStartDate, SendNominationEndDate, AcceptanceRangeStartDate, AcceptanceRangeEndDate, WaitingListRejectionDate, TrainingClosureDate, ManDay, ManHours, Agenda, Objective, Prerquisites, TrainingEquipment, Travel, Hotel, Other, HotelNeeded, OrganiserName, OrganiserEmail, OrganiserPhone, UserRejectionReason, ManagerRejectionReason, LearningPath";
        /// <summary>
        /// Assess and Elearn each shape two result sets of the details call, pre and post. Only the
        /// position of a set tells the pair apart.
        /// </summary>
        private const string Assess = "AssesmentID:bigint, TopicID:bigint, TimingID:bigint, AssesmentName, ExpiryDate, AssesmentStatus, Availibility, Score";
        private const string Elearn = "Name, ExpiryDate, Score, Status, isAcctive, Url";
        /// <summary>
        /// Each attendance row carries Ref_TBTiming_ID, which the attendance test uses to check
        /// that rows land under the session with the same timing.
        /// </summary>
        private const string Attendance = "Ref_User_ID:bigint, Ref_TBTiming_ID:bigint, UserName, UserStatus, ManagerStatus, UserAttendance, TrainerFeedback, UserFeedback, User_Code";

        [Fact]
        public async Task TrainingIsRequestedOneCallPerRequestAsTheCaller()
        {
            // Only one answer is queued, and the method is expected to return that one string for
            // the whole batch of requests.
            Answer("API.UserTrainingRequest", Table("Result:nvarchar", new object[] { "REQUESTED" }));
            var requests = new ClsRequest { Request = new List<ClsRequest>
            {
                new ClsRequest { DomainID = 3, TrainingID = 7, UserIDs = "1,2", Subject = "Excel" },
                new ClsRequest { DomainID = 3, TrainingID = 8, UserIDs = "3", Subject = "Word", ManagerStatus = "A" },
            } };
            Assert.Equal("REQUESTED", await dal.UserTrainingRequest("mgr", requests));
            // Each inner request becomes its own call, in list order. Both calls send the caller
            // "mgr" as @UserCode even though neither request names a user, and TrainingID 7 and 8
            // are sent as longs.
            Assert.Equal(new[] { (7L, "1,2", "mgr"), (8L, "3", "mgr") }, Db.Calls.Select(c => ((long)c.Parameters["@TrainingID"], (string)c.Parameters["@UserIDs"], (string)c.Parameters["@UserCode"])));
        }

        [Fact]
        public async Task TheAgendaIsListedShownOnACalendarAndDetailed()
        {
            // The three result sets arrive in the order user, manager, trainer, and each set maps
            // to its own list on the result.
            Answer("dbo.GetUserAgendaForListView", One(UserAgenda, ("Ref_Training_ID", 7L)), One(ManagerAgenda, ("UserCounts", "4")), One(TrainerAgenda, ("Trainer_Satus", "Accepted")));
            // "Upcoming" is the agenda type, the null is the from-date and the final 10 is the
            // count.
            var list = await dal.GetUserAgendaForListView(3, "u1", "U", "Upcoming", "F", null, 0, 10);
            Assert.Equal((7L, "4", "Accepted"), (Assert.Single(list.UserTraining).TrainingID, Assert.Single(list.ManagerTraining).UserCounts, Assert.Single(list.TrainerTraining).Trainer_Satus));
            var sent = Sent("dbo.GetUserAgendaForListView");
            // A null from-date is sent as DBNull.Value rather than left out, and the count goes as
            // the 64-bit 10L.
            Assert.Equal(("Upcoming", DBNull.Value, 10L), (sent["@AgendaType"], sent["@FromDate"], sent["@Count"]));

            // One row followed by an empty set. By the precedence tested below, an empty later set
            // falls back to the earlier one, so "Excel" is the single row shown.
            Answer("API.GetUserAgendaForCalendar", One(Calendar, ("Title", "Excel")), Many(Calendar));
            // The date range is passed through as plain strings, and the next assertion checks
            // that they reach @FromDate and @ToDate unchanged.
            var calendar = await dal.GetUserAgendaForCalendar(3, "u1", "U", "All", "2024-05-01", "2024-05-31");
            Assert.Equal("Excel", Assert.Single(calendar.Training).title);
            Assert.Equal(("2024-05-01", "2024-05-31"), (Sent("API.GetUserAgendaForCalendar")["@FromDate"], Sent("API.GetUserAgendaForCalendar")["@ToDate"]));

            // The details call reads ten sets in a fixed order: batch, trainers, sessions, pre and
            // post assessments, pre and post eLearning, documents, participants and competencies.
            // Reordering the answer would send rows to the wrong list.
            Answer("dbo.GetUserAgendaDetails", One(BatchDetail, ("FeedBackAvailableOn", "End"), ("InitiateFeedbackOn", "Start"), ("UserCounts", 12)),
                One("Ref_TBTiming_ID:bigint, Ref_User_ID:bigint, Ref_Trainer_ID:bigint, Name, Type, SessionName, Status, QrCodeFilePath", ("Name", "Ann")),
                One("TimingID:bigint, Ref_VenueDetail_ID:bigint, Name, ProviderName, StartDate, StartTime, EndDate, EndTime, Venue, VenueName, Address, UserAttendance, ModeratorPassword, AttendeePassword, IsRecording, RecordingAvailableForUser, Extra", ("VenueName", "Hall A")),
                One(Assess, ("AssesmentName", "Pre test")), One(Assess, ("AssesmentName", "Post test")), One(Elearn, ("Name", "Intro")), One(Elearn, ("Name", "Recap")),
                One("Ref_Document_ID:bigint, Ref_DocumentVersionLog_ID:bigint, Name, Size, Url, Type, IsDownloaded:int, UserOrTrainer, DocType", ("IsDownloaded", 1)),
                One("Ref_User_ID:bigint, UserName, UserStatus, ManagerStatus", ("UserName", "Bob")), One("Competency_Type, Competency_Name, Proficiency_Name, Color", ("Color", "green")));
            var details = await dal.GetUserAgendaDetails(3, "u1", 5, "U");
            var batch = Assert.Single(details.TrainingBatchDetail);
            Assert.Equal((12, "End", "Start"), (batch.UserCounts, batch.FeedBackAvailableOn, batch.InitiateFeedbackOn));
            // The session's VenueName column comes out as the VenueDetails property of the session
            // object.
            Assert.Equal(("Ann", "Hall A", "Pre test", "Post test"), (Assert.Single(details.Trainer).Name, Assert.Single(details.Session).VenueDetails, Assert.Single(details.PreAssess).Name, Assert.Single(details.PostAssess).Name));
            // The document's IsDownloaded stays the int 1, and the participant's UserName column
            // surfaces as userName.
            Assert.Equal(("Intro", "Recap", 1, "Bob", "green"), (Assert.Single(details.PreElearn).Name, Assert.Single(details.PostElearn).Name, Assert.Single(details.Document).IsDownloaded, Assert.Single(details.Participants).userName, Assert.Single(details.Competency).Color));
            // The batch id 5 and the user type are forwarded as @TrainingBatch_ID (as 5L) and
            // @UserType.
            Assert.Equal((5L, "U"), (Sent("dbo.GetUserAgendaDetails")["@TrainingBatch_ID"], Sent("dbo.GetUserAgendaDetails")["@UserType"]));
        }

        [Fact]
        public async Task TheCalendarShowsTheTrainerRowsOverTheManagerOverTheUser()
        {
            var user = One(Calendar, ("Title", "user"));
            var manager = One(Calendar, ("Title", "manager"));
            var trainer = One(Calendar, ("Title", "trainer"));
            var none = Many(Calendar);
            // The cases trace the precedence. With all three sets the trainer row shows. With an
            // empty trainer set the manager row shows. With user plus an empty set, or user alone,
            // the user row shows.
            foreach (var (sets, shown) in new[] { (new[] { user, manager, trainer }, "trainer"), (new[] { user, manager, none }, "manager"), (new[] { user, none }, "user"), (new[] { user }, "user") })
            {
                Answer("API.GetUserAgendaForCalendar", sets);
                // The layer is called with user type "T" and empty dates. Training must hold only
                // the one row of the winning set.
                Assert.Equal(shown, Assert.Single((await dal.GetUserAgendaForCalendar(3, "u1", "T", "All", "", "")).Training).title);
            }
            // When every set is empty, Training is null rather than an empty list.
            Answer("API.GetUserAgendaForCalendar", none, none);
            Assert.Null((await dal.GetUserAgendaForCalendar(3, "u1", "T", "All", "", "")).Training);

            // The list view keeps all three, and a missing trainer set leaves that list empty.
            Answer("dbo.GetUserAgendaForListView", One(UserAgenda), Many(ManagerAgenda));
            // This time a real DateTime is given, and the next assertion expects it to be sent as
            // the date itself rather than DBNull.
            var list = await dal.GetUserAgendaForListView(3, "u1", "U", "All", "F", new DateTime(2024, 5, 1), 0, 10);
            // The empty manager set and the absent trainer set both give empty lists, not null,
            // unlike the calendar's null result.
            Assert.Equal((1, 0, 0), (list.UserTraining.Count, list.ManagerTraining.Count, list.TrainerTraining.Count));
            Assert.Equal(new DateTime(2024, 5, 1), Sent("dbo.GetUserAgendaForListView")["@FromDate"]);
            // A reply with only the user set still fills UserTraining without failing on the
            // missing manager and trainer sets.
            Answer("dbo.GetUserAgendaForListView", One(UserAgenda));
            Assert.Single((await dal.GetUserAgendaForListView(3, "u1", "U", "All", "F", null, 0, 10)).UserTraining);
        }

        [Fact]
        public async Task AttendanceIsMarkedByQrCodeListedPerSessionAndSet()
        {
            Answer("dbo.MarkAttendanceUsingQRCode", Table("Result:nvarchar", new object[] { "ATTENDANCEMARKED" }));
            // RefUserId, Batch_ID and Unique_ID are the fields the next assertions expect as
            // @Ref_User_ID, @BatchID and @UniqueID.
            var code = new QRCode { RefDomainID = 3, RefUserId = 11, Batch_ID = "B5", QRID = "q1", Unique_ID = G(7), IMEI_NO = "imei" };
            Assert.Equal("ATTENDANCEMARKED", await dal.MarkAttendanceUsingQRCode("u1", code));
            var sent = Sent("dbo.MarkAttendanceUsingQRCode");
            // The caller code "u1" goes as @UserCode, separately from the QR payload.
            Assert.Equal((11L, "B5", G(7), "u1"), (sent["@Ref_User_ID"], sent["@BatchID"], sent["@UniqueID"], sent["@UserCode"]));

            // Each session lists only the participants of its own timing.
            Answer("API.TMS_GetParticipantsForAttendance", Many("Name, Ref_TBTiming_ID:bigint, StartDate, StartTime, EndDate, EndTime", Fill("Name, Ref_TBTiming_ID:bigint, StartDate, StartTime, EndDate, EndTime", ("Ref_TBTiming_ID", 50L)), Fill("Name, Ref_TBTiming_ID:bigint, StartDate, StartTime, EndDate, EndTime", ("Ref_TBTiming_ID", 51L))),
                Many(Attendance, Fill(Attendance, ("Ref_TBTiming_ID", 50L), ("User_Code", "a")), Fill(Attendance, ("Ref_TBTiming_ID", 50L), ("User_Code", "b")), Fill(Attendance, ("Ref_TBTiming_ID", 99L))));
            // The sessions come back in set order, 50 then 51. The row with timing 99 matches no
            // session and appears under neither.
            var sessions = await dal.GetParticipantsForAttendance(3, "trainer", 5);
            Assert.Equal(new[] { "a", "b" }, sessions[0].attendances.Select(a => a.userCode));
            // Session 51 has no rows and gets an empty list, because Assert.Empty would fail on a
            // null list.
            Assert.Empty(sessions[1].attendances);
            Assert.Equal(5L, Sent("API.TMS_GetParticipantsForAttendance")["@TrainingBatch_ID"]);

            // The two response rows are returned in order, one reply per row.
            Answer("API.SetUserAttendance", Table("Response:nvarchar, Operation:nvarchar", new object[] { "SAVED", "P" }, new object[] { "SAVED", "A" }));
            // The participants string is forwarded exactly as given, as the last assertion checks.
            var set = await dal.SetUserAttendance("trainer", new ClsAttendanceMark { domainID = 3, trainingBatch_ID = 5, timing_ID = 50, participants = "11:P,12:A" });
            Assert.Equal(new[] { "P", "A" }, set.Select(r => r.Operation));
            Assert.Equal((50L, "11:P,12:A"), (Sent("API.SetUserAttendance")["@Timing_ID"], Sent("API.SetUserAttendance")["@Participants"]));
        }

        [Fact]
        public async Task UsersAreNominatedAcceptedAndListedAsParticipants()
        {
            // The column keeps its spelling SeatAvailabillity and maps to seatAvailabillity.
            Answer("API.TMS_GetUserForTrainingNomination", One("Ref_User_ID:bigint, UserName, UserStatus, ManagerStatus, SeatAvailabillity, Confirmed", ("Ref_User_ID", 11L), ("SeatAvailabillity", "Available")));
            var nominee = Assert.Single(await dal.GetUserForTrainingNomination(3, "mgr", 5, "Send"));
            Assert.Equal((11L, "Available"), (nominee.userID, nominee.seatAvailabillity));
            // The nomination type "Send" is forwarded as given.
            Assert.Equal("Send", Sent("API.TMS_GetUserForTrainingNomination")["@NominationType"]);

            Answer("dbo.AcceptRejectCancelTraining", Table("Result:nvarchar", new object[] { "ACCEPTED" }));
            Assert.Equal("ACCEPTED", await dal.AcceptRejectCancelTraining(new ClsAcceptRejectCancel { NominationID = 21, UserType = "U", Action = "A" }));
            // When no RejectionReason is set, @RejectionReason is sent as DBNull.Value.
            Assert.Equal((21L, "A", DBNull.Value), (Sent("dbo.AcceptRejectCancelTraining")["@NominationID"], Sent("dbo.AcceptRejectCancelTraining")["@Action"], Sent("dbo.AcceptRejectCancelTraining")["@RejectionReason"]));

            Answer("API.TMS_AcceptRejectCancelBatch", Table("Response:nvarchar", new object[] { "NOMINATED" }));
            var batch = Assert.Single(await dal.AcceptRejectCancelBatch("mgr", new ClsAcceptReject { domainID = 3, trainingBatch_ID = 5, actionBy = "M", action = "A", nominationType = "Send", reservation = "Confirmed", nominatedUsers_ID = "11,12" }));
            // The result set holds only Response, so operationId's fixed "Accept Reject Cancel"
            // comes from the layer, not from the row.
            Assert.Equal(("NOMINATED", "Accept Reject Cancel"), (batch.message, batch.operationId));
            // The caller "mgr" becomes @UserCode, and the id list and the reservation are
            // forwarded unchanged.
            Assert.Equal(("11,12", "Confirmed", "mgr"), (Sent("API.TMS_AcceptRejectCancelBatch")["@NominatedUsers_ID"], Sent("API.TMS_AcceptRejectCancelBatch")["@Reservation"], Sent("API.TMS_AcceptRejectCancelBatch")["@UserCode"]));

            Answer("API.TMS_GetParticipantsList", One("Ref_User_ID:bigint, UserName, UserStatus, ManagerStatus, UserConfirmed, BatchStatus, AvailableSeats, WaitingSeats", ("UserConfirmed", "Yes"), ("WaitingSeats", "2")));
            var participant = Assert.Single(await dal.GetParticipantsList(3, "mgr", 5));
            // WaitingSeats is untyped and comes back as the string "2".
            Assert.Equal(("Yes", "2"), (participant.userConfirmed, participant.waitingSeats));
            Assert.Equal(5L, Sent("API.TMS_GetParticipantsList")["@TrainingBatch_ID"]);
        }

        /// <summary>
        /// Two cases. A reject whose call answers "REJECTED", and a cancel whose call answers an
        /// empty Result set.
        /// </summary>
        [Theory]
        [InlineData("R", "Clash", "REJECTED")]
        [InlineData("C", "Sick", null)]
        public async Task ARejectionOrCancellationCarriesItsReasonAndANullAnswerIsEmpty(string action, string reason, string answer)
        {
            // When answer is null, a Result set with no rows is queued instead of a one-row table.
            Answer("dbo.AcceptRejectCancelTraining", answer == null ? Many("Result") : Table("Result:nvarchar", new object[] { answer }));
            // A reply with no rows yields the empty string, not null.
            Assert.Equal(answer ?? "", await dal.AcceptRejectCancelTraining(new ClsAcceptRejectCancel { NominationID = 21, UserType = "M", Action = action, RejectionReason = reason }));
            // A given reason is forwarded as @RejectionReason, together with the action and the
            // manager user type "M".
            Assert.Equal((action, reason, "M"), (Sent("dbo.AcceptRejectCancelTraining")["@Action"], Sent("dbo.AcceptRejectCancelTraining")["@RejectionReason"], Sent("dbo.AcceptRejectCancelTraining")["@UserType"]));

            // At batch level every affected user gets one message back.
            Answer("API.TMS_AcceptRejectCancelBatch", Table("Response:nvarchar", new object[] { "a: " + action }, new object[] { "b: " + action }));
            // Two nominated users, "a,b", are expected to produce two replies in row order.
            var replies = await dal.AcceptRejectCancelBatch("mgr", new ClsAcceptReject { domainID = 3, trainingBatch_ID = 5, action = action, reason = reason, nominatedUsers_ID = "a,b" });
            Assert.Equal(new[] { "a: " + action, "b: " + action }, replies.Select(r => r.message));
            // The batch call names the parameter @Reason, whereas the single-nomination call uses
            // @RejectionReason.
            Assert.Equal(reason, Sent("API.TMS_AcceptRejectCancelBatch")["@Reason"]);
        }

        [Fact]
        public async Task FeedbackIsActivatedForABatch()
        {
            Answer("API.ActivateUserFeedBack", Table("Response:nvarchar", new object[] { "FEEDBACKACTIVATED" }));
            Assert.Equal("FEEDBACKACTIVATED", Assert.Single(await dal.ActivateUserFeedBack("trainer", 5, 3)).message);
            // The method takes the batch before the domain: (caller, 5, 3) sends @TrainingBatch_ID
            // 5 and @DomainID 3.
            Assert.Equal((5L, 3L, "trainer"), (Sent("API.ActivateUserFeedBack")["@TrainingBatch_ID"], Sent("API.ActivateUserFeedBack")["@DomainID"], Sent("API.ActivateUserFeedBack")["@UserCode"]));
        }

        [Fact]
        public async Task SessionsAreListedEachWithTheTrainersOfItsBatch()
        {
            const string session = "Ref_TrainingBatch_ID:bigint, BatchID, Ref_TBTiming_ID:bigint, TrainingName, SessionName, SessionStartDate, StartTime, SessionEndDate, EndTime, QRCodePerSession:int, UniqueID";
            // Sessions 50 (two QR codes) and 51 (QRCodePerSession left unfilled), followed by
            // trainers: two for batch 1 and one for batch 2.
            Answer("API.GetTrainingSessions", Many(session, Fill(session, ("Ref_TBTiming_ID", 50L), ("QRCodePerSession", 2)), Fill(session, ("Ref_TBTiming_ID", 51L))),
                Many("Ref_TrainingBatch_ID:bigint, TrainerName, TrainerType", new object[] { 1L, "Ann", "Internal" }, new object[] { 1L, "Bob", "External" }, new object[] { 2L, "Cy", "Internal" }));
            var sessions = await dal.GetTrainingSessions(3, "trainer", 1);
            // For session 51, whose QRCodePerSession is left unfilled, the test expects the value
            // 1.
            Assert.Equal(new[] { (50L, 2), (51L, 1) }, sessions.Select(s => (s.timingID, s.QRCodePerSession)));
            // Both sessions get Ann and Bob, while Cy of batch 2 is left out of every list.
            Assert.All(sessions, s => Assert.Equal(new[] { "Ann", "Bob" }, s.trainerName.Select(t => t.trainerName)));
            Assert.Equal(1L, Sent("API.GetTrainingSessions")["@TrainingBatch_ID"]);
        }
    }
}
