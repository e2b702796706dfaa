/*
 * Each test gives canned stored-procedure answers through Answer and Table, calls a
 * FAQDataAccessLayer method or its HTTP route, and checks two things: how the returned columns map
 * onto the entity objects, and which parameter values were sent. Answers and recorded calls live
 * in the SQL Server stub reached as Db, so the checks in each test rely on the answers it set just
 * before each call.
 */
using System.Text;
using Galravia.API.DataAccessLayer.Admin.FAQ;
using Galravia.API.Entity.Admin.FAQ;
using Galravia.API.Entity.Admin.Master;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Admin
{
    public class FAQTests
    {
        private readonly FAQDataAccessLayer dal = Create<FAQDataAccessLayer>();

        /// <summary>
        /// One column list in name:type form serves the list, detail and export answers. The same
        /// eight-value row therefore checks three mappings: TopicName, FAQ_Keywords and Sequence in
        /// GetFAQsList, Answer in GetFAQDetails, and QuestionID, FAQ_Question_Text and
        /// Set_FAQ_Sequence_No in GetFAQ.
        /// </summary>
        private const string FaqColumns = "Ref_QuestionAnswer_ID:bigint, Ref_FAQTopic_ID:bigint, FAQTopic_Name:nvarchar, FAQ_Question:nvarchar, FAQ_Answer:nvarchar, FAQ_Search_Keywords:nvarchar, Question_SequenceNo:int, Active_Flag:bit";

        [Fact]
        public async Task TopicsAreListedDetailedAndSwitched()
        {
            Answer("API.GetFAQTopic", Table("Ref_Topic_ID:bigint, ParentID:bigint, IsParent:int, Topic_Name:nvarchar, FAQTopic_Description:nvarchar, Topic_Image:nvarchar, IsActive:bit, Response:nvarchar",
                new object[] { 7L, 0L, 1, "Billing", "About bills", "b.png", true, "OK" }));
            var topics = await dal.GetTopic("u1", new ClsTopicDetails { domainID = 3, name = "Billing" });
            Assert.Equal(7, Assert.Single(topics).topicID);
            Assert.Equal("Billing", topics[0].name);
            Assert.True(topics[0].isActive);
            // The expected value 3L is boxed as a long, so the check passes only if @DomainID was
            // sent as Int64. The expected 2 for @Sequence below likewise needs Int32.
            Assert.Equal(3L, Sent("API.GetFAQTopic")["@DomainID"]);
            Assert.Equal("Billing", Sent("API.GetFAQTopic")["@TopicName"]);

            Answer("API.GetFAQTopicDetails", Table("Ref_FAQTopic_ID:bigint, FAQTopic_Name:nvarchar, FAQTopic_Description:nvarchar", new object[] { 7L, "Billing", "About bills" }));
            Assert.Equal("About bills", Assert.Single(await dal.GetTopicDetails("u1", 3, 7)).FAQTopicDesc);
            Assert.Equal(7L, Sent("API.GetFAQTopicDetails")["@Ref_Topic_ID"]);

            Answer("API.ActiveDeactiveFAQTopic", Table("Response:nvarchar", new object[] { "DEACTIVATED" }));
            var switched = await dal.ActiveDeactiveTopic("u1", new ClsActiveDeactiveTopic { domainID = 3, topicIDs = "7,8", action = "D" });
            Assert.Equal("DEACTIVATED", Assert.Single(switched).response);
            Assert.Equal("7,8", Sent("API.ActiveDeactiveFAQTopic")["@TopicIDs"]);
        }

        [Fact]
        public async Task FaqsAreSavedListedDetailedExportedSwitchedAndReordered()
        {
            Answer("API.AddModifyFAQ", Table("Result:nvarchar", new object[] { "FAQADDED" }));
            var saved = await dal.AddModifyFAQ("u1", new ClsFAQDetail { Ref_Domain_ID = 3, Ref_Topic_ID = 7, Question = "How do I pay?", Answer = "By card", FAQSearch = "pay", Sequence = 2, Active_Flag = true });
            Assert.Equal("FAQADDED", saved.message);
            Assert.Equal("How do I pay?", Sent("API.AddModifyFAQ")["@Question"]);
            Assert.Equal(2, Sent("API.AddModifyFAQ")["@Sequence"]);

            object[] row = { 11L, 7L, "Billing", "How to pay", "By card", "pay", 2, true };
            Answer("API.GetFAQsList", Table(FaqColumns, row));
            var list = await dal.GetFAQsList("u1", 3, "pay", "7", "1");
            // The tuple compares three mapped fields in one assertion: topic name, keywords and
            // sequence number.
            Assert.Equal(("Billing", "pay", 2), (list[0].TopicName, list[0].FAQ_Keywords, list[0].Sequence));
            Assert.Equal("pay", Sent("API.GetFAQsList")["@SearchKeyword"]);

            Answer("API.GetFAQDetails", Table(FaqColumns, row));
            Assert.Equal("By card", Assert.Single(await dal.GetFAQDetails("u1", 3, 11)).Answer);

            Answer("API.GetFAQ", Table(FaqColumns, row));
            var export = Assert.Single(await dal.GetFAQ("u1", 3, 7));
            Assert.Equal((11L, "How to pay", 2), (export.QuestionID, export.FAQ_Question_Text, export.Set_FAQ_Sequence_No));

            Answer("API.ActiveDeActiveFAQs", Table("Result:nvarchar", new object[] { "UPDATED" }));
            Assert.Equal("UPDATED", (await dal.ActiveDeActiveFAQs("u1", new ClsActiveDeActiveFAQ { Ref_FAQ_IDs = "11", Ref_Domain_ID = 3, FAQFlag = 1 })).message);

            Answer("API.SetQuestionSequence", Table("Result:nvarchar", new object[] { "SEQUENCED" }));
            var sequence = new ClsSequenceList { Sequence = new List<ClsSequence> { new ClsSequence { DomainID = 3, Ref_Question_ID = 11, Sequence = 1 }, new ClsSequence { DomainID = 3, Ref_Question_ID = 12, Sequence = 2 } } };
            Assert.Equal("SEQUENCED", await dal.SetQuestionSequence("u1", sequence));
            // This assertion needs Db.Calls to hold exactly two calls, one per sequence item,
            // whose @Ref_Question_ID values are the longs 11 then 12 in list order.
            Assert.Equal(new object[] { 11L, 12L }, Db.Calls.Select(c => c.Parameters["@Ref_Question_ID"]));
        }

        [Fact]
        public async Task AnEmptyResultGivesAnEmptyListAndAMissingProcedureFails()
        {
            // A result set with columns but no rows still sends column metadata. The expected
            // empty list shows that the data access layer handles zero rows.
            Answer("API.GetFAQsList", Table(FaqColumns));
            Assert.Empty(await dal.GetFAQsList("u1", 3, "", "", ""));

            // With the in-process answer removed and none found elsewhere, AnswerRpc replies with
            // error 2812 for the unknown procedure. SqlClient surfaces that as a SqlException with
            // Number 2812.
            Db.SetAnswer("API.GetFAQ", null);
            var error = await Assert.ThrowsAsync<Microsoft.Data.SqlClient.SqlException>(() => dal.GetFAQ("u1", 3, 7));
            Assert.Equal(2812, error.Number);
        }

        [Fact]
        public async Task TheRouteAnswersTopicsFromTheStandIn()
        {
            // Topic_Image and Response are null in this row, so the route's mapping must also cope
            // with NULL column values.
            Answer("API.GetFAQTopic", Table("Ref_Topic_ID:bigint, ParentID:bigint, IsParent:int, Topic_Name:nvarchar, FAQTopic_Description:nvarchar, Topic_Image:nvarchar, IsActive:bit, Response:nvarchar",
                new object[] { 7L, 0L, 1, "Billing", "About bills", null, true, null }));
            var response = await Route().PostAsync("/api/Admin/FAQ/FAQDataAccessLayer/GetTopic",
                new StringContent("{\"UserCode\":\"u1\",\"objTopic\":{\"domainID\":1}}", Encoding.UTF8, "application/json"));
            var topics = JArray.Parse(await response.Content.ReadAsStringAsync());
            Assert.Equal("Billing", (string)topics[0]["name"]);
            // The domainID of 1 from the JSON body must arrive as @DomainID 1L. That shows the
            // request's objTopic reached the procedure call.
            Assert.Equal(1L, Sent("API.GetFAQTopic")["@DomainID"]);
        }
    }
}
