/*
 * Tests the assignment data access layer against a stub SQL Server. Each test queues the result
 * sets a stored procedure returns with Answer, adding answers for further procedures with Also. It
 * then calls one DAL method and checks both the mapped objects and the parameters recorded through
 * Sent or Db.Calls. The shared fixtures Attachments and SubmittedFiles feed several readers, so
 * changing their columns touches more than one test. Write tests check call order and that the ID
 * returned by the first procedure reaches every later call. Assertions on Db.Calls rely on each
 * Answer starting a fresh call record.
 */
using Galravia.API.DataAccessLayer.Assignment;
using Galravia.API.Entity.Assignment;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.Audience.AudienceTests;

namespace Galravia.API.Tests.Audience
{
    public class LearnerAssignmentTests
    {
        /// <summary>
        /// Calls made through this instance are the ones Sent and Db.Calls record, so each test
        /// queues its answers before calling it.
        /// </summary>
        private readonly AssignmentDataAccessLayer dal = Create<AssignmentDataAccessLayer>();
        /// <summary>
        /// One fixed instant is used both in stub rows and in sent parameters, so datetime
        /// comparisons are exact.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 1, 5);

        /// <summary>
        /// Column list in Table's name:type form; every row given with it must follow this order
        /// and these types.
        /// </summary>
        private const string AttachmentColumns = "Ref_AssignmentAttach_ID:bigint, Ref_Assignment_ID:bigint, Ref_AttachmentFormat_ID:bigint, Attachment_Name:nvarchar, Attachment_File_URL:nvarchar, File_URL:nvarchar, AllowDownload:bit, IsActive:bit, IsDeleted:bit";
        /// <summary>
        /// One attachment row for assignment 30, shared by three tests. Its two URL columns hold
        /// different values, which lets the detail test see which column feeds which property.
        /// </summary>
        private static StubResultSet Attachments() => Table(AttachmentColumns, new object[] { 301L, 30L, 2L, "brief.pdf", "/a/brief.pdf", "/f/brief.pdf", true, true, false });
        /// <summary>
        /// One submitted file under mapping 40 and log 60, the same IDs as the attempt rows in the
        /// user view and the review queue.
        /// </summary>
        private static StubResultSet SubmittedFiles() => Table("Ref_UserAssignment_Attach_ID:bigint, Ref_UserAssignment_Mapping_ID:bigint, Ref_UserAssignment_Log_ID:bigint, Ref_AttachFormat_ID:bigint, Attachment_Name:nvarchar, Attachment_Size:decimal, File_URL:nvarchar, IsActive:bit, IsDeleted:bit",
            new object[] { 501L, 40L, 60L, 2L, "answer.pdf", 1.5m, "/u/answer.pdf", true, false });

        [Fact]
        public async Task TheTopicTreeAndCountsAreRead()
        {
            // The lower-case parentID column is read into Parent_ID; a root topic has parent 0
            // here.
            Answer("dbo.Get_LMS_Topic_Hierarchy", Table("Ref_Topic_ID:bigint, Topic_Name:nvarchar, parentID:bigint, Topic_Image:nvarchar, Topic_Description:nvarchar, IsAssignmentAvailable:int", new object[] { 8L, "Safety", 0L, null, "All safety", 1 }));
            // The trailing null argument is the expired filter; it is sent as DBNull rather than
            // left out.
            var topic = Assert.Single(await dal.GetTopicHierarchies(5, 3, "Pending", "Y", "Learner", "L1", null));
            Assert.Equal((8L, 0L, 1), (topic.Ref_Topic_ID, topic.Parent_ID, topic.IsAssignmentAvailable));
            // The first argument is the user, sent widened to long.
            Assert.Equal((5L, "Pending", DBNull.Value), (Sent("dbo.Get_LMS_Topic_Hierarchy")["@UserId"], Sent("dbo.Get_LMS_Topic_Hierarchy")["@Assignment_Status"], Sent("dbo.Get_LMS_Topic_Hierarchy")["@IsExpired"]));

            Answer("dbo.Get_ASS_Assignment_Count", Table("Total:int, Pending:int", new object[] { 4, 1 }));
            // Counts come back as a raw DataTable rather than mapped objects, so callers index
            // Rows and columns by name. The second argument 8 becomes the topic parameter.
            Assert.Equal(4, (await dal.Get_Assignments_Count(5, 8, 3, "Learner", "Y", "L1", true, "Pending")).Rows[0]["Total"]);
            Assert.Equal((8L, "Learner", true), (Sent("dbo.Get_ASS_Assignment_Count")["@Ref_Assignment_Topic_ID"], Sent("dbo.Get_ASS_Assignment_Count")["@Role"], Sent("dbo.Get_ASS_Assignment_Count")["@IsExpired"]));
        }

