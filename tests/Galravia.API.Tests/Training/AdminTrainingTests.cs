/*
 * Drives the admin classroom training data access class against the in-process SQL Server stub.
 * Each step answers a named procedure with canned result sets, calls one method, then checks both
 * the mapped objects and the parameters the method sent. Answer forgets earlier calls, so Sent
 * reads the call made just after it, and the attendance test can count every recorded call.
 * Columns a step leaves unnamed get the row builders' fill, and several expected values are that
 * fill rather than chosen values.
 */
using Galravia.API.DataAccessLayer.Admin.Training;
using Galravia.API.Entity.Admin.Training;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Admin classroom training: batches, venues, virtual classrooms, trainers and attendance upload.
    /// </summary>
    public class AdminTrainingTests
    {
        /// <summary>
        /// Create calls Use first, so database helpers read the stub's connection string before
        /// this object's first call.
        /// </summary>
        private readonly TrainingDataAccessLayer dal = Create<TrainingDataAccessLayer>();

        /// <summary>
        /// Column lists shared by several steps; typed entries use the name:type form, and each
        /// step sets only the columns it checks.
        /// </summary>
        private const string BatchList = "Ref_TrainingBatch_ID:bigint, BatchID, BatchName, TrainingBatchType, TrainingType, CategoryName, TrainingName, TrainerName, IsTrainingMandatory:bit, TrainingSession, TrainingSessionOrderNo:int, VenueName, SessionName, SessionStartDate, SessionStartTime, SessionEndDate, SessionEndTime, InitiateFeedbackOn, FeedBackStatus, QrCodeFilePath, CancellationReason, BatchActive, BatchStatus, Created_By, CreatedDate";
        private const string Batch = "Ref_TrainingBatch_ID:bigint, Ref_TrainingType_ID:bigint, Ref_Training_ID:bigint, Prev_Training_ID:bigint, Ref_Category_ID:bigint, Ref_Template_ID:bigint, Ref_Certificate_ID:bigint, Ref_TrainerFBFormID:bigint, Ref_TraineeFBFormID:bigint, Ref_TBFF_ID:bigint, Ref_Topic_ID:bigint, Ref_Class_ID:bigint, BatchID, BatchName, BatchStatus, Objective, Agenda, Prerquisites, Travel, Hotel, Others, OrganiserName, OrganiserEmail, OrganiserPhone, TrainingEquipment, Ref_Level_ID:bigint, Ref_Language_ID:bigint, IsTrainingMandatory:bit, ShowTrainer:bit, ShowBreakTime:bit, CertificateAvailable:bit, TrainingAcceptStartDate:datetime, TrainingAcceptStartTime:datetime, TrainingAcceptEndDate:datetime, TrainingAcceptEndTime:datetime, IsSelfNominate:bit, selfNominationStartDate:datetime, SelfNominationStartTime:datetime, SelfNominationEndDate:datetime, SelfNominationEndTime:datetime, IsSendNominate:bit, SendNominationStartDate:datetime, SendNominationStartTime:datetime, SendNominationEndDate:datetime, SendNominationEndTime:datetime, TrainingClosureDate:datetime, TrainingClosureTime:datetime, RejectionWaitingListDate:datetime, Cost:decimal, ManDay:decimal, Capacity:bigint, QRCodePerSession:int, NoOfWaitingSeats:bigint, TrainingConductedBy, TrainingConductedByCC, Pre_AssessmentIDs, Post_AssessmentIDs, IsFeedBackInPopUp:bit, IsFeedBackMandatory:bit, FeedBackAvailableOn, InitiateFeedbackOn, FeedbackExpiryInDays:int, IndividualFeedBackOnTrainer:bit, FeedBackOnSession:bit, FeedBackOnVenue:bit, TrainingBatchType, IsRecording:bit, RecordingAvailableForUser, RecordingAddIn";
        private const string Timing = "Ref_TrainingBatch_ID:bigint, Timing_ID:bigint, Ref_VenueDetail_ID:bigint, SessionName, SessionStartDate:datetime, SessionStartTime:datetime, SessionEndDate:datetime, SessionEndTime:datetime, AttendanceBeforeHours:int, AttendanceAfterHours:int, Pre_Assessment_ID, Post_Assessment_ID, HostUrl, JoinUrl, AttendeePassword, ModeratorPassword, Extra";
        private const string Trainer = "Timing_ID:bigint, Trainer_ID:bigint, TrainerName, TrainerType, TrainerStatus, RejectionReason, NoTrainerAccept:int, IsAutoAccept:bit";
        private const string Equivalence = "Ref_EquivalentModule_ID:bigint, EquivalentModuleCode, EquivalenceApproch, ModuleApplicableFromDate, ModuleApplicableToDate, ApplicableFromDate, ApplicableToDate, ApplicableOnUsers, IsMailSendOn:bit, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit";
        private const string Summary = "Ref_TrainingBatch_ID:bigint, BatchID, BatchName, TrainingName, CategoryName, TrainingType, Agenda, OrganiserName, OrganiserEmail, OrganiserPhone, ManDay:decimal, Capacity:int, NoOfSession:int, NoOfTrainee:int, NoOfTraineeAccepted:int, NoOfTraineeRejected:int, NoOfTraineeNoResponse:int, NoOfTraineePresent:int, NoOfTraineeAbsent:int, NoOfTraineeWalkIn:int, UserFeedbackSubmitted:int, ManagerFeedbackSubmitted:int";
        private const string SessionSummary = "Ref_TBTiming_ID:bigint, SessionName, VenueName, TrainerName, TrainingSessionOrderNo:int, SessionStartDate:datetime, SessionStartTime, SessionEndDate:datetime, SessionEndTime, Duration:int, UserAbsentCount:int, UserPresentCount:int";
        private const string Assessment = "UserCode, UserEmail, UserName, AssessmentType, Ref_Session_ID:bigint, SessionOrderNo:int, AssessmentName, AssessmentStatus, AssessmentMarks:int";
        private const string Venue = "Ref_Venue_ID:bigint, Ref_VenueDetail_ID:bigint, VCRProviderID:bigint, TimeZoneID:bigint, CityID:bigint, VenueName, DetailName, ContactPerson, Company, Phone, Email, Type, Capacity:int, Meters:int, Latitude, Longitude, Address, GoogleAddress, Description, ACTIVE_FLAG:bit";

        [Fact]
        public async Task BatchesAreListedNamedSwitchedAndListedByName()
        {
            // One row with BatchName and TrainingSessionOrderNo chosen, while every other column
            // keeps the builder's fill.
            Answer("dbo.GetClassRoomTrainingBatchList", One(BatchList, ("BatchName", "Safety"), ("TrainingSessionOrderNo", 2)));
            var listed = Assert.Single(await dal.GetClassRoomTrainingBatchList("u1", new ClsTrainingBatchFilter { DomainID = 3, BatchName = "Safety", TrainingSessionFrom = 2, TrainingIDs = "" }));
            // TraininBatchType and CreatedBy are expected to hold the fill of the unset
            // TrainingBatchType and Created_By columns, which shows those properties read those
            // columns; TrainingSessionOrder comes from TrainingSessionOrderNo.
            Assert.Equal(("Safety", 2, "TrainingBatchType", "Created_By"), (listed.BatchName, listed.TrainingSessionOrder, listed.TraininBatchType, listed.CreatedBy));
            var sent = Sent("dbo.GetClassRoomTrainingBatchList");
            // The int DomainID arrives as the long 3L, and TrainingSessionFrom goes out as
            // @NoOfSessionsFrom. The empty TrainingIDs and the unset TrainingSessionTo both arrive
            // as DBNull.
            Assert.Equal((3L, "Safety", 2, DBNull.Value, DBNull.Value, "u1"), (sent["@DomainID"], sent["@BatchName"], sent["@NoOfSessionsFrom"], sent["@NoOfSessionsTo"], sent["@TrainingIDs"], sent["@UserCode"]));

            Answer("API.AddModifyTrainingBatchName", One("Ref_Batch_ID:bigint, BatchName, Description, Status, CreatedBy, CreatedDate, UpdatedBy, UpdatedDate, IsActive:bit", ("Ref_Batch_ID", 9L), ("Status", "ADDED")));
            // The answer's Ref_Batch_ID 9 becomes BatchID and Status passes through unchanged.
            var named = Assert.Single(await dal.AddModifyTrainingBatchName("u1", new ClsTrainingBatchName { DomainID = 3, BatchName = "Morning", Action = "I" }));
            Assert.Equal((9L, "ADDED"), (named.BatchID, named.Status));
            // The batch id left unset on the request goes out as 0L, not DBNull, while the name
            // and Action "I" pass through.
            Assert.Equal(("Morning", "I", 0L), (Sent("API.AddModifyTrainingBatchName")["@BatchName"], Sent("API.AddModifyTrainingBatchName")["@Action"], Sent("API.AddModifyTrainingBatchName")["@BatchID"]));

            Answer("API.ActiveDeactiveBatch", Table("Response:nvarchar", new object[] { "BATCHCANCELLED" }));
            // A cancel ("C") sends the comma-separated batch ids and the reason as given.
            var switched = await dal.ActiveDeactiveBatch("u1", new ClsActiveDeactiveBatch { domainID = 3, trainingBatchIDs = "5,6", Action = "C", cancellationReason = "Rain" });
            // The procedure's Response column becomes the response of the single result.
            Assert.Equal("BATCHCANCELLED", Assert.Single(switched).response);
            Assert.Equal(("5,6", "Rain"), (Sent("API.ActiveDeactiveBatch")["@TrainingBatchIDs"], Sent("API.ActiveDeactiveBatch")["@CancellationReason"]));

            // Each batch carries only the session timings of its own id.
            var names = Many("Ref_TrainingBatch_ID:bigint, BatchID, BatchName", new object[] { 5L, "B5", "Five" }, new object[] { 6L, "B6", "Six" });
            // Batch 5 gets two timings and batch 6 none, so the grouping is checked for a match
            // and for an empty list rather than null.
            var timings = Many("Ref_TrainingBatch_ID:bigint, Timing_ID:bigint, SessionName", new object[] { 5L, 50L, "Day 1" }, new object[] { 5L, 51L, "Day 2" });
            // The same checks run over two methods of the same shape, and Answer clears the calls
            // on each pass so that Sent reads that pass's call.
            foreach (var (procedure, list) in new (string, Func<Task<List<ClsBatchList>>>)[] { ("API.GetTrainingBatchNameList", () => dal.GetTrainingBatchNameList("u1", 3)), ("API.GetTrainingBatchNameListEquivalence", () => dal.GetTrainingBatchNameListEquivalence("u1", 3)) })
            {
                Answer(procedure, names, timings);
                var batches = await list();
                // Timings keep the order of the second set: 50, then 51.
                Assert.Equal(new[] { 50L, 51L }, batches[0].batchTiming.Select(t => t.timing_ID));
                Assert.Empty(batches[1].batchTiming);
                Assert.Equal((3L, "u1"), (Sent(procedure)["@DomainID"], Sent(procedure)["@UserCode"]));
            }
        }

        [Fact]
        public async Task ABatchIsDetailedWithItsTimingsTrainersAndDocuments()
        {
            // Nine sets in the order the method reads them: the batch, timings, trainers, manager
            // feedback, training documents, general documents, equivalence, competency and
            // parameter mapping. The rows for batch 6 or timing 60 are there to be dropped by id
            // matching.
            Answer("dbo.GetTrainingBatchDetails", One(Batch, ("Ref_TrainingBatch_ID", 5L), ("Cost", 120.5m), ("Capacity", 30L)),
                Many(Timing, Fill(Timing, ("Ref_TrainingBatch_ID", 5L), ("Timing_ID", 50L)), Fill(Timing, ("Ref_TrainingBatch_ID", 6L), ("Timing_ID", 60L))),
                Many(Trainer, Fill(Trainer, ("Timing_ID", 50L), ("TrainerName", "Ann")), Fill(Trainer, ("Timing_ID", 60L))),
                One("Ref_TrainingBatch_ID:bigint, Ref_FF_ID:bigint, Period:int", ("Ref_TrainingBatch_ID", 5L), ("Period", 30)),
                One("Ref_TrainingBatch_ID:bigint, TrainingDocumentID:bigint, UserOrTrainer", ("Ref_TrainingBatch_ID", 5L)),
                One("Ref_TrainingBatch_ID:bigint, DocumentName, Pre_TrainingDoc, Post_TrainingDoc, FileSize, UserOrTrainer", ("Ref_TrainingBatch_ID", 6L)),
                One(Equivalence), One("Competency_Type, CompetencyCode, Competency_Name, ProficiencyCode, Proficiency_Name"),
                One("ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue, FieldValue1", ("FieldValue", "blue")));
            var batch = Assert.Single(await dal.GetTrainingBatchDetails("u1", 3, 5));
            // Cost keeps its decimal 120.5 and Capacity its bigint 30; the unset
            // TrainingClosureDate is expected to equal Day, the fill of a datetime column.
            Assert.Equal((120.5m, 30L, Day), (batch.cost, batch.capacity, batch.trainingClosureDate));
            var timing = Assert.Single(batch.batchTiming);
            // Only timing 50 survives, and it carries only Ann, whose Timing_ID matches; the
            // trainer row for timing 60 goes with its timing.
            Assert.Equal((50L, "Ann"), (timing.timing_ID, Assert.Single(timing.batchTrainer).trainerName));
            Assert.Equal(30, Assert.Single(batch.managerFeedBack).ManagerFeedBackPeriod);
            // The training document row belongs to batch 5, so it is kept.
            Assert.Single(batch.trainingDocuments);
            // The general document row belongs to batch 6, so this list ends empty.
            Assert.Empty(batch.generalDocuments);
            // The last three sets each give one entry, and the first two are checked against the
            // fill of their unset text columns.
            Assert.Equal(("EquivalentModuleCode", "Competency_Name", "blue"), (Assert.Single(batch.equivalence).equivalentModuleCode, Assert.Single(batch.competency).competencyName, Assert.Single(batch.parametersMapping).FieldValue));
            Assert.Equal((5L, 3L), (Sent("dbo.GetTrainingBatchDetails")["@TrainingBatchID"], Sent("dbo.GetTrainingBatchDetails")["@DomainID"]));

            // Pre- and post-assessments go to the session of the same order number.
            Answer("API.GetTrainingBatchWithSessionDetails", One(Summary, ("ManDay", 1.5m), ("NoOfTraineeWalkIn", 4)),
                Many(SessionSummary, Fill(SessionSummary, ("TrainingSessionOrderNo", 1)), Fill(SessionSummary, ("TrainingSessionOrderNo", 2))),
                One("FeedbackType, FeedbackName, FeedbackCycle, FeedbackQuestion, QuestionCategory, Rating:decimal", ("Rating", 4.5m)),
                One("UserCode, UserName, FeedbackCycle, Rating:decimal"),
                One("UserCode, UserEmail, UserName, SessionOrderNo:int, DateOfTraining, AttendanceStatus", ("AttendanceStatus", "Present")),
                Many(Assessment, Fill(Assessment, ("AssessmentType", "Pre"), ("SessionOrderNo", 1)), Fill(Assessment, ("AssessmentType", "Post"), ("SessionOrderNo", 1)), Fill(Assessment, ("AssessmentType", "Pre"), ("SessionOrderNo", 2))));
            // Six sets: the summary, two sessions with order numbers 1 and 2, objective feedback,
            // user feedback, attendance and three assessments.
            var summary = Assert.Single(await dal.GetTrainingBatchWithSessionDetails("u1", 3, 5));
            Assert.Equal((1.5m, 4, 4.5m, "Present"), (summary.ManDays, summary.NoOfTraineeWalkIn, Assert.Single(summary.feedback).Rating, Assert.Single(summary.attendance).AttendanceStatus));
            // Traced: the assessments are Pre/1, Post/1 and Pre/2. Session 1 gets one pre and one
            // post, and session 2 one pre and no post, giving (1, 1) then (1, 0).
            Assert.Equal(new[] { (1, 1), (1, 0) }, summary.sessions.Select(s => (s.preAssessments.Count, s.postAssessments.Count)));
            // The flat assessment list still holds all three rows after they are also split across
            // the sessions.
            Assert.Equal(3, summary.assessment.Count);
            Assert.Equal(5L, Sent("API.GetTrainingBatchWithSessionDetails")["@TrainingBatchID"]);
        }

        [Fact]
        public async Task VenuesAreSavedDetailedAndSwitched()
        {
            Answer("dbo.GetVenue", One("Ref_VenueDetail_ID:bigint, VCRProviderID:bigint, ProviderName, OAuthEnabled:bit, VenueName, VenueType, Capacity:int, BatchID, SessionName, SessionStartDate, SessionStartTime, SessionEndDate, SessionEndTime, Response", ("Capacity", 40), ("Response", "VENUEADDED")));
            // GetSetVenue saves through dbo.GetVenue and maps the answered row back.
            var saved = Assert.Single(await dal.GetSetVenue("u1", new ClsVenue { domainID = 3, name = "Hall A", capacity = 40, meters = 200, latitude = "18.5" }));
            // OAuthEnabled is unset in the row yet expected true, so this check rests on the fill
            // of a bit column.
            Assert.Equal((40, "VENUEADDED", true), (saved.capacity, saved.response, saved.OAuthEnabled));
            var sent = Sent("dbo.GetVenue");
            // Capacity 40 goes out as an int, while meters 200 goes out as the string "200" and
            // latitude as the given text.
            Assert.Equal(("Hall A", 40, "200", "18.5"), (sent["@VenueName"], sent["@Capacity"], sent["@Meters"], sent["@Latitude"]));

            // ACTIVE_FLAG is set to false explicitly so that the mapping is seen to carry a false,
            // and Type is the column behind venueType.
            Answer("dbo.GetVenueDetails", One(Venue, ("Meters", 200), ("Type", "Classroom"), ("ACTIVE_FLAG", false)));
            var venue = Assert.Single(await dal.GetVenueDetails(3, "u1", 8));
            Assert.Equal((200, "Classroom", false), (venue.meters, venue.venueType, venue.activeFlag));
            // The int detail id 8 goes out as a long.
            Assert.Equal(8L, Sent("dbo.GetVenueDetails")["@VenueDetailID"]);

            Answer("API.ActiveDeactiveVenue", Table("Response:nvarchar", new object[] { "DEACTIVATED" }));
            // Deactivation ("D") passes the detail ids as comma-separated text, so even a single
            // id goes out as "8".
            Assert.Equal("DEACTIVATED", Assert.Single(await dal.ActiveDeactiveVenue("u1", new ClsActiveDeactiveVenue { domainID = 3, venueDetailIDs = "8", Action = "D" })).response);
            Assert.Equal(("8", "D"), (Sent("API.ActiveDeactiveVenue")["@VenueDetailIDs"], Sent("API.ActiveDeactiveVenue")["@Action"]));
        }

        [Fact]
        public async Task VirtualClassroomsAreListedAndARecordingRequested()
        {
            Answer("API.GetFutureVirtualTrainingList", One("Ref_TrainingBatch_ID:bigint, Ref_VCR_Provider_ID:bigint, BatchID, BatchName, TrainingName, TrainerName, TrainingDate", ("Ref_VCR_Provider_ID", 2L)));
            // Ref_VCR_Provider_ID maps to ProviderID.
            Assert.Equal(2L, Assert.Single(await dal.GetFutureVirtualTrainingList("u1", 3)).ProviderID);
            Assert.Equal(3L, Sent("API.GetFutureVirtualTrainingList")["@DomainID"]);

            const string vc = "Ref_TrainingBatch_ID:bigint, Ref_TBTiming_ID:bigint, BatchID, CategoryName, TrainingName, VenueName, SessionName, TrainerName, ProviderName, TrainingSession, SessionStartDate:datetime, SessionStartTime:datetime, SessionEndDate:datetime, SessionEndTime:datetime, RecordingFileUrl, BatchStatus, BatchActive";
            Answer("API.GetVirtualClassRoomTrainingList", One(vc, ("Ref_TBTiming_ID", 50L), ("RecordingFileUrl", "rec.mp4")));
            // The empty TrainerCode goes out as DBNull and the provider ids go out as text.
            var listed = Assert.Single(await dal.GetVirtualClassRoomTrainingList("u1", new ClsVCTrainingBatchFilter { DomainID = 3, ProviderIDs = "2", TrainerCode = "" }));
            // Ref_TBTiming_ID becomes TBTimingID; SessionStartDate is expected to equal Day, the
            // fill of its unset datetime column.
            Assert.Equal((50L, "rec.mp4", Day), (listed.TBTimingID, listed.RecordingFileUrl, listed.SessionStartDate));
            Assert.Equal(("2", DBNull.Value), (Sent("API.GetVirtualClassRoomTrainingList")["@ProviderIDs"], Sent("API.GetVirtualClassRoomTrainingList")["@TrainerCode"]));

            Answer("API.SetVCDownloadRecordingRequest", Table("Result:nvarchar", new object[] { "REQUESTED" }));
            // The method returns the scalar Result string itself, not a list, and sends the timing
            // id as a long.
            Assert.Equal("REQUESTED", await dal.SetVCDownloadRecordingRequest("u1", 3, 50));
            Assert.Equal((50L, "u1"), (Sent("API.SetVCDownloadRecordingRequest")["@TimingID"], Sent("API.SetVCDownloadRecordingRequest")["@UserCode"]));
        }

        [Fact]
        public async Task TrainersAreDetailedAndTheirFeedbackComesBackAsJson()
        {
            Answer("API.GetTrainerDetails", One("Ref_Trainer_ID:bigint, Ref_TBTiming_ID:bigint, Ref_TrainingBatch_ID:bigint, BatchID, TrainerName, User_Code, UserName, Company, SessionName, SessionStartDate, SessionStartTime, SessionEndDate, SessionEndTime, TrainerType, TrainerSatus, TrainerUserType, AutoAcceptStatus:bit, ACTIVE_FLAG:bit, Response", ("Ref_Trainer_ID", 4L), ("TrainerSatus", "Accepted")));
            // The caller's code goes out as @CREATED_BY, availableStatus as
            // @Internal_AvailableStatus, and authority_ID as the text "1,2".
            var trainer = Assert.Single(await dal.GetTrainerDetails("admin", new AdminClsTrainer { domain_ID = 3, trainer_ID = 4, trainerName = "Ann", availableStatus = true, authority_ID = "1,2" }));
            Assert.Equal((4L, "Accepted"), (trainer.trainer_ID, trainer.trainerSatus));
            var sent = Sent("API.GetTrainerDetails");
            Assert.Equal(("Ann", true, "1,2", "admin"), (sent["@TrainerName"], sent["@Internal_AvailableStatus"], sent["@Ref_Authority_ID"], sent["@CREATED_BY"]));

            // Three sets: the header row, the objective ratings per question and the subjective
            // answers.
            Answer("API.GetTrainerWiseFeedbackDetails", One("BatchID, BatchName, TrainingName, CategoryName, TrainerCode, TrainerName, TrainingTime, TrainingStartDate, FeedbackStartDate, FeedbackEndDate, Location, TotalAttendees:int", ("TotalAttendees", 12)),
                Many("Question, Rating:decimal", new object[] { "Clear?", 4.5m }), Many("Question, Answer", new object[] { "Comments", "Great" }));
            var feedback = Assert.Single(await dal.GetTrainerWiseFeedbackDetails(3, 5, 4));
            Assert.Equal(12, feedback.TotalAttendees);
            // The second and third sets come back as JSON array strings, so the test parses them;
            // the rating 4.5 keeps its decimal value through that round trip.
            Assert.Equal(4.5m, (decimal)JArray.Parse(feedback.objectiveFeedback)[0]["Rating"]);
            Assert.Equal("Great", (string)JArray.Parse(feedback.subjectiveFeedback)[0]["Answer"]);
            Assert.Equal((5L, 4L), (Sent("API.GetTrainerWiseFeedbackDetails")["@TrainingBatchID"], Sent("API.GetTrainerWiseFeedbackDetails")["@TrainerID"]));
        }

        [Fact]
        public async Task AttendanceIsUploadedOneCallPerUserAndTheLastAnswerReturned()
        {
            // One answer serves every call, so each upload gets "UPLOADED", and the returned value
            // cannot show which call it came from.
            Answer("API.UploadUserTrainingAttendance", Table("Result:nvarchar", new object[] { "UPLOADED" }));
            var rows = new ClsUserTrainingAttendanceList { UserTrainingAttendance = new List<UserTrainingAttendance>
            {
                new UserTrainingAttendance { DomainID = 3, TrainingBatchID = 5, UserCode = "a", UserAttendance = "P" },
                new UserTrainingAttendance { DomainID = 3, TrainingBatchID = 5, UserCode = "b", UserAttendance = "A" },
            } };
            Assert.Equal("UPLOADED", await dal.UploadUserTrainingAttendance("admin", rows));
            // The calls hold exactly the two uploads, in list order, each with the caller's code
            // as @UploadBy; Answer cleared earlier calls, so nothing else is recorded.
            Assert.Equal(new[] { ("a", "P", "admin"), ("b", "A", "admin") }, Db.Calls.Select(c => ((string)c.Parameters["@UserCode"], (string)c.Parameters["@UserAttendance"], (string)c.Parameters["@UploadBy"])));

            // No row uploads nothing and answers an empty string.
            Db.ClearCalls();
            Assert.Equal("", await dal.UploadUserTrainingAttendance("admin", new ClsUserTrainingAttendanceList { UserTrainingAttendance = new List<UserTrainingAttendance>() }));
            // Clearing the calls before this step is what lets Assert.Empty prove that no call was
            // made.
            Assert.Empty(Db.Calls);
        }
    }
}
