/*
 * Each test primes a stored procedure reply, drives the admin or learner decision-tree data-access
 * object, and checks the mapped result and the parameters sent. The admin save test parses a
 * nested JSON tree and then reads Db.Calls in order. The first call inserts the tree and returns
 * its numeric id, and every later call inserts one node carrying that id and its parent's node id.
 * The learner tests cover browsing trees and recording a session as a timeline: time spent,
 * per-node status and comments are all keyed by the timeline id that the add call returns.
 */
using Galravia.API.DataAccessLayer.Admin.DecisionTree;
using Galravia.API.DataAccessLayer.DecisionTree;
using Galravia.API.Entity.Admin.DecisionTree;
using Galravia.API.Entity.DecisionTree;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Audience
{
    public class DecisionTreeTests
    {
        private readonly DTDataAccessLayer admin = Create<DTDataAccessLayer>();
        private readonly DecisionTreeDataAccessLayer learner = Create<DecisionTreeDataAccessLayer>();
        /// <summary>
        /// Fixed GUIDs let the checks compare the values sent to and read back from the procedures
        /// exactly.
        /// </summary>
        private static readonly Guid Tree = Guid.Parse("11111111-1111-1111-1111-111111111111");
        private static readonly Guid Node = Guid.Parse("22222222-2222-2222-2222-222222222222");

        [Fact]
        public async Task ATreeIsSavedParentFirstFromItsJsonAndReadBack()
        {
            // The tree insert's reply supplies Ref_DT_Tree_Id 77, which every node insert in this
            // test then carries.
            Answer("dbo.ManageDecisionTree", Table("Ref_DT_Tree_Id:bigint", new object[] { 77L }));
            // The JSON holds one tree, t1, with two top-level nodes: n1, which contains n2, which
            // contains n3, and n4, which has no children and no title.
            const string json = "[{\"id\":\"t1\",\"name\":\"Router\",\"identifier\":\"rt\",\"Ref_Topic_ID\":8,\"nodes\":[{\"id\":\"n1\",\"title\":\"Start\",\"IsBody\":true,"
                + "\"children\":[{\"id\":\"n2\",\"title\":\"Reboot\",\"AttachFAQ\":\"f1\",\"children\":[{\"id\":\"n3\"}]}]},{\"id\":\"n4\"}]}]";
            // On success the method returns this fixed message rather than the tree id.
            Assert.Equal("Data inserted successfully.", await admin.SaveDecisionTreeNode(new ClsAdminInputDecisionTrees { Nodes = json, Ref_Domain_ID = 3 }, "u1"));

            // Call 0 is the tree insert (operation IT); the absent category becomes 0 and the
            // absent search keywords become an empty string.
            var tree = Db.Calls[0].Parameters;
            Assert.Equal(("IT", "t1", "rt", 8L, 0L, ""), (tree["@dbOperation"], tree["@TreeId"], tree["@Identifier"], tree["@Ref_Topic_ID"], tree["@Ref_Category_Id"], tree["@searchKeywords"]));
            var nodes = Db.Calls.Skip(1).Select(c => c.Parameters).ToList();
            // Nodes are sent depth-first with each parent before its children, so n1, n2, n3 come
            // before the sibling n4, and a parent's row exists before any child refers to it.
            Assert.Equal(new object[] { "n1", "n2", "n3", "n4" }, nodes.Select(p => p["@NodeId"]));
            // Top-level nodes n1 and n4 send DBNull as the parent, while nested nodes send their
            // parent's id.
            Assert.Equal(new object[] { DBNull.Value, "n1", "n2", DBNull.Value }, nodes.Select(p => p["@ParentNodeId"]));
            Assert.All(nodes, p => Assert.Equal((77L, "ITN"), (p["@Ref_DT_Tree_Id"], p["@dbOperation"])));
            // Booleans are sent as the strings "True" and "False"; a missing IsAction becomes
            // "False" and a missing AttachFAQ becomes an empty string.
            Assert.Equal(("Start", "True", "False", ""), (nodes[0]["@Title"], nodes[0]["@IsBody"], nodes[0]["@IsAction"], nodes[0]["@AttachFAQ"]));
            // A missing title becomes DBNull, unlike AttachFAQ, which defaults to an empty string.
            Assert.Equal(("f1", DBNull.Value), (nodes[1]["@AttachFAQ"], nodes[3]["@Title"]));

            Answer("dbo.ManageDecisionTree", Table("NodeId:nvarchar, Title:nvarchar", new object[] { "n1", "Start" }));
            // Reading a tree uses operation S on the same procedure and returns the raw table, so
            // the check reads row 0 by column name.
            Assert.Equal("Start", (await admin.GetDecisionTreeNode(new ClsDecisionTreeNodeRequest { TreeId = "t1", Ref_Domain_ID = 3 }, "u1")).Rows[0]["Title"]);
            Assert.Equal(("S", "t1"), (Sent("dbo.ManageDecisionTree")["@dbOperation"], Sent("dbo.ManageDecisionTree")["@TreeId"]));
        }

        /// <summary>
        /// Lower-case "delete" maps to A, not D, so the action key is matched case-sensitively.
        /// </summary>
        [Theory]
        [InlineData("DELETE", "D")]
        [InlineData("ACTIVATE", "A")]
        [InlineData("delete", "A")]
        public async Task TreesAreManagedAndIdentifiersChecked(string action, string operation)
        {
            Answer("dbo.ManageDecisionTree", Table("Result:nvarchar", new object[] { "1" }));
            // The selected codes are sent as one comma-joined string, and the domain id stays a
            // string.
            admin.ManageDecisionTree(new ClsManageDecisionTree { selectedCodes = "t1,t2", actionKey = action, Ref_Domain_ID = "3" });
            Assert.Equal((operation, "t1,t2", "3"), (Sent("dbo.ManageDecisionTree")["@dbOperation"], Sent("dbo.ManageDecisionTree")["@selectedCodes"], Sent("dbo.ManageDecisionTree")["@Ref_Domain_ID"]));

            // Identifier validation goes through the same procedure with operation Validate and
            // returns the Result text, here "1".
            Assert.Equal("1", await admin.ValidateIdentifier("rt", 3, "u1"));
            Assert.Equal(("Validate", "rt"), (Sent("dbo.ManageDecisionTree")["@dbOperation"], Sent("dbo.ManageDecisionTree")["@Identifier"]));
        }

        [Fact]
        public async Task ALearnerBrowsesTreesByFilterRecencySearchesAndBookmarks()
        {
            Answer("API.GetUserDecisionTreeFilters", Table("ObjectCodeOrID:nvarchar, ObjectName:nvarchar, Ref_Category_ID:bigint, Ref_Training_ID:bigint", new object[] { "c1", "Network", 4L, 0L }));
            // The Ref_Category_ID column maps to CategoryID; the filter code is sent as it was
            // given.
            Assert.Equal(("Network", 4L), (await learner.GetUserDecisionTreeFilters(3, 5, "CATEGORY")).Select(f => (f.ObjectName, f.CategoryID)).Single());
            Assert.Equal("CATEGORY", Sent("API.GetUserDecisionTreeFilters")["@FilterCode"]);

            Answer("API.GetUserDecisionTree", Table("TopicID:bigint, TrainingID:bigint, CategoryID:bigint, FormVersionCode:uniqueidentifier, FormName:nvarchar, JSFilePath:nvarchar, SearchKeywords:nvarchar", new object[] { 8L, 0L, 4L, Tree, "Router", "/t.js", "wifi" }));
            // FormVersionCode maps to DecisionTreeCode and FormName to DecisionTreeName, and the
            // user argument 5 goes out as @Ref_User_ID.
            Assert.Equal((Tree, "Router", "wifi"), (await learner.GetUserDecisionTree(3, 5)).Select(t => (t.DecisionTreeCode, t.DecisionTreeName, t.SearchKeywords)).Single());
            Assert.Equal(5L, Sent("API.GetUserDecisionTree")["@Ref_User_ID"]);

            // Recently accessed and most searched trees share this three-column shape.
            const string Short = "FormVersionCode:uniqueidentifier, FormName:nvarchar, JSFilePath:nvarchar";
            Answer("API.GetUserRecentlyAccessedDecisionTree", Table(Short, new object[] { Tree, "Router", "/t.js" }));
            Assert.Equal("/t.js", Assert.Single(await learner.GetUserRecentlyAccessedDecisionTree(3, 5)).JSFilePath);
            Answer("API.GetUserMostSearchedDecisionTree", Table(Short, new object[] { Tree, "Router", "/t.js" }));
            Assert.Equal(Tree, Assert.Single(await learner.GetUserMostSearchedDecisionTree(3, 5)).DecisionTreeCode);

            Answer("API.GetUserDecisionTreeBookmarks", Table("DecisionTreeCode:uniqueidentifier, TreeNodeCode:uniqueidentifier, FormCreatorFieldName:nvarchar, Description:nvarchar", new object[] { Tree, Node, "Reboot", "Turn it off" }));
            // FormCreatorFieldName surfaces as the bookmark's Name.
            Assert.Equal((Node, "Reboot"), (await learner.GetUserDecisionTreeBookmarks(3, 5)).Select(b => (b.TreeNodeCode, b.Name)).Single());
        }

        [Fact]
        public async Task ALearnersProgressIsRecordedAsTimelineTimeNodeStatusAndComments()
        {
            Answer("API.AddUserDecisionTreeTimeline", Table("TimelineID:bigint", new object[] { 900L }));
            // The bigint TimelineID 900 comes back as the string "900", and later calls in this
            // test pass it in as timelineId.
            Assert.Equal("900", await learner.AddUserDecisionTreeTimeline(new ClsDecisionTreeTimeline { domainId = 3, userId = 5, dcisionTreeCode = Tree, ticketNo = "T-1", timeSpent = 0 }));
            Assert.Equal((Tree, "T-1"), (Sent("API.AddUserDecisionTreeTimeline")["@DcisionTreeCode"], Sent("API.AddUserDecisionTreeTimeline")["@TicketNo"]));

            Answer("API.SetUserDecisionTreeTimeSpent", Table("Result:nvarchar", new object[] { "UPDATED" }));
            Assert.Equal("UPDATED", await learner.SetUserDecisionTreeTimeSpent(new ClsDecisionTreeTimeline { domainId = 3, timelineId = 900, timeSpent = 120 }));
            // Both the timeline id and the time spent are sent as longs.
            Assert.Equal((900L, 120L), (Sent("API.SetUserDecisionTreeTimeSpent")["@Ref_Timeline_ID"], Sent("API.SetUserDecisionTreeTimeSpent")["@TimeSpent"]));

            Answer("API.SetUserDecisionTreeNodeStatus", Table("Result:nvarchar", new object[] { "SAVED" }));
            Assert.Equal("SAVED", await learner.SetUserDecisionTreeNodeStatus(new ClsDecisionTreeNodeStatus { domainId = 3, userId = 5, timelineId = 900, treeNodeCode = Node, isBookmarked = true, nodeStatus = "RESOLVED", comments = "Worked", action = "COMMENT" }));
            var sent = Sent("API.SetUserDecisionTreeNodeStatus");
            // isLiked is never set on the request, so it goes out as false next to the explicit
            // bookmark flag.
            Assert.Equal((Node, true, false, "RESOLVED", "Worked", "COMMENT"), (sent["@TreeNodeCode"], sent["@IsBookmarked"], sent["@IsLiked"], sent["@NodeStatus"], sent["@Comments"], sent["@Action"]));

            Answer("API.GetUserDecisionTreeNodeStatus", Table("TreeNodeCode:uniqueidentifier, IsExpand:bit, IsLiked:bit, IsBookmarked:bit, NodeStatus:nvarchar", new object[] { Node, true, false, true, "RESOLVED" }));
            // The node code is passed in as a string and sent unchanged, while the returned row
            // maps it back to a Guid.
            var status = Assert.Single(await learner.GetUserDecisionTreeNodeStatus(3, 5, 900, Node.ToString()));
            Assert.Equal((Node, true, "RESOLVED"), (status.treeNodeCode, status.isBookmarked, status.nodeStatus));
            Assert.Equal(Node.ToString(), Sent("API.GetUserDecisionTreeNodeStatus")["@TreeNodeCode"]);

            Answer("API.GetUserDecisionTreeNodeComment", Table("Comment:nvarchar, CommentDate:nvarchar, CommentTime:nvarchar", new object[] { "Worked", "2026-01-05", "10:00" }));
            Assert.Equal("Worked", Assert.Single(await learner.GetUserDecisionTreeNodeComment(3, 5, 901)).Comment);
            // The third argument, 901, is sent as the long @TimelineNodeID.
            Assert.Equal(901L, Sent("API.GetUserDecisionTreeNodeComment")["@TimelineNodeID"]);
        }
    }
}