        [Fact]
        public async Task AUsersAssignmentsAreListedWithTheirFilesAndAttemptsAndOneIsDetailed()
        {
            // Five result sets in the order the reader takes them: assignment rows, assignment
            // attachments, submission formats, attempt history, then submitted files.
            Answer("dbo.Get_ASS_UserAndAssignment_Mapping",
                Table("Ref_UserAssignment_Mapping_ID:bigint, Ref_Assignment_ID:bigint, Ref_Assignment_Name:nvarchar, Ref_Assignment_Topic_ID:bigint, UserID:bigint, Assign_Datetime:datetime, DueDate:datetime, ExpiryDate:datetime, NoOfAttempts:int, Assign_Attempts:bigint, Score:nvarchar, Marks:nvarchar, DisplayTypeScore:nvarchar, DisplayTypeMarks:nvarchar, CurentAttemptStatus:nvarchar, Assignment_Status:nvarchar, ReviewedComment:nvarchar, LastAttemptedDatetime:datetime, ShortDescription:nvarchar, LongDescription:nvarchar, InstructionMessage:nvarchar, AcknowledgeMessage:nvarchar, IsMandatory:bit, IsCatalogue:bit, IsCertificate:bit, CertificateDatetime:datetime, Level_Name:nvarchar, ThumbnailImageUrl:nvarchar, Ref_FF_ID:bigint",
                    new object[] { 40L, 30L, "Essay", 8L, 5L, Day, null, null, 1, 3L, "70", "7", "%", "pts", "Reviewed", "Graded", "Good", Day, "Short", "Long", null, null, true, false, false, null, "L1", null, null }),
                Attachments(),
                Table("Ref_Assignment_Submission_ID:bigint, Ref_Assignment_ID:bigint, Ref_SubmissionFormat_ID:bigint, FormatType:nvarchar, File_Size:int, serverPurchaseEnable:int", new object[] { 71L, 30L, 2L, "PDF", 10, null }),
                Table("Ref_UserAssignment_Mapping_ID:bigint, Ref_UserAssignment_Log_ID:bigint, Ref_Assignment_ID:bigint, Ref_Assignment_Name:nvarchar, Ref_Assignment_Topic_ID:bigint, UserID:bigint, Assign_Datetime:datetime, DueDate:datetime, ExpiryDate:datetime, NoOfAttempts:int, Assign_Attempts:bigint, Score:nvarchar, Marks:nvarchar, Assignment_Status:nvarchar, ReviewedComment:nvarchar, LastAttemptedDatetime:datetime, ShortDescription:nvarchar, LongDescription:nvarchar, InstructionMessage:nvarchar, AcknowledgeMessage:nvarchar, IsMandatory:bit, Assignment_ratings:nvarchar, Comment:nvarchar, Ref_Username:nvarchar, IsCertificate:bit",
                    new object[] { 40L, 60L, 30L, "Essay", 8L, 5L, Day, null, null, 1, 3L, "70", "7", "Graded", null, Day, null, null, null, null, true, "4", "Well argued", "Ann", false }),
                SubmittedFiles());
            // One assignment row yields one assignment, with its attachment and format lists
            // filled from the second and third sets.
            var assignment = Assert.Single(await dal.GetUserViewAssignment(5, 8, 3, "Graded", "Y", "L1", false));
            Assert.Equal(("Essay", "brief.pdf", "PDF"), (assignment.Ref_Assignment_Name, assignment.LstAssignmentAttachment[0].Attachment_Name, assignment.LstAssignmentSubmissionDetails[0].FormatType));
            var attempt = Assert.Single(assignment.LstAttemptedHistory);
            // TrainerComment takes the attempt's Comment column, not ReviewedComment. The attempt
            // table has no Level_Name column, and the assignment row and the level argument both
            // hold L1 here. Each attempt carries the assignment's attachments alongside its own
            // submitted files.
            Assert.Equal(("Well argued", "L1", "answer.pdf", "brief.pdf"), (attempt.TrainerComment, attempt.Level_Name, attempt.LstSubmittedAttachment[0].Attachment_Name, attempt.LstAssignmentAttachment[0].Attachment_Name));
            // The second argument travels as the topic ID.
            Assert.Equal(8L, Sent("dbo.Get_ASS_UserAndAssignment_Mapping")["@Ref_Topic_ID"]);

            // Details use three sets: the assignment, its attachments and its submission formats.
            // This format table has no FormatType column, unlike the one in the user view.
            Answer("dbo.Get_ASS_Assignment_Details",
                Table("Ref_Assignment_ID:bigint, Ref_Assignment_Name:nvarchar, Ref_Assignment_Topic_ID:bigint, Ref_Trainer_ID:bigint, Ref_Category_ID:bigint, Ref_Training_ID:bigint, Ref_ScoreDisplayType_ID:bigint, AssignmentLevel:nvarchar, ManDays:decimal, ShortDescription:nvarchar, LongDescription:nvarchar, PassingPercentage:int, IsMandatory:bit, IsCatalogue:bit, IsCertificate:bit, TotalMarks:int, InstructionMessage:nvarchar, AcknowledgeMessage:nvarchar, Assign_Attempts:int, IsActive:bit, IsDeleted:bit, CreatedDatetime:datetime, CreatedBy:nvarchar, ThumbnailImageUrl:nvarchar, ThumbnailImageName:nvarchar, Ref_FF_ID:bigint",
                    new object[] { 30L, "Essay", 8L, 9L, null, null, 1L, "L1", 1.5m, "Short", null, 60, true, false, false, 10, null, null, 3, true, false, Day, "admin", null, null, null }),
                Attachments(),
                Table("Ref_Assignment_Submission_ID:bigint, Ref_Assignment_ID:bigint, Ref_SubmissionFormat_ID:bigint, File_Size:int, serverPurchaseEnable:int", new object[] { 71L, 30L, 2L, 10, 1 }));
            // The second and third arguments are sent as the assignment and trainer IDs.
            var details = Assert.Single(await dal.GetAssignment(3, 30, 9));
            // The names cross over. The Attachment_File_URL column lands in Attachment_Path, and
            // File_URL lands in Attachment_File_URL; the fixture's distinct values show which is
            // which.
            Assert.Equal((60, "/f/brief.pdf", "/a/brief.pdf", 10), (details.PassingPercentage, details.ListAssignmentAttachment[0].Attachment_File_URL, details.ListAssignmentAttachment[0].Attachment_Path, details.ListAssignmentSubmissionDetails[0].File_Size));
            Assert.Equal((30L, 9L), (Sent("dbo.Get_ASS_Assignment_Details")["@Ref_Assignment_ID"], Sent("dbo.Get_ASS_Assignment_Details")["@Ref_Trainer_ID"]));
        }

