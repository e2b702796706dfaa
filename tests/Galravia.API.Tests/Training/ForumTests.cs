/*
 * Tests two forum data layers. The learner layer answers synchronously with DataSets, DataTables
 * or the first cell of a Result table, and the admin layer's methods are awaited. Several learner
 * methods share one procedure for posts and one for answers and differ only by the @Flag they
 * send, so each check reads back the flag with the other parameters. The parameters read back
 * after each call belong to that call.
 */
using Galravia.API.Entity.Admin.Forum;
using Galravia.API.Entity.Forum;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;
using AdminForum = Galravia.API.DataAccessLayer.Admin.Forum.ForumDataAccessLayer;
using LearnerForum = Galravia.API.DataAccessLayer.Forum.ForumDataAccessLayer;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Forums for learners (forums, posts, flags and reactions, answers, members, interests) and their moderation.
    /// </summary>
    public class ForumTests
    {
        private readonly LearnerForum forum = Create<LearnerForum>();
        private readonly AdminForum admin = Create<AdminForum>();

        /// <summary>
        /// GetForumPostsList, ManageForumPosts, ValidateForumPost, DeleteRequest, AllFlags and
        /// PostAction all call this one procedure.
        /// </summary>
        private const string Posts = "dbo.USP_ManageForumPosts";
        /// <summary>
        /// AnswerAction and ManageForumPostAnswers share this procedure.
        /// </summary>
        private const string Answers = "dbo.USP_ManageForumPostAnswers";

        /// <summary>
        /// A one-row, one-column Result table, which is the shape the string-returning forum
        /// methods read their reply from.
        /// </summary>
        private static SqlServerStub.StubResultSet Reply(string text) => Table("Result:nvarchar", new object[] { text });

        [Fact]
        public void ForumsAreListedFilteredOpenedAndManaged()
        {
            Answer("dbo.USP_ManageForums", One("Ref_Forum_ID:bigint, ForumName", ("ForumName", "Safety")));
            // The raw DataSet is returned, and flag MY is sent along with the user code as
            // @CreatedBy.
            Assert.Equal("Safety", forum.GetForumList(3, "u1", "MY").Tables[0].Rows[0]["ForumName"]);
            Assert.Equal(("MY", "u1"), (Sent("dbo.USP_ManageForums")["@Flag"], Sent("dbo.USP_ManageForums")["@CreatedBy"]));

            Answer("API.GetForumLists", One("Ref_Forum_ID:bigint, ForumIdentifier, ForumName, ForumDescription, Is_Active:bit", ("Ref_Forum_ID", 4L), ("Is_Active", false)));
            // GetForumLists maps to typed rows, keeps Is_Active false, and sends the id list as
            // one comma-separated string.
            var listed = Assert.Single(forum.GetForumLists("u1", new ClsForumFilter { DomainID = 3, Ref_Forum_IDs = "4,5" }));
            Assert.Equal((4L, false), (listed.Ref_Forum_ID, listed.Is_Active));
            Assert.Equal("4,5", Sent("API.GetForumLists")["@Ref_Forum_IDs"]);

            Answer("dbo.USP_ManageForums", One("Ref_Post_ID:bigint, PostTitle", ("PostTitle", "Helmets")), One("Ref_Post_ID:bigint, Hashtag"));
            // Both result sets survive in the DataSet: posts first, hashtags second.
            var posts = forum.GetPostsByForumId(3, 4, 11);
            Assert.Equal((2, "Helmets"), (posts.Tables.Count, posts.Tables[0].Rows[0]["PostTitle"]));
            // The flag is GETPOSTs, the forum id goes out as the string 4, and the poster id as a
            // long.
            Assert.Equal(("GETPOSTs", "4", 11L), (Sent("dbo.USP_ManageForums")["@Flag"], Sent("dbo.USP_ManageForums")["@Ref_Forum_ID"], Sent("dbo.USP_ManageForums")["@PostedBy"]));

            Answer("dbo.USP_ManageForums", Reply("FORUMADDED"));
            Assert.Equal("FORUMADDED", forum.ManageForum(new ForumModel { Ref_Domain_ID = 3, ForumName = "Safety", IsPublic = true, AdminUsers = "a,b", Flag = "I", PostRight = "ALL" }, "u1"));
            var sent = Sent("dbo.USP_ManageForums");
            // Admin users are sent under @adminUsers, and the public switch as a bool.
            Assert.Equal(("Safety", true, "a,b", "I", "ALL"), (sent["@ForumName"], sent["@IsPublic"], sent["@adminUsers"], sent["@Flag"], sent["@PostRight"]));
        }

        [Fact]
        public void PostsAreListedWrittenValidatedAskedToBeDeletedAndTheirEditsShown()
        {
            var request = new ForumPostRequestModel { Ref_Domain_id = 3, loggedUserId = 11, Posted_by = 12, Ref_Post_ID = 7 };
            Answer(Posts, One("Ref_Post_ID:bigint, PostTitle", ("Ref_Post_ID", 7L)));
            Assert.Equal(7L, forum.GetForumPostsList(request).Tables[0].Rows[0]["Ref_Post_ID"]);
            // Flag S is sent, with loggedUserId and Posted_by as @loggedUserId and @PostedBy.
            Assert.Equal(("S", 11L, 12L), (Sent(Posts)["@Flag"], Sent(Posts)["@loggedUserId"], Sent(Posts)["@PostedBy"]));

            var post = new ForumPostModel { Ref_Domain_ID = 3, Ref_Forum_ID = 4, PostTitle = "Helmets", Hashtags = "#ppe", Created_By = 11, ImageName = "h.png" };
            Answer(Posts, Reply("POSTADDED"));
            Assert.Equal("POSTADDED", forum.ManageForumPosts(post, "u1"));
            Assert.Equal(("I", "#ppe", 4L, "h.png"), (Sent(Posts)["@Flag"], Sent(Posts)["@Hashtags"], Sent(Posts)["@Ref_Forum_ID"], Sent(Posts)["@ImageName"]));

            Answer(Posts, Reply("VALID"));
            Assert.Equal("VALID", forum.ValidateForumPost(post));
            Assert.Equal(("V", "Helmets"), (Sent(Posts)["@Flag"], Sent(Posts)["@PostTitle"]));
            // Validation sends flag V and the title but leaves the hashtags out.
            Assert.False(Sent(Posts).ContainsKey("@Hashtags"));

            Answer(Posts, Reply("REQUESTED"));
            Assert.Equal("REQUESTED", forum.DeleteRequest(new DeletePostModal { Ref_Post_ID = 7, ReasonForDeletion = "Duplicate" }));
            // A delete request sends exactly three parameters, among them flag D and the reason.
            Assert.Equal(("D", "Duplicate", 3), (Sent(Posts)["@Flag"], Sent(Posts)["@ReasonForDeletion"], Sent(Posts).Count));

            Answer("dbo.USP_GetPostEditHistory", One("Ref_Post_ID:bigint, EditedOn:datetime"));
            // EditedOn holds Day, the value the row builder puts in a datetime column this test
            // left unset.
            Assert.Equal(Day, forum.GetForumPostsEditList(request).Tables[0].Rows[0]["EditedOn"]);
            Assert.Equal(7L, Sent("dbo.USP_GetPostEditHistory")["@Ref_Post_Id"]);
        }

        [Fact]
        public void PostsAndAnswersAreFlaggedAndReactedTo()
        {
            Answer(Posts, Many("Ref_Flag_ID:bigint, FlagName", new object[] { 1L, "Spam" }, new object[] { 2L, "Abuse" }));
            // AllFlags returns a DataTable of both flag rows and sends flag A.
            Assert.Equal(2, forum.AllFlags(3).Rows.Count);
            Assert.Equal("A", Sent(Posts)["@Flag"]);

            Answer(Posts, Reply("FLAGGED"));
            Assert.Equal("FLAGGED", forum.PostAction(new UserFlagModel { Ref_Post_Id = 7, Action_Value = "1", Ref_Domain_Id = 3, CreatedBy = 11, Flag = "FLAG" }));
            // The model's Flag is sent as is, with Action_Value as @objectValues and CreatedBy as
            // @PostedBy.
            Assert.Equal(("FLAG", "1", 11L), (Sent(Posts)["@Flag"], Sent(Posts)["@objectValues"], Sent(Posts)["@PostedBy"]));

            Answer(Answers, Reply("LIKED"));
            Assert.Equal("LIKED", forum.AnswerAction(new AnswerActionModel { Ref_Answer_Id = 9, Action_Value = "LIKE", Ref_Domain_Id = 3, CreatedBy = 11, Flag = "REACT" }));
            // On the answers procedure, CreatedBy is sent as @AnsweredBy and the answer id as a
            // long.
            Assert.Equal(("REACT", 9L, 11L), (Sent(Answers)["@Flag"], Sent(Answers)["@Ref_Answer_Id"], Sent(Answers)["@AnsweredBy"]));
        }

        [Fact]
        public void AFlagOrReactionWithoutAnAnswerFailsWhereASaveGivesEmptyText()
        {
            // With a Result table that has no rows, the action and delete-request methods throw
            // NullReferenceException, while the two save methods give an empty string.
            Answer(Posts, Many("Result"));
            Assert.Throws<NullReferenceException>(() => forum.PostAction(new UserFlagModel { Flag = "LIKE" }));
            Assert.Throws<NullReferenceException>(() => forum.DeleteRequest(new DeletePostModal { Ref_Post_ID = 7 }));
            Assert.Equal("", forum.ManageForumPosts(new ForumPostModel(), "u1"));
            Answer(Answers, Many("Result"));
            Assert.Throws<NullReferenceException>(() => forum.AnswerAction(new AnswerActionModel { Flag = "LIKE" }));
            Assert.Equal("", forum.ManageForumPostAnswers(new ReplyModel()));
        }

        [Fact]
        public void AnswersAndRepliesAreWritten()
        {
            Answer(Answers, Reply("ANSWERADDED"));
            // A reply is an answer with Parent_Answer_Id set, and it sends flag I.
            Assert.Equal("ANSWERADDED", forum.ManageForumPostAnswers(new ReplyModel { Ref_Post_ID = 7, Description = "Agreed", AnsweredBy = 11, Parent_Answer_Id = 9, Ref_Domain_Id = 3 }));
            Assert.Equal(("I", "Agreed", 9L), (Sent(Answers)["@Flag"], Sent(Answers)["@Description"], Sent(Answers)["@Parent_Answer_Id"]));
        }

        [Fact]
        public void MembersAreListedAndInvited()
        {
            Answer("dbo.USP_ManageForumInvite", One("Ref_User_ID:bigint, UserName", ("UserName", "Bob")));
            // The list kind MEMBERS is sent as the flag, and the forum id as a long.
            Assert.Equal("Bob", forum.GetForumUserList(3, 4, "MEMBERS").Tables[0].Rows[0]["UserName"]);
            Assert.Equal(("MEMBERS", 4L), (Sent("dbo.USP_ManageForumInvite")["@Flag"], Sent("dbo.USP_ManageForumInvite")["@Ref_Forum_Id"]));

            Answer("dbo.USP_ManageForumInvite", Reply("INVITED"));
            Assert.Equal("INVITED", forum.InviteMembers(new InviteRequestBO { Ref_Forum_Id = 4, userIds = "12,13", CreatedBy = 11, Ref_Domain_Id = 3 }));
            Assert.Equal(("I", "12,13"), (Sent("dbo.USP_ManageForumInvite")["@Flag"], Sent("dbo.USP_ManageForumInvite")["@UserIds"]));
        }

        [Fact]
        public async Task InterestsAreReadByLearnersAndManagedByAdmins()
        {
            Answer("dbo.USP_ManageUserInterest", Many("Interest", new object[] { "Safety" }, new object[] { "Health" }));
            // GetUserInterest returns a DataTable, with the flag and the creator taken from the
            // model.
            Assert.Equal(2, forum.GetUserInterest(new InterestBO { Ref_Domain_Id = 3, Created_By = 11, Flag = "S" }).Rows.Count);
            Assert.Equal(("S", 11L), (Sent("dbo.USP_ManageUserInterest")["@Flag"], Sent("dbo.USP_ManageUserInterest")["@Created_By"]));

            Answer("dbo.USP_ManageUserInterest", Reply("INTERESTADDED"));
            // Admin interest changes use the same procedure, but the call is awaited.
            Assert.Equal("INTERESTADDED", await admin.ManageUserInterest(new InterestBO { Interest = "Safety", Ref_Domain_Id = 3, Created_By = 1, Flag = "I" }));
            Assert.Equal(("Safety", "I"), (Sent("dbo.USP_ManageUserInterest")["@Interest"], Sent("dbo.USP_ManageUserInterest")["@Flag"]));
        }

        [Fact]
        public async Task ModeratorsManageActivityFlagsEditsAndDeletions()
        {
            Answer("dbo.USP_ManageForumActivity", Reply("ACTIVATED"));
            // Ref_Object_Id is a string and is sent under @Ref_Object_ID, with the object type and
            // the creator as a long.
            Assert.Equal("ACTIVATED", await admin.ManageForumActivity(new adminActivityBO { Ref_Object_Id = "7", Ref_Domain_Id = 3, Object_Type = "POST", Created_By = 1, Flag = "A" }));
            Assert.Equal(("7", "POST", 1L), (Sent("dbo.USP_ManageForumActivity")["@Ref_Object_ID"], Sent("dbo.USP_ManageForumActivity")["@Object_Type"], Sent("dbo.USP_ManageForumActivity")["@Created_By"]));

            Answer("dbo.USP_ForumFlagDetails", One("Ref_Post_ID:bigint, FlagCount:int", ("FlagCount", 3)));
            // The second argument is the logged user id.
            Assert.Equal(3, (await admin.GetFroumFlagDetails(3, 1)).Tables[0].Rows[0]["FlagCount"]);
            Assert.Equal(1L, Sent("dbo.USP_ForumFlagDetails")["@loggedUserId"]);

            // One request object serves both the edit-history read and the delete call.
            var request = new adminForumPostRequestModel { Ref_Domain_id = 3, loggedUserId = 1, Posted_by = 12, Ref_Post_ID = 7, Flag = "DELETE" };
            Answer("dbo.USP_GetPostEditHistory", One("Ref_Post_ID:bigint, PostTitle", ("PostTitle", "v2")));
            Assert.Equal("v2", (await admin.GetForumPostsEditList(request)).Tables[0].Rows[0]["PostTitle"]);
            // Posted_by and Ref_Post_ID become @PostedBy and @Ref_Post_Id.
            Assert.Equal((12L, 7L), (Sent("dbo.USP_GetPostEditHistory")["@PostedBy"], Sent("dbo.USP_GetPostEditHistory")["@Ref_Post_Id"]));

            Answer("dbo.USP_GetForumRequestForDeletion", One("Ref_Post_ID:bigint, ReasonForDeletion", ("ReasonForDeletion", "Duplicate")));
            // Pending deletion requests come back as a DataSet holding each post's reason.
            Assert.Equal("Duplicate", (await admin.GetForumDeleteDetails(3)).Tables[0].Rows[0]["ReasonForDeletion"]);

            Answer("dbo.USP_DeletePostDetails", Reply("DELETED"));
            // The delete returns its reply as the first cell of the first table and forwards the
            // request's Flag, logged user and post id.
            Assert.Equal("DELETED", (await admin.GetDeleteFlagPostsList(request)).Tables[0].Rows[0][0]);
            Assert.Equal(("DELETE", 1L, 7L), (Sent("dbo.USP_DeletePostDetails")["@Flag"], Sent("dbo.USP_DeletePostDetails")["@loggedUserId"], Sent("dbo.USP_DeletePostDetails")["@Ref_Post_ID"]));
        }
    }
}
