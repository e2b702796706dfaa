/*
 * Tests AudienceDataAccessLayer against a stubbed SQL Server. Each test primes a stored-procedure
 * name with canned result sets through Answer or Also, calls a data-access method, and checks two
 * things: the value mapped back from those tables, and the parameters the method sent, read by
 * name through Sent(procedure). A primed answer keeps serving later calls to the same procedure
 * until it is primed again, so one answer often covers several methods that share a procedure and
 * differ only in a flag. Other tests cover validation that returns a code without calling any
 * procedure, a template write that runs unawaited, and a report request that is queued instead of
 * run.
 */
using System.Data;
using Galravia.API.DataAccessLayer.Admin.AudienceManagement;
using Galravia.API.Entity.Admin.AudienceManagement;
using Galravia.API.Entity.Admin.AssignmentManagement;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Audience
{
    public class AudienceTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// data-access object.
        /// </summary>
        private readonly AudienceDataAccessLayer dal = Create<AudienceDataAccessLayer>();
        /// <summary>
        /// Fixed GUIDs let the tests compare exact values after they pass through parameters and
        /// result tables; G1 and G2 serve as audience, rule, module and condition codes in turn.
        /// </summary>
        private static readonly Guid G1 = Guid.Parse("11111111-1111-1111-1111-111111111111");
        private static readonly Guid G2 = Guid.Parse("22222222-2222-2222-2222-222222222222");

        /// <summary>Answers a further procedure without forgetting the calls made so far.</summary>
        internal static void Also(string procedure, params StubResultSet[] sets) => Db.SetAnswer(procedure, new StubAnswer { ResultSets = sets.ToList() });

        /// <summary>
        /// Builds a one-row table with one nvarchar column named Result, the shape that the save,
        /// update and delete methods read their status string from; the string comes back
        /// unchanged.
        /// </summary>
        private static StubResultSet Result(string value) => Table("Result:nvarchar", new object[] { value });

        [Fact]
        public async Task AudienceMastersAreListedFilteredSavedAndDeleted()
        {
            // Columns are declared as "name:type" pairs, and each following object array is one
            // row in column order.
            Answer("API.AudienceMaster", Table("Audience_Code:nvarchar, Audience_Name:nvarchar", new object[] { "a1", "Sales" }));
            var list = await dal.AudienceMasterList(new AudienceMaster { Ref_Domain_ID = 3 });
            Assert.Equal("Sales", list.Tables[0].Rows[0]["Audience_Name"]);
            // The domain id is set as an int but is expected back as 3L, so the method sends it as
            // a 64-bit value; a boxed int 3 would not equal it.
            Assert.Equal(("AudienceMasterList", 3L), (Sent("API.AudienceMaster")["@Flag"], Sent("API.AudienceMaster")["@Ref_Domain_ID"]));
            Assert.Equal(1, (await dal.TargetAudienceFilterList(new AudienceMaster { Ref_Domain_ID = 3, Audience_Code = "a1" })).Tables[0].Rows.Count);
            Assert.Equal(("AudienceList", "a1"), (Sent("API.AudienceMaster")["@Flag"], Sent("API.AudienceMaster")["@Audience_Code"]));
            // This method takes no arguments and sends only flag AudienceFilter to the same
            // procedure.
            Assert.Equal(1, (await dal.Get_TargetAudience_FilterList()).Tables[0].Rows.Count);
            Assert.Equal("AudienceFilter", Sent("API.AudienceMaster")["@Flag"]);

            Answer("API.TargetAudienceFilterData", Table("Master:nvarchar", new object[] { "Region" }));
            // The Search property is sent as @SEARCHKEYWORD, and the first column of the first row
            // is read by position.
            Assert.Equal("Region", (await dal.AudienceFilterDataList(new AudienceMaster { Ref_Domain_ID = 3, Search = "Re" })).Tables[0].Rows[0][0]);
            Assert.Equal(("FilterMasterData", "Re"), (Sent("API.TargetAudienceFilterData")["@Flag"], Sent("API.TargetAudienceFilterData")["@SEARCHKEYWORD"]));

            // Re-priming with a Result row makes the add method return exactly that string.
            Answer("API.AudienceMaster", Result("ADDED"));
            Assert.Equal("ADDED", await dal.AudienceMasterAdd(new AudienceMaster { Ref_Domain_ID = 3, Audience_Name = "Sales team", GroupID = "g", CREATED_BY = "u1" }));
            Assert.Equal(("AudienceMasterAdd", "Sales team", "u1"), (Sent("API.AudienceMaster")["@Flag"], Sent("API.AudienceMaster")["@Audience_Name"], Sent("API.AudienceMaster")["@CREATED_BY"]));
            Answer("API.AudienceMaster", Result("UPDATED"));
            // ACTIVE_FLAG is sent as a boolean rather than converted to a number or string.
            Assert.Equal("UPDATED", await dal.AudienceMasterUpdate(new AudienceMaster { Ref_Domain_ID = 3, Audience_Code = "a1", Audience_Name = "Sales", ACTIVE_FLAG = true, UPDATED_BY = "u2" }));
            Assert.Equal(("AudienceMasterUpdate", "a1", true), (Sent("API.AudienceMaster")["@Flag"], Sent("API.AudienceMaster")["@Audience_Code"], Sent("API.AudienceMaster")["@ACTIVE_FLAG"]));
            Answer("API.AudienceMaster", Result("DELETED"));
            // Delete reports the acting user through UPDATED_BY, the same field that the update
            // uses.
            Assert.Equal("DELETED", await dal.AudienceMasterDelete(new AudienceMaster { Ref_Domain_ID = 3, Audience_Code = "a1", UPDATED_BY = "u2" }));
            Assert.Equal(("AudienceMasterDelete", "u2"), (Sent("API.AudienceMaster")["@Flag"], Sent("API.AudienceMaster")["@UPDATED_BY"]));
        }

        /// <summary>
        /// Each case pairs a name and a description with the code the methods must return without
        /// calling any procedure. A $, a | or a &lt; in a field gives INVALIDINPUT, and an empty or
        /// null name gives FIELDREQUIRED. The description "FIELD" marks a case where only the name
        /// is under test.
        /// </summary>
        [Theory]
        [InlineData("Sales $", "FIELD", "INVALIDINPUT")]
        [InlineData("a|b", "FIELD", "INVALIDINPUT")]
        [InlineData("", "FIELD", "FIELDREQUIRED")]
        [InlineData(null, "FIELD", "FIELDREQUIRED")]
        [InlineData("Plain", "Desc <b>", "INVALIDINPUT")]
        public async Task NamesWithSpecialCharactersOrMissingAreRefusedWithoutAProcedure(string name, string description, string expected)
        {
            // All procedures that the four methods could reach are primed, so an empty Db.Calls at
            // the end can only mean that validation returned before any database work.
            Answer("API.AudienceMaster");
            Db.SetAnswer("Usp_ManageRuleConditionName", new StubAnswer());
            Db.SetAnswer("API.GEN_AddAudienceRules", new StubAnswer());
            // The audience master add and update take only a name, so they are exercised only in
            // the name-only cases.
            if (description == "FIELD")
            {
                Assert.Equal(expected, await dal.AudienceMasterAdd(new AudienceMaster { Audience_Name = name }));
                Assert.Equal(expected, await dal.AudienceMasterUpdate(new AudienceMaster { Audience_Name = name }));
            }
            // The "FIELD" marker becomes an empty description. For example, ("Plain", "Desc <b>")
            // sends the description "Desc <b>", which alone must yield INVALIDINPUT.
            Assert.Equal(expected, await dal.AddRuleCondition(new Rule_Conditions { Rule_Condition_Name = name, Rule_Condition_Desc = description == "FIELD" ? "" : description }));
            // AddAudienceRuleNames is checked only for invalid characters. Its second argument is
            // the acting user code.
            if (expected == "INVALIDINPUT")
                Assert.Equal(expected, await dal.AddAudienceRuleNames(new AudienceRule { Task = 'I', Rule_Name = name, Rule_Description = description == "FIELD" ? "" : description }, "u1"));
            // Proves that no procedure ran for any case.
            Assert.Empty(Db.Calls);
        }

        [Fact]
        public async Task AnAudiencesUsersAreExported()
        {
            // The export returns a DataTable directly, not a DataSet, so rows are read without a
            // Tables index.
            Answer("dbo.USP_ExportAudienceUsers", Table("User_Code:nvarchar, User_Email:nvarchar", new object[] { "u9", "u9@x.org" }));
            var users = await dal.ExportAudienceUser(3, G1);
            Assert.Equal("u9@x.org", users.Rows[0]["User_Email"]);
            // The audience code is sent as a Guid, not as its string form.
            Assert.Equal(G1, Sent("dbo.USP_ExportAudienceUsers")["@Audience_Code"]);

            // A header-only table checks that an export with no users gives an empty table with
            // zero rows.
            Answer("dbo.USP_ExportAudienceUsers", Table("User_Code:nvarchar"));
            Assert.Equal(0, (await dal.ExportAudienceUser(3, G1)).Rows.Count);
        }

        [Fact]
        public async Task TargetAudiencesAreAddedUpdatedAndListed()
        {
            // One audience object feeds add, update and list. CreatedBy is a user code string,
            // while UpdatedBy is numeric.
            var audience = new TargetAudience { Ref_Domain_ID = 3, AudienceMaster_Code = G1, StrMasters = "1,2", StrFilters = "f", StrFiltersExc = "fe", StrMastersExc = "3", StrAudienceExc = "a", CreatedBy = "u1", UpdatedBy = 44 };
            // An answer with no result sets is enough, because neither add nor update has its
            // return value checked.
            Answer("API.TargetAudience");
            await dal.TargetAudienceAdd(audience);
            Assert.Equal(("TargetAudienceAdd", G1, "1,2", "u1"), (Sent("API.TargetAudience")["@Flag"], Sent("API.TargetAudience")["@AudienceMaster_Code"], Sent("API.TargetAudience")["@StrMasters"], Sent("API.TargetAudience")["@CreatedBy"]));
            await dal.TargetAudienceUpdate(audience);
            // UpdatedBy 44 goes out as 44L, and the exclusion list StrAudienceExc goes out under
            // its own name.
            Assert.Equal(("TargetAudienceUpdate", 44L, "a"), (Sent("API.TargetAudience")["@Flag"], Sent("API.TargetAudience")["@UpdatedBy"], Sent("API.TargetAudience")["@StrAudienceExc"]));

            // The target audience list uses a different procedure, API.TargetAudienceFilter, which
            // still carries a flag.
            Answer("API.TargetAudienceFilter", Table("AudienceMaster_Code:uniqueidentifier, Audience_Name:nvarchar", new object[] { G1, "Sales" }));
            Assert.Equal(G1, (await dal.TargetAudienceList(audience)).Tables[0].Rows[0][0]);
            Assert.Equal("TargetAudienceList", Sent("API.TargetAudienceFilter")["@Flag"]);
        }

        /// <summary>
        /// Flag ALL selects API.Get_Target_Audience, and Inc or Exc select the matching mapping
        /// view procedure. Each selection has a List counterpart. The last column lists the
        /// parameters expected after the first three of the list call, joined with |.
        /// </summary>
        [Theory]
        [InlineData("ALL", "API.Get_Target_Audience", "API.Get_Target_AudienceList", "@SelectedMasters=M|@SelectedMastersExc=X|@SelectedAudience=A")]
        [InlineData("Inc", "API.USP_Create_UserAudience_Mapping_Inc_View", "API.USP_Create_UserAudience_Mapping_Inc_ViewList", "@SelectedMasters=M")]
        [InlineData("Exc", "API.USP_Create_UserAudience_Mapping_Exc_View", "API.USP_Create_UserAudience_Mapping_Exc_ViewList", "@SelectedMasters=X|@SelectedAudience=A")]
        public async Task TheFlagChoosesHowATargetAudienceIsResolvedToUsers(string flag, string procedure, string listProcedure, string listParameters)
        {
            // Masters, master exclusions and audience exclusions get different letters, so the
            // expected parameter strings show which property fed which parameter.
            var audience = new TargetAudience { Flag = flag, Ref_Domain_ID = 3, AudienceMaster_Code = G1, StrMasters = "M", StrMastersExc = "X", StrAudienceExc = "A", CreatedBy = "u1" };
            Answer(procedure, Table("User_Code:nvarchar", new object[] { "u7" }));
            Assert.Equal("u7", (await dal.Get_User_TargetAudience(audience)).Tables[0].Rows[0][0]);
            // The single-result procedures receive the domain and audience code under upper-case
            // names, whatever the flag is.
            Assert.Equal((3L, G1), (Sent(procedure)["@REF_DOMAIN_ID"], Sent(procedure)["@AUDIENCE_CODE"]));

            Answer(listProcedure, Table("User_Code:nvarchar", new object[] { "u8" }));
            Assert.Equal("u8", (await dal.Get_User_TargetAudienceList(audience)).Tables[0].Rows[0][0]);
            var sent = Sent(listProcedure);
            // The list procedures name the same values @AudienceCode and @UserCode, and the user
            // code comes from CreatedBy.
            Assert.Equal((G1, "u1"), (sent["@AudienceCode"], sent["@UserCode"]));
            // Skip(3) drops the first three parameters, and the remaining ones must match in
            // order. For ALL, the result is
            // "@SelectedMasters=M|@SelectedMastersExc=X|@SelectedAudience=A". For Exc,
            // @SelectedMasters carries the exclusion list X instead of M.
            Assert.Equal(listParameters, string.Join("|", sent.Keys.Skip(3).Select(k => k + "=" + sent[k])));
        }

        [Fact]
        public async Task AudienceRulesAreListedSavedEditedAndRemoved()
        {
            // The row holds nulls in bit and datetime columns, so the mapping must turn DBNull
            // into null nullable values instead of throwing.
            Answer("API.GEN_AddAudienceRules", Table("Rule_Code:nvarchar, Rule_Name:nvarchar, RuleDescription:nvarchar, Audience_Name:nvarchar, Rule_Condition_Name:nvarchar, Valid_From:nvarchar, Valid_UpTo:nvarchar, Is_Active:bit, Is_MailSend:bit, OneTimeAssign:bit, FromDate:datetime, ToDate:datetime, ProgressiveAssignment:bit, UpdatePastAssignment:bit",
                new object[] { "r1", "New hires", "Onboard", "Sales", "Joined", "2026-01-01", null, true, null, false, new DateTime(2026, 1, 1), null, true, null }));
            var rule = Assert.Single(await dal.GetRuleList(3));
            // Columns map to differently named properties: RuleDescription to Rule_Description,
            // Audience_Name to Audience_Master, and Rule_Condition_Name to Rule_Condition_Master.
            Assert.Equal(("r1", "Onboard", "Sales", "Joined"), (rule.Rule_Code, rule.Rule_Description, rule.Audience_Master, rule.Rule_Condition_Master));
            // Is_MailSend is null and maps to a null bool, and the null ToDate column arrives as
            // EndDate.
            Assert.Equal((true, (bool?)null, new DateTime(2026, 1, 1), (DateTime?)null), (rule.Is_Active, rule.Is_MailSend, rule.FromDate, rule.EndDate));

            Answer("API.GetAudienceRulesData", Table("Audience_Code:nvarchar, Rule_Name:nvarchar, Rule_Description:nvarchar", new object[] { "a1", "New hires", "Onboard" }));
            // GetAudienceList places the Audience_Code column into the Rule_Code property.
            Assert.Equal("a1", Assert.Single(await dal.GetAudienceList(3)).Rule_Code);

            // The save answer has three columns, and the overload that takes a user code joins the
            // first row's values with commas, giving "1,SAVED,r1".
            Answer("API.GEN_AddAudienceRules", Table("Id:int, Message:nvarchar, Code:nvarchar", new object[] { 1, "SAVED", "r1" }));
            Assert.Equal("1,SAVED,r1", await dal.AddAudienceRuleNames(new AudienceRule { Task = 'I', Rule_Name = "New hires", Rule_Description = "Onboard", Valid_From = "", Valid_UpTo = "2026-12-31", Ref_Domain_ID = 3 }, "u1"));
            var sent = Sent("API.GEN_AddAudienceRules");
            // The Task char 'I' goes out as the string "I". An empty Valid_From is sent as
            // DBNull.Value, while Valid_UpTo stays a string.
            Assert.Equal(("I", "u1", DBNull.Value, "2026-12-31"), (sent["@Task"], sent["@Created_By"], sent["@Valid_From"], sent["@Valid_UpTo"]));
            // An insert omits @Rule_Code altogether instead of sending it as null.
            Assert.False(sent.ContainsKey("@Rule_Code"));
            // A delete sends the rule code and leaves out @Rule_Description, even though the
            // object has a description.
            await dal.AddAudienceRuleNames(new AudienceRule { Task = 'D', Rule_Code = "r1", Rule_Name = "x", Rule_Description = "y" }, "u1");
            Assert.Equal(("D", "r1"), (Sent("API.GEN_AddAudienceRules")["@Task"], Sent("API.GEN_AddAudienceRules")["@Rule_Code"]));
            Assert.False(Sent("API.GEN_AddAudienceRules").ContainsKey("@Rule_Description"));

            // The one-argument overload parses the string rule code into a Guid and the date
            // strings into DateTime values. It takes the creator from the numeric Created_By.
            var typed = new AudienceRule { Rule_Code = G1.ToString(), Rule_Name = "New hires", Is_Active = true, Ref_Domain_ID = 3, Created_By = 5, Valid_From = "2026-01-01", Valid_UpTo = "2026-12-31" };
            // The answer primed for this procedure is still active, and this overload returns only
            // the Message column, "SAVED".
            Assert.Equal("SAVED", await dal.AddAudienceRuleNames(typed));
            // Created_By 5 is sent as @Ref_User_ID 5L, and "2026-01-01" is sent as a DateTime.
            Assert.Equal(("I", G1, 5L, new DateTime(2026, 1, 1)), (Sent("API.GEN_AddAudienceRules")["@Task"], Sent("API.GEN_AddAudienceRules")["@Rule_Code"], Sent("API.GEN_AddAudienceRules")["@Ref_User_ID"], Sent("API.GEN_AddAudienceRules")["@Valid_From"]));
            // EditRules reuses the same procedure with Task U, and RemoveRuleNames reuses it with
            // Task D.
            Assert.Equal("SAVED", await dal.EditRules(typed));
            Assert.Equal(("U", new DateTime(2026, 12, 31)), (Sent("API.GEN_AddAudienceRules")["@Task"], Sent("API.GEN_AddAudienceRules")["@Valid_UpTo"]));
            Assert.Equal("SAVED", await dal.RemoveRuleNames(typed));
            Assert.Equal(("D", G1), (Sent("API.GEN_AddAudienceRules")["@Task"], Sent("API.GEN_AddAudienceRules")["@Rule_Code"]));

            Answer("API.SP_GetFilterForAudienceRuleAssignment", Table("Filter_Code:uniqueidentifier, Filter:nvarchar", new object[] { G2, "Region" }));
            // getprogressivefilter maps each row into an object with Filter_Code and Filter.
            Assert.Equal((G2, "Region"), (await dal.getprogressivefilter()).Select(f => (f.Filter_Code, f.Filter)).Single());
        }

        [Fact]
        public async Task RuleConditionsAreListedSavedDeletedReadAndMappedToEvents()
        {
            Answer("API.GetAudienceRulesConditionData", Table("Rule_Condition_Code:uniqueidentifier, Rule_Condition_Name:nvarchar, Condition_Description:nvarchar", new object[] { G1, "Joined", "Joined lately" }));
            // The Condition_Description column maps to Rule_Condition_Description.
            Assert.Equal((G1, "Joined lately"), (await dal.GetConditionList(3)).Select(c => (c.Rule_Condition_Code, c.Rule_Condition_Description)).Single());

            Answer("Usp_ManageRuleConditionName", Table("Id:int, Message:nvarchar", new object[] { 1, "SAVED" }));
            // The condition save joins Id and Message with a comma, "1,SAVED".
            Assert.Equal("1,SAVED", await dal.AddRuleCondition(new Rule_Conditions { Flag = "I", Rule_Condition_Name = "Joined", Rule_Condition_Desc = "Joined lately", Ref_Domain_ID = 3, Created_By = "u1" }));
            Assert.Equal(("I", "Joined", "u1"), (Sent("Usp_ManageRuleConditionName")["@Flag"], Sent("Usp_ManageRuleConditionName")["@Rule_Condition_Name"], Sent("Usp_ManageRuleConditionName")["@Created_By"]));
            // The object passes flag I, yet @Flag is expected to be D, so DelRuleCondition sets
            // its own flag.
            Assert.Equal("1,SAVED", await dal.DelRuleCondition(new Rule_Conditions { Flag = "I", Rule_Condition_Code = "c1", Ref_Domain_ID = 3 }));
            Assert.Equal(("D", "c1"), (Sent("Usp_ManageRuleConditionName")["@Flag"], Sent("Usp_ManageRuleConditionName")["@Rule_Condition_Code"]));
            // GetRuleConditionDetails uses the same procedure with flag S and returns the raw
            // table. Column 1 is the Message of the answer that is still primed.
            Assert.Equal("SAVED", (await dal.GetRuleConditionDetails(G1, 3)).Rows[0][1]);
            Assert.Equal(("S", G1), (Sent("Usp_ManageRuleConditionName")["@Flag"], Sent("Usp_ManageRuleConditionName")["@Rule_Condition_Code"]));

            Answer("SP_GetModuleListForRuleCondition", Table("ID:nvarchar, Name:nvarchar, REF_TOPIC_ID:bigint, Expiry:bit", new object[] { "c5", "Safety", 8L, true }));
            // Module rows are mapped into objects, and the module name goes out as @MName.
            var module = Assert.Single(await dal.GetModuleListForRuleCondition(3, "Course", "u1"));
            // REF_TOPIC_ID is read as a long into Ref_Topic_ID.
            Assert.Equal(("c5", 8L, true), (module.ID, module.Ref_Topic_ID, module.Expiry));
            Assert.Equal("Course", Sent("SP_GetModuleListForRuleCondition")["@MName"]);

            Answer("SP_GetModuleListForRuleCondition_GridDynamicTemp", Table("Code:nvarchar, Title:nvarchar", new object[] { "c5", "Safety" }));
            // The grid DataSet holds a Headers table, with one row per result column in a Fields
            // column, and a Data table holding the rows themselves.
            var grid = await dal.GetModuleListForRuleConditionGrid(3, "Course", "u1");
            Assert.Equal(new[] { "Code", "Title" }, grid.Tables["Headers"].AsEnumerable().Select(r => r["Fields"]));
            Assert.Equal("Safety", grid.Tables["Data"].Rows[0]["Title"]);
            // When the grid procedure returns no rows, the DataSet has no tables at all, not empty
            // Headers and Data tables.
            Answer("SP_GetModuleListForRuleCondition_GridDynamicTemp", Table("Code:nvarchar"));
            Assert.Empty((await dal.GetModuleListForRuleConditionGrid(3, "Course", "u1")).Tables);

            Answer("Usp_ManageRuleConditionEvents", Table("Id:int, Message:nvarchar", new object[] { 2, "MAPPED" }));
            // The event mapping joins Id and Message like the condition save does.
            Assert.Equal("2,MAPPED", await dal.AddRuleConditionEventMapping(new Rule_Conditions_Events_Mapping { Flag = "I", Rule_Condition_Code = G1, MinCriteriaFrom_Concatinated = "1,2", Ref_Domain_ID = 3, Created_By = "u1" }));
            // The property MinCriteriaFrom_Concatinated is sent as
            // @MinimumCriteriaFrom_Concatinated, and the comma list passes unchanged.
            Assert.Equal((G1, "1,2"), (Sent("Usp_ManageRuleConditionEvents")["@Rule_Condition_Code"], Sent("Usp_ManageRuleConditionEvents")["@MinimumCriteriaFrom_Concatinated"]));
        }

        [Fact]
        public async Task RulesAreAssignedToAudiencesListedAndUnassigned()
        {
            // Three result sets are read in order: the audience and condition of each assignment,
            // the module objects assigned under it, and the mail template mappings.
            Answer("API.USP_TargetAudienceAssignments",
                Table("Audience_Code:uniqueidentifier, Audience_Name:nvarchar, Rule_Condition_Code:uniqueidentifier, Rule_Condition_Name:nvarchar, Valid_From:datetime, Valid_UpTo:datetime", new object[] { G1, "Sales", G2, "Joined", new DateTime(2026, 1, 1), null }),
                Table("AudienceAssignment_Code:uniqueidentifier, AudienceConditionsMapping_Code:uniqueidentifier, assignmentModule_Code:uniqueidentifier, assignmentModule:nvarchar, objectID:nvarchar, objectName:nvarchar, selectAll:bit, catalog:bit, expireINDays:int, expireOn:datetime, No_Of_Assignments:int, Days:int, OnDate:datetime, OnBasisOf:uniqueidentifier, isRecommended:bit, isAssignment:bit, dueDate:datetime, dueDays:int, ObjectVersion:uniqueidentifier, WorkflowGroup:uniqueidentifier, ObjectVersionName:nvarchar, WorkflowGroupName:nvarchar, UserMaster:nvarchar, UserMasterData:nvarchar, MapAdditionalData:bit, MasterID:int, MasterDataID:int",
                    new object[] { G1, G2, G1, "Course", "c5", "Safety", false, true, 30, null, 2, null, null, null, false, true, null, 7, null, null, null, null, null, null, null, null, null }),
                Table("ConfigureFrom:nvarchar, EventType:nvarchar, ObjectType:nvarchar, ObjectID:nvarchar, EventCode:uniqueidentifier, EventName:nvarchar, TemplateCode:uniqueidentifier, TemplateName:nvarchar, ReferencePoint:nvarchar, AbsoluteDate:nvarchar, DaysFormDate:int",
                    new object[] { "RULE", "Mail", "Course", "c5", G1, "Assigned", G2, "Welcome", "Start", null, 3 }));
            // Flag S lists the assignments of a rule. The single result merges the three sets:
            // module rows go into Data, and template rows go into templateMapping.
            var assigned = Assert.Single(await dal.RuleListData(new AssignmenttargetAudience { Flag = "S", Rule_Code = G1, Ref_Domain_ID = 3 }));
            Assert.Equal(("Sales", "Safety", 30, 7), (assigned.Audience_Name, assigned.Data[0].objectName, assigned.Data[0].expireINDays, assigned.Data[0].dueDays));
            Assert.Equal(("Welcome", 3), (assigned.templateMapping[0].TemplateName, assigned.templateMapping[0].DaysFormDate));
            // The Flag property goes out as @Task, and Rule_Code goes out as @RuleCode.
            Assert.Equal(("S", G1), (Sent("API.USP_TargetAudienceAssignments")["@Task"], Sent("API.USP_TargetAudienceAssignments")["@RuleCode"]));

            Answer("API.USP_TargetAudienceAssignments", Table("Message:nvarchar", new object[] { "ASSIGNED" }));
            // Also primes the template-mapping procedure while keeping the answer for the
            // assignment procedure.
            Also("API.AddModifyObjectTemplateMapping", Table("Result:nvarchar", new object[] { "OK" }));
            var assignment = new AssignmenttargetAudience { Flag = "I", Rule_Code = G1, Audience_Code = G2, RuleCondition_Code = "c1", Rules_Data = "[..]", Ref_Domain_ID = 3,
                templateMapping = new List<TemplateMapping> { new TemplateMapping { DomainID = 3, ConfigureCode = "k9", TemplateCode = G2, DaysFormDate = 4 } } };
            // The method returns the Message column of the assignment procedure. The template
            // write runs separately.
            Assert.Equal("ASSIGNED", await dal.AssignRuleToTargetAudience(assignment, "u1"));
            // Rules_Data is sent as the raw string, and the acting user becomes @Created_By.
            Assert.Equal((G2, "[..]", "u1"), (Sent("API.USP_TargetAudienceAssignments")["@Audience_Code"], Sent("API.USP_TargetAudienceAssignments")["@Rules_Data"], Sent("API.USP_TargetAudienceAssignments")["@Created_By"]));
            // The template mappings are written by a callback the method does not await.
            SpinWait.SpinUntil(() => Db.Calls.Any(c => c.Procedure == "API.AddModifyObjectTemplateMapping"), 5000);
            // ConfigureCode and DaysFormDate come from the mapping object, but @UserCode comes
            // from the user passed to AssignRuleToTargetAudience.
            Assert.Equal(("k9", 4, "u1"), (Sent("API.AddModifyObjectTemplateMapping")["@ConfigureCode"], Sent("API.AddModifyObjectTemplateMapping")["@DaysFormDate"], Sent("API.AddModifyObjectTemplateMapping")["@UserCode"]));

            Answer("API.USP_TargetAudienceAssignments", Table("Message:nvarchar", new object[] { "REMOVED" }));
            // DelAssignment sends flag D as @Task with the assignment code and returns the message
            // unchanged.
            Assert.Equal("REMOVED", await dal.DelAssignment(new AssignmenttargetAudience { Flag = "D", AudienceAssignment_Code = G1, Ref_Domain_ID = 3 }, "u1"));
            Assert.Equal(("D", G1), (Sent("API.USP_TargetAudienceAssignments")["@Task"], Sent("API.USP_TargetAudienceAssignments")["@AudienceAssignment_Code"]));
        }

        [Fact]
        public async Task AssignmentModuleObjectsHoursAndPointsAreRegistered()
        {
            // An answer with no result sets is enough, because the insert returns "Success" and
            // reads nothing back.
            Answer("dbo.SP_InsertData_AssignmentModule_Objects");
            Assert.Equal("Success", await dal.InsertData_AssignmentModule_Objects(3, "Course", "LEARNING", "u1"));
            // The module and module type go out as @MODULE and @ModuleType.
            Assert.Equal(("Course", "LEARNING"), (Sent("dbo.SP_InsertData_AssignmentModule_Objects")["@MODULE"], Sent("dbo.SP_InsertData_AssignmentModule_Objects")["@ModuleType"]));

            Answer("dbo.OJTHoursData_AssignmentModule_Objects", Table("MESSAGE:nvarchar", new object[] { "HOURS SAVED" }));
            // The hours save returns the MESSAGE column, and Value stays a string.
            Assert.Equal("HOURS SAVED", await dal.OJTHoursAdd(new OJTHoursAdd { Ref_Domain_ID = 3, AssignmentModule_Code = G1, Value = "12" }));
            Assert.Equal((G1, "12"), (Sent("dbo.OJTHoursData_AssignmentModule_Objects")["@ASSIGNMENTMODULE_CODE"], Sent("dbo.OJTHoursData_AssignmentModule_Objects")["@VALUE"]));

            // A MESSAGE table without rows checks what the points save returns when the procedure
            // reports no message.
            Answer("dbo.SP_InsertPointsData_AssignmentModule_Objects", Table("MESSAGE:nvarchar"));
            Assert.Equal("", await dal.PointsAdd(new PointsAdd { Ref_Domain_ID = 3, AssignmentModule_Code = G1, Value = "50" }));
            Assert.Equal("50", Sent("dbo.SP_InsertPointsData_AssignmentModule_Objects")["@VALUE"]);
        }

        [Fact]
        public async Task TriggersRunAndModuleLookupsAnswer()
        {
            Answer("RunAssignmentTriggers");
            // Triggers run with only a status; the day count 7 goes out as an int, not a long.
            Assert.Equal("Success", await dal.RunAssignmentTriggers(3, "u1", "Course", 7));
            Assert.Equal(("Course", 7), (Sent("RunAssignmentTriggers")["@ModuleType"], Sent("RunAssignmentTriggers")["@Days"]));

            Answer("USP_GetModuleNames", Table("AssignmentModule_Code:uniqueidentifier, Module_Name:nvarchar", new object[] { G1, "Course" }));
            Assert.Equal((G1, "Course"), (await dal.ModuleNames(3, "LEARNING")).Select(m => (m.AssignmentModule_Code, m.Module_Name)).Single());
            // Module names are filtered by type, which is sent as @ModuleType.
            Assert.Equal("LEARNING", Sent("USP_GetModuleNames")["@ModuleType"]);

            Answer("USP_GetAssignmentTypes", Table("Module_Type:nvarchar", new object[] { "LEARNING" }, new object[] { "REWARD" }));
            // Both rows come back in table order.
            Assert.Equal(new[] { "LEARNING", "REWARD" }, (await dal.ModuleTypes(3)).Select(m => m.Module_Type));

            Answer("USP_ManageActivities", Table("Activity_Code:uniqueidentifier, Activity_Name:nvarchar", new object[] { G2, "Completed" }));
            // EventList sends the module code as @AssignmentModule_Code and maps Activity_Name.
            Assert.Equal("Completed", Assert.Single(await dal.EventList(3, G1)).Activity_Name);
            Assert.Equal(G1, Sent("USP_ManageActivities")["@AssignmentModule_Code"]);
        }

        [Fact]
        public async Task UserAudiencesAndRulesAreReadInlineOrQueuedAsAReport()
        {
            // Two result sets are read in order: the audiences of each user, then the rules that
            // apply to each user.
            Answer("dbo.USP_GetUserAudienceAndAudienceRules",
                Table("Audience_Code:uniqueidentifier, User_Code:nvarchar, User_Name:nvarchar, User_Email:nvarchar, Audience_Name:nvarchar", new object[] { G1, "a&b", "Ann", "a@x.org", "Sales" }),
                Table("Rule_Code:uniqueidentifier, User_Code:nvarchar, User_Name:nvarchar, User_Email:nvarchar, Rule_Name:nvarchar, Audience_Name:nvarchar, TriggerName:nvarchar", new object[] { G2, "a&b", "Ann", "a@x.org", "New hires", "Sales", "Joined" }));
            // The user code "a&b" contains an ampersand, so the test can check how codes are
            // encoded before they are sent.
            var request = new APIRequestParameters { UserCodes = new List<string> { "a&b", "c" }, UserEmails = new List<string> { "a@x.org", "c@x.org" }, SearchBy = "Name" };
            var found = await dal.GetUserAudienceAndAudienceRules(request, 3, "admin");
            Assert.Equal((G1, "Sales"), (found.UserAudiences[0].AudienceCode, found.UserAudiences[0].AudienceName));
            Assert.Equal((G2, "Joined"), (found.UserAudienceRules[0].RuleCode, found.UserAudienceRules[0].TriggerName));
            var sent = Sent("dbo.USP_GetUserAudienceAndAudienceRules");
            // User codes are HTML-encoded and then comma-joined, so "a&b" becomes "a&amp;b,c".
            // Emails are joined with commas, and the logged-in user is passed separately.
            Assert.Equal(("a&amp;b,c", "a@x.org,c@x.org", "admin"), (sent["@User_Code"], sent["@User_Email"], sent["@loggedInUserCode"]));

            Answer("API.InsertAdvanceReportStoreKeyValue");
            // Setting executeProcess turns the call into a queued report request, so no audience
            // data is read.
            var queued = await dal.GetUserAudienceAndAudienceRules(new APIRequestParameters { executeProcess = "exe", ReportName = "Audience users", SearchCriteria = "all", UserCodes = new List<string> { "c" } }, 3, "admin");
            // The queued result leaves UserAudiences null.
            Assert.Null(queued.UserAudiences);
            var call = Assert.Single(Db.Calls);
            // Only the report store procedure runs. It receives module AUDIENCERULE, the report
            // name and the search criteria, and @Ref_Domain_ID is expected as 0L although 3 was
            // passed.
            Assert.Equal(("API.InsertAdvanceReportStoreKeyValue", 0L, "AUDIENCERULE", "Audience users", "all"), (call.Procedure, call.Parameters["@Ref_Domain_ID"], call.Parameters["@ModuleName"], call.Parameters["@ReportName"], call.Parameters["@SearchCriteria"]));
            // The filters are stored as JSON that names the bracketed procedure in procName and
            // carries the original UserCodes list.
            var filters = Newtonsoft.Json.Linq.JObject.Parse((string)call.Parameters["@ObjReportFilters"]);
            Assert.Equal(("[dbo].[USP_GetUserAudienceAndAudienceRules]", "c"), ((string)filters["procName"], (string)filters["UserCodes"][0]));
        }

        [Fact]
        public async Task DataCategoriesAreSavedListedAndSwitched()
        {
            Answer("API.AddModifyDataCategory", Table("Result:nvarchar", new object[] { "CATEGORYSAVED" }));
            Assert.Equal("CATEGORYSAVED", await dal.AddModifyDataCategory("u1", new ClsDataCategory { Ref_Domain_ID = 3, Identifier = "hours", Name = "Hours", EquivalentCount = 5, ThresholdCount = 10 }));
            // EquivalentCount and ThresholdCount are sent as shorts, so 5 and 10 are compared as
            // (short)5 and (short)10.
            Assert.Equal(("hours", (short)5, (short)10), (Sent("API.AddModifyDataCategory")["@Identifier"], Sent("API.AddModifyDataCategory")["@EquivalentCount"], Sent("API.AddModifyDataCategory")["@ThresholdCount"]));

            Answer("API.GetDataCategoryList", Table("DataCategoryCode:nvarchar, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, EquivalentCount:int, ThresholdCount:int, IsActive:bit", new object[] { "dc1", "hours", "Hours", null, 5, 10, true }));
            // The category code is sent as a Guid, and the int counts are read back into the
            // category object.
            var category = Assert.Single(await dal.GetDataCategoryList(3, G1));
            Assert.Equal(("dc1", 5, 10, true), (category.DataCategoryCode, category.EquivalentCount, category.ThresholdCount, category.IsActive));
            Assert.Equal(G1, Sent("API.GetDataCategoryList")["@DataCategoryCode"]);

            Answer("dbo.ActivateDeactivateDataCategory", Table("DataCategoryName:nvarchar, Response:nvarchar", new object[] { "Hours", "DEACTIVATED" }));
            // The switch returns a list, and action D goes out as @Action.
            var switched = Assert.Single(await dal.ActivateDeactivateDataCategory("u1", new ClsDataCategoryData { ref_Domain_ID = 3, DataCategoryCode = "dc1", action = "D" }));
            // The DataCategoryName column lands in the DataCategoryCode property, and Response
            // lands in response.
            Assert.Equal(("Hours", "DEACTIVATED"), (switched.DataCategoryCode, switched.response));
            Assert.Equal(("dc1", "D"), (Sent("dbo.ActivateDeactivateDataCategory")["@DataCategoryCode"], Sent("dbo.ActivateDeactivateDataCategory")["@Action"]));
        }

        [Fact]
        public async Task RecommendationRulesAreSavedListedAndSwitched()
        {
            Answer("API.AddModifyRecommendationRule", Table("Result:nvarchar", new object[] { "RULESAVED" }));
            // The acting user goes out as @UserCode.
            Assert.Equal("RULESAVED", await dal.AddModifyRecommendationRule("u1", new ClsRecommendationRule { Ref_Domain_ID = 3, Identifier = "top", Name = "Top" }));
            Assert.Equal(("top", "u1"), (Sent("API.AddModifyRecommendationRule")["@Identifier"], Sent("API.AddModifyRecommendationRule")["@UserCode"]));

            Answer("API.GetRecommendationRuleList", Table("RecommendationRuleCode:nvarchar, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, IsActive:bit", new object[] { "rr1", "top", "Top", "Best", false }));
            Assert.Equal(("rr1", "Best", false), (await dal.GetRecommendationRuleList(3, null)).Select(r => (r.RecommendationRuleCode, r.Description, r.IsActive)).Single());
            // A null rule code is sent as DBNull.Value, under the parameter name spelled
            // @RecommedationRuleCode.
            Assert.Equal(DBNull.Value, Sent("API.GetRecommendationRuleList")["@RecommedationRuleCode"]);

            Answer("dbo.ActivateDeactivateRecommendationRule", Table("RuleName:nvarchar, Response:nvarchar", new object[] { "Top", "ACTIVATED" }));
            // The RuleName column lands in RecommendationRuleCode, and the code goes out as
            // @RuleCode.
            Assert.Equal(("Top", "ACTIVATED"), (await dal.ActivateDeactivateRecommendationRule("u1", new ClsRuleData { ref_Domain_ID = 3, RecommendationRuleCode = "rr1", action = "A" })).Select(r => (r.RecommendationRuleCode, r.response)).Single());
            Assert.Equal("rr1", Sent("dbo.ActivateDeactivateRecommendationRule")["@RuleCode"]);
        }

        [Fact]
        public async Task DataCategoryRuleMappingsAreSavedListedAndSwitched()
        {
            Answer("API.AddModifyDataCategoryRuleMapping", Table("Result:nvarchar", new object[] { "MAPPINGSAVED" }));
            Assert.Equal("MAPPINGSAVED", await dal.AddModifyDataCategoryRuleMapping("u1", new ClsDataCategoryRuleMapping { Ref_Domain_ID = 3, DataCategoryCode = G1, RuleCode = G2, ValueType = "RANGE", FromValue = 1, ToValue = 9, Weightage = 40 }));
            var sent = Sent("API.AddModifyDataCategoryRuleMapping");
            // FromValue, ToValue and Weightage are all sent as shorts, while both codes stay
            // Guids.
            Assert.Equal((G1, G2, (short)1, (short)9, (short)40), (sent["@DataCategoryCode"], sent["@RuleCode"], sent["@FromValue"], sent["@ToValue"], sent["@Weightage"]));

            Answer("API.GetDataCategoryRuleMappingList", Table("DataCategoryRuleMappingCode:nvarchar, DataCategoryCode:uniqueidentifier, DataCategoryName:nvarchar, Rule_Code:uniqueidentifier, RuleName:nvarchar, ValueType:nvarchar, ValueFrom:int, ValueTo:int, Weightage:int, IsActive:bit",
                new object[] { "m1", G1, "Hours", G2, "Top", "RANGE", 1, 9, 40, true }));
            var mapping = Assert.Single(await dal.GetDataCategoryRuleMappingList(3, null));
            // ValueFrom and ValueTo map to FromValue and ToValue, and Rule_Code maps to RuleCode.
            Assert.Equal(("m1", G2, 1, 9, 40), (mapping.DataCategoryRuleMappingCode, mapping.RuleCode, mapping.FromValue, mapping.ToValue, mapping.Weightage));

            Answer("dbo.ActivateDeactivateDataCategoryRule", Table("MappingName:nvarchar, Response:nvarchar", new object[] { "Hours-Top", "DEACTIVATED" }));
            // The MappingName column lands in DataCategoryRuleMappingCode.
            Assert.Equal("Hours-Top", Assert.Single(await dal.ActivateDeactivateDataCategoryRuleMapping("u1", new ClsCategoryRuleData { ref_Domain_ID = 3, DataCategoryRuleMappingCode = "m1", action = "D" })).DataCategoryRuleMappingCode);
            Assert.Equal("m1", Sent("dbo.ActivateDeactivateDataCategoryRule")["@DataCategoryRuleMappingCode"]);
        }

        [Fact]
        public async Task UserRuleMappingsAreSavedPerUserListedAndSwitched()
        {
            Answer("API.AddModifyUserRuleMapping", Table("Result:nvarchar", new object[] { "USERMAPPED" }));
            // The comma list "12,15,20" is split, and one procedure call is made for each id.
            Assert.Equal("USERMAPPED", await dal.AddModifyUserRuleMapping("u1", new ClsUserRuleMapping { UserIDs = "12,15,20", Ref_Domain_ID = 3, RuleCode = G1 }));
            // Db.Calls must hold exactly these three calls, with each id sent as a string.
            Assert.Equal(new object[] { "12", "15", "20" }, Db.Calls.Select(c => c.Parameters["@Ref_User_ID"]));
            // Every per-user call carries the same rule code.
            Assert.All(Db.Calls, c => Assert.Equal(G1, c.Parameters["@RuleCode"]));

            Answer("API.GetUserRuleMappingList", Table("UserRecommedationRuleMappingCode:nvarchar, Rule_Code:uniqueidentifier, RuleName:nvarchar, UserID:nvarchar, UserCode:nvarchar, UserName:nvarchar, IsActive:bit", new object[] { "um1", G1, "Top", "12", "u12", "Ann", true }));
            // The UserID column maps to UserIDs, and the Guid filter goes out as
            // @UserRecommedationRuleMappingCode.
            Assert.Equal(("um1", "12", "Ann"), (await dal.GetUserRuleMappingList(3, G2)).Select(m => (m.UserRecommedationRuleMappingCode, m.UserIDs, m.UserName)).Single());
            Assert.Equal(G2, Sent("API.GetUserRuleMappingList")["@UserRecommedationRuleMappingCode"]);

            Answer("dbo.ActivateDeactivateUserRule", Table("MappingName:nvarchar, Response:nvarchar", new object[] { "Ann-Top", "ACTIVATED" }));
            // The user-rule switch returns a list, and its response is read from the Response
            // column.
            Assert.Equal("ACTIVATED", Assert.Single(await dal.ActivateDeactivateUserRuleMapping("u1", new ClsUserRuleData { ref_Domain_ID = 3, UserRecommedationRuleMappingCode = "um1", action = "A" })).response);
            Assert.Equal("um1", Sent("dbo.ActivateDeactivateUserRule")["@UserRecommedationRuleMappingCode"]);
        }

        [Fact]
        public async Task AnIdentifierIsCheckedForUniqueness()
        {
            Answer("dbo.ValidateDataCategoryRuleIdentifier", Table("Response:nvarchar", new object[] { "EXISTS" }));
            // The check returns the Response string unchanged. It sends the identifier, the kind
            // of identifier as @Flag, and the domain as a long.
            Assert.Equal("EXISTS", await dal.ValidateIdentifier("hours", "CATEGORY", 3));
            Assert.Equal(("hours", "CATEGORY", 3L), (Sent("dbo.ValidateDataCategoryRuleIdentifier")["@Identifier"], Sent("dbo.ValidateDataCategoryRuleIdentifier")["@Flag"], Sent("dbo.ValidateDataCategoryRuleIdentifier")["@Ref_Domain_ID"]));
        }
    }
}