        [Fact]
        public async Task ASubmissionWritesAStatusThenEachFileUnderItsLog()
        {
            // The status procedure's Msg is the new log ID as text. Here 60 is then sent as the
            // log ID of every file.
            Answer("dbo.Manage_ASS_UserAssignment_Status", Table("Msg:nvarchar", new object[] { "60" }));
            Also("dbo.Manage_ASS_UserAssignment_Attachment", Table("Msg:nvarchar", new object[] { "OK" }));
            // The first file's own log ID 1 and the second file's unset one are both replaced by
            // the returned 60. The second file sets little beyond its mapping and domain.
            var files = new List<UserAssignmentAttachment> {
                new UserAssignmentAttachment { Ref_UserAssignment_Mapping_ID = 40, Ref_UserAssignment_Log_ID = 1, Attachment_Name = "a.pdf", Attachment_Size = 1.5m, Ref_Domain_ID = 3, Ref_User = "u5", Ref_Assignment_ID = "30" },
                new UserAssignmentAttachment { Ref_UserAssignment_Mapping_ID = 40, Attachment_Name = "b.pdf", Ref_Domain_ID = 3 } };
            // The last two arguments are passed through to the status call as learning path and
            // coupon code.
            Assert.Equal("SUCCESS", await dal.Manage_UserAssignment_Submission(files, "u5", "lp1", "C10"));
            // The status call is recorded first, before any attachment call.
            var status = Db.Calls[0];
            // A submission writes the status Under Review with no review time. Mapping 40 is taken
            // from the files.
            Assert.Equal(("dbo.Manage_ASS_UserAssignment_Status", "Under Review", 40L, "lp1", "C10", DBNull.Value), (status.Procedure, status.Parameters["@Assignment_Status"], status.Parameters["@Ref_UserAssignment_Mapping_ID"], status.Parameters["@Ref_LP_ID"], status.Parameters["@CouponCode"], status.Parameters["@ReviewedDatetime"]));
            // One attachment call per file, in list order.
            Assert.Equal(new object[] { "a.pdf", "b.pdf" }, Db.Calls.Skip(1).Select(c => c.Parameters["@Attachment_Name"]));
            Assert.All(Db.Calls.Skip(1), c => Assert.Equal(60L, c.Parameters["@Ref_UserAssignment_Log_ID"]));

            // A Msg of 0 is read as failure. FAILED is returned and no file is written, so only
            // the status call is recorded.
            Answer("dbo.Manage_ASS_UserAssignment_Status", Table("Msg:nvarchar", new object[] { "0" }));
            Assert.Equal("FAILED", await dal.Manage_UserAssignment_Submission(files, "u5", null, null));
            Assert.Single(Db.Calls);
            // An empty file list also yields FAILED.
            Assert.Equal("FAILED", await dal.Manage_UserAssignment_Submission(new List<UserAssignmentAttachment>(), "u5", null, null));

            Answer("dbo.Manage_ASS_UserAssignment_Status", Table("Msg:nvarchar", new object[] { "61" }));
            // A review goes straight through the same status procedure; its Msg comes back
            // unchanged, so 61 is returned as is.
            var review = new UserAssignmentStatus { Ref_UserAssignment_Mapping_ID = 40, Ref_UserAssignment_Log_ID = 60, Assignment_Status = "Graded", AssignmentScore = 7.5m, ReviewedBy_UserID = 9, ReviewedDatetime = Day, Comment = "Good" };
            Assert.Equal("61", await dal.Manage_ASS_UserAssignment_Status(review, "t9", null, null));
            // Score, reviewer and review time are sent as given, the reviewer widened to long.
            Assert.Equal((7.5m, 9L, Day), (Sent("dbo.Manage_ASS_UserAssignment_Status")["@AssignmentScore"], Sent("dbo.Manage_ASS_UserAssignment_Status")["@ReviewedBy_UserID"], Sent("dbo.Manage_ASS_UserAssignment_Status")["@ReviewedDatetime"]));
        }

        [Fact]
        public async Task AnAssignmentIsAuthoredWithItsTrainerAttachmentsAndFormats()
        {
            // Msg 1234 is the new assignment's ID as text; the three Also answers serve the
            // follow-up procedures.
            Answer("dbo.Manage_ASS_Assignment", Table("Msg:nvarchar", new object[] { "1234" }));
            Also("dbo.Manage_ASS_TrainerAssignment_Mapping", Table("Msg:nvarchar", new object[] { "OK" }));
            Also("dbo.Manage_ASS_AssignmentAttachment", Table("Msg:nvarchar", new object[] { "OK" }));
            Also("dbo.Manage_ASS_AssignmentSubmission_Details", Table("Msg:nvarchar", new object[] { "OK" }));
            // No Ref_Assignment_ID is set, so the first call sends DBNull for it. The attachment's
            // own Ref_Assignment_ID 1 is replaced by the returned 1234 in its call.
            var assignment = new clsAssignment { Ref_Assignment_Name = "Essay", Ref_Trainer_ID = 9, Ref_Domain_ID = 3, ManDays = 1.5m, IsActive = true, Assignment_CreateDatetime = Day,
                ListAssignmentAttachment = new List<AssignmentAttachment> { new AssignmentAttachment { Ref_Assignment_ID = 1, Attachment_Name = "brief.pdf", AllowDownload = true } },
                ListAssignmentSubmissionDetails = new List<AssignmentSubmissionDetails> { new AssignmentSubmissionDetails { Ref_SubmissionFormat_ID = 2, serverPurchaseEnable = 1 } } };
            Assert.Equal("SUCCESS", await dal.Manage_Assess_Assignment(assignment));
            // The order is fixed: assignment, trainer mapping, then the attachment and
            // submission-format calls, one each here because each list has one entry.
            Assert.Equal(new[] { "dbo.Manage_ASS_Assignment", "dbo.Manage_ASS_TrainerAssignment_Mapping", "dbo.Manage_ASS_AssignmentAttachment", "dbo.Manage_ASS_AssignmentSubmission_Details" }, Db.Calls.Select(c => c.Procedure));
            Assert.All(Db.Calls.Skip(1), c => Assert.Equal(1234L, c.Parameters["@Ref_Assignment_ID"]));
            Assert.Equal((DBNull.Value, 1.5m), (Db.Calls[0].Parameters["@Ref_Assignment_ID"], Db.Calls[0].Parameters["@ManDays"]));
            // serverPurchaseEnable is sent under a parameter with a different name.
            Assert.Equal(1, Sent("dbo.Manage_ASS_AssignmentSubmission_Details")["@VimeoServerPurchaseEnable"]);

            // EXISTED from the first procedure is handed back unchanged as the result.
            Answer("dbo.Manage_ASS_Assignment", Table("Msg:nvarchar", new object[] { "EXISTED" }));
            Assert.Equal("EXISTED", await dal.Manage_Assess_Assignment(assignment));
            Answer("dbo.Manage_ASS_Assignment", Table("Msg:nvarchar", new object[] { "0" }));
            // A Msg of 0 gives FAILEDDETILS and stops before the trainer mapping, leaving one
            // recorded call.
            Assert.Equal("FAILEDDETILS", await dal.Manage_Assess_Assignment(assignment));
            Assert.Single(Db.Calls);
        }

        [Fact]
        public async Task ATrainersReviewQueueGroupsLearnersAndAttempts()
        {
            // The first three sets nest: assignments, learners per assignment, attempts per
            // learner. Submitted files and assignment attachments follow, in the reverse order
            // from the user view. Bob's row names assignment 31, which has no assignment row, so
            // he does not appear.
            Answer("dbo.Get_ASS_Assignment_ForTrainerReview",
                Table("Ref_Assignment_ID:bigint, Ref_Assignment_Name:nvarchar, CreatedDatetime:datetime", new object[] { 30L, "Essay", Day }),
                Table("Ref_Assignment_ID:bigint, UserID:bigint, Ref_Username:nvarchar", new object[] { 30L, 5L, "Ann" }, new object[] { 31L, 6L, "Bob" }),
                Table("Ref_UserAssignment_Mapping_ID:bigint, Ref_UserAssignment_Status_ID:bigint, Ref_UserAssignment_Log_ID:bigint, Ref_Assignment_ID:bigint, Ref_Assignment_Name:nvarchar, Ref_Assignment_Topic_ID:bigint, Ref_Topic_Name:nvarchar, UserID:bigint, Ref_Username:nvarchar, User_Email:nvarchar, Assignment_SubmissionDate:datetime, Ref_Trainer_ID:bigint, Ref_AssignmentType_ID:bigint, Ref_Level_ID:bigint, Ref_Category_ID:bigint, Ref_ScoreDisplayType_ID:bigint, ManDays:decimal, IsMandatory:bit, IsCatalogue:bit, IsCertificate:bit, ShortDescription:nvarchar, LongDescription:nvarchar, Assign_Datetime:datetime, DueDate:datetime, ExpiryDate:datetime, PassingPercentage:int, AssignmentScore:nvarchar, TotalMarks:int, InstructionMessage:nvarchar, AcknowledgeMessage:nvarchar, CurrentAttempt:int, TotalAttempts:int, Assign_Attempts:int, Assignment_Status:nvarchar, Assignment_ratings:nvarchar, reviewAssignmentComment:nvarchar, ReviewedBy_UserID:bigint, ReviewedDateTime:datetime, IsActive:bit, IsDeleted:bit, Assignment_CreateDatetime:datetime, Ref_Domain_ID:bigint, Topic_Name:nvarchar, Ref_FF_ID:bigint",
                    new object[] { 40L, 50L, 60L, 30L, "Essay", 8L, "Safety", 5L, "Ann", "a@x.org", Day, 9L, null, null, null, null, null, true, null, null, null, null, Day, null, null, 60, "7", 10, null, null, 1, 3, 3, "Under Review", null, "Check sources", null, null, true, false, Day, 3L, "Safety", null }),
                SubmittedFiles(),
                Attachments());
            // The first and last arguments are sent as the trainer ID and the status.
            var queue = Assert.Single(await dal.Get_ReviewViewAssignment(9, 3, 8, "Under Review"));
            var learner = Assert.Single(queue.ListUserList);
            var attempt = Assert.Single(learner.ListUserGradedNonGradedList);
            // Comment is filled from reviewAssignmentComment. The submitted file row shares the
            // attempt's mapping 40 and log 60, and AllowDownload comes from the attachment set.
            Assert.Equal(("Ann", "Check sources", "answer.pdf", true), (learner.Ref_Username, attempt.Comment, attempt.LstUserAssignmentAttachment[0].Attachment_Name, attempt.LstAssignmentAttachment[0].AllowDownload));
            Assert.Equal((9L, "Under Review"), (Sent("dbo.Get_ASS_Assignment_ForTrainerReview")["@Ref_Trainer_ID"], Sent("dbo.Get_ASS_Assignment_ForTrainerReview")["@Assignment_Status"]));
        }
    }
}
