/*
 * Runs the workflow data access layer against the stub database. Each test sets the answer a named
 * procedure gives, calls one or more methods, and checks two things: the objects mapped from the
 * returned rows, and the parameters recorded for that procedure through Sent. The tests also fix
 * what happens when an answer has no rows: some methods then return null, and copying returns a
 * fixed failure result.
 */
using Galravia.API.DataAccessLayer.Admin.Workflow;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.VForm;
using Galravia.API.Entity.Admin.Workflow;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class WorkflowTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for every test, so each test gets its own data
        /// access layer from Create.
        /// </summary>
        private readonly WorkflowDataAccessLayer dal = Create<WorkflowDataAccessLayer>();
        /// <summary>
        /// Kept distinct from Code, so an assertion can show whether a value came from the request
        /// or from a column of the returned row.
        /// </summary>
        private static readonly Guid Other = new Guid("00000000-0000-0000-0000-0000000000b2");

        [Fact]
        public async Task WorkflowTypesAreListed()
        {
            // One builds a single row with only the named column set. WorkflowTypeCode is left
            // unnamed, yet the next line expects it to be Code, so that value comes from the row
            // and not from the request.
            Answer("DBO.WorkflowTypeList", One("WorkflowTypeCode:uniqueidentifier, WorkflowTypeIdentifer:nvarchar, WorkflowTypeName:nvarchar", ("WorkflowTypeName", "Approval")));
            Assert.Equal((Code, "Approval"), (await dal.WorkflowTypeList(new RequestInfo { Ref_Domain_ID = 3, IsTest = 1 })).Select(t => (t.WorkflowTypeCode, t.WorkflowTypeName)).Single());
            // IsTest is 1 on the request and arrives as the long 1, so changing the parameter's
            // type breaks this check.
            Assert.Equal(1L, Sent("DBO.WorkflowTypeList")["@IsTest"]);
        }

        [Fact]
        public async Task RolesAreListedWithTheirFormTypesSavedAndDeleted()
        {
            // The reply has two result sets: roles first, then form types keyed by RoleCode. Only
            // the form-type row whose RoleCode is Code matches the role. The role therefore ends
            // up with just Leave, and the Other row is dropped.
            Db.SetAnswer("DBO.GetRoles", new StubAnswer()
                .Add(Table("userType_Id:int, RoleName:nvarchar, RoleCode:uniqueidentifier, Description:nvarchar, AllowNewRequest:bit, Alias_Name:nvarchar, IsActive:bit", new object[] { 4, "Manager", Code, "d", true, "Mgr", true }))
                .Add(Table("RoleCode:uniqueidentifier, FormTypeCode:uniqueidentifier, FormTypeName:nvarchar", new object[] { Code, Other, "Leave" }, new object[] { Other, Other, "Other" })));
            // Setting an answer this way keeps earlier recorded calls, so they are cleared before
            // the call under test.
            Db.ClearCalls();
            var role = Assert.Single(await dal.GetRoles(new RequestInfo { Ref_Domain_ID = 3 }));
            Assert.Equal((4, "Leave"), (role.userType_Id, role.objFormTypeList.Single().FormTypeName));

            Answer("dbo.ManageRole");
            // An answer with no result sets makes SaveRole return -1 as a long. The final
            // argument, I, goes out as @dbOperation.
            Assert.Equal(-1L, await dal.SaveRole(new RoleRequest { Ref_Domain_ID = 3, UserCode = "u1", selectedFormTypes = "f1", objRole = new Role { RoleCode = Code, RoleName = "Manager", userType_Id = 4 } }, "I"));
            Assert.Equal(("Manager", "f1", "I"), ((string)Sent("dbo.ManageRole")["@RoleName"], (string)Sent("dbo.ManageRole")["@selectedFormTypes"], (string)Sent("dbo.ManageRole")["@dbOperation"]));

            // Deleting uses the same procedure as saving. The comma list of roles is passed as
            // given, and with actionKey DELETE the operation sent is A.
            await dal.DeleteRole(new RoleRequest { Ref_Domain_ID = 3, selectedRoles = "r1,r2", actionKey = "DELETE" });
            Assert.Equal(("r1,r2", "A"), ((string)Sent("dbo.ManageRole")["@selectedRoles"], (string)Sent("dbo.ManageRole")["@dbOperation"]));
        }

        [Theory]
        [InlineData("U", true)]
        [InlineData("I", false)]
        public async Task OnlyARoleUpdateSendsTheUserTypeId(string flag, bool sent)
        {
            // Runs once per flag. With U, @userType_Id must be sent as 4. With I, the parameter
            // must be absent or hold something other than 4, and the combined TryGetValue check
            // accepts either.
            Answer("dbo.ManageRole");
            await dal.SaveRole(new RoleRequest { Ref_Domain_ID = 3, objRole = new Role { userType_Id = 4 } }, flag);
            Assert.Equal(sent, Sent("dbo.ManageRole").TryGetValue("@userType_Id", out object id) && (int)id == 4);
        }

        [Fact]
        public async Task UserSettingsAreListedSavedAndManaged()
        {
            var request = new WorkflowUserSettingRequestInfo { Ref_Domain_ID = 3, UserCode = "u1", objWorkflowUserSetting = new WorkflowUserSetting { UserType_Id = 4, StatusUserMappingCode = Code, ActionNavigateURL = "/go" } };
            Answer("dbo.WorkflowUserSettingList", One("StatusUserMappingCode:uniqueidentifier, UserType_Id:int, EnquiryStatus_Code:uniqueidentifier, IsCloseStatus:bit, DefaultFilter:bit, IsActionable:bit, ActionNavigateURL:nvarchar, IsReviewMode:bit, IsEditable:bit, Status:nvarchar, IsActive:bit", ("Status", "Open")));
            // The UserType_Id read back is the row's 2, not the request's 4, so the list comes
            // from the returned row alone.
            Assert.Equal(("Open", 2), (await dal.GetWorkflowUserSetting(request)).Select(s => (s.Status, s.UserType_Id)).Single());
            Assert.Equal((4L, Code), ((long)Sent("dbo.WorkflowUserSettingList")["@Role"], (Guid)Sent("dbo.WorkflowUserSettingList")["@StatusUserMappingCode"]));

            Answer("dbo.AddModifyWorkflowUserSetting", Scalar("SAVED"));
            Assert.Equal("SAVED", await dal.AddModifyWorkflowUserSetting(request, "U"));
            Assert.Equal(("/go", "U"), ((string)Sent("dbo.AddModifyWorkflowUserSetting")["@ActionNavigateURL"], (string)Sent("dbo.AddModifyWorkflowUserSetting")["@dbOperation"]));

            // ManageWorkflowUsersetting reads the Name column into StatusUserMappingCode and
            // Response into Response, so that field holds the status name Open, not a code.
            Answer("dbo.ManageWorkflowUsersetting", Table("Name:nvarchar, Response:nvarchar", new object[] { "Open", "DELETED" }));
            var managed = Assert.Single(await dal.ManageWorkflowUsersetting(new WorkflowUserSettingManageData { Ref_Domain_ID = 3, Action = "DELETE", StatusUserMappingCode = "s1" }));
            Assert.Equal(("Open", "DELETED"), (managed.StatusUserMappingCode, managed.Response));
            // A table with columns but no rows makes the method return null rather than an empty
            // list.
            Answer("dbo.ManageWorkflowUsersetting", Table("Name:nvarchar"));
            Assert.Null(await dal.ManageWorkflowUsersetting(new WorkflowUserSettingManageData()));
        }

        [Fact]
        public async Task WorkflowsAndTheirMappingsAreListed()
        {
            Answer("DBO.WorkflowList", One("WorkflowCode:uniqueidentifier, WorkflowTypeCode:uniqueidentifier, WorkflowIdentifier:nvarchar, RoleName:nvarchar, WorkflowName:nvarchar, RoleCode:uniqueidentifier, IsActive:bit, ShowSection:bit, IsRoleBased:bit, InUse:bit, CreatedOn:nvarchar", ("WorkflowName", "Leave flow")));
            Assert.Equal("Leave flow", Assert.Single(await dal.WorkflowList(new WorkflowRequestInfo { Ref_Domain_ID = 3, objWorkflow = new WorkflowInfo { WorkflowGroupCode = Other } })).WorkflowName);
            Assert.Equal(Other, Sent("DBO.WorkflowList")["@WorkflowGroupCode"]);

            Answer("DBO.WorkflowMappingList", One("WorkflowMappingCode:uniqueidentifier, WorkflowCode:uniqueidentifier, WorkflowOn:uniqueidentifier, FormVersionCode:uniqueidentifier"));
            // The request's WorkflowOn goes out under the name @FormCode. IsTest here is a bool
            // and is sent as a bool, unlike the long IsTest of RequestInfo.
            Assert.Equal(Code, Assert.Single(await dal.WorkflowMappingList(new WorkflowMappingRequestInfo { Ref_Domain_ID = 3, IsTest = true, objWorkflowMappingInfo = new WorkflowMappingInfo { WorkflowOn = Other } })).WorkflowOn);
            Assert.Equal((Other, true), ((Guid)Sent("DBO.WorkflowMappingList")["@FormCode"], (bool)Sent("DBO.WorkflowMappingList")["@IsTest"]));
        }

        [Fact]
        public async Task WorkflowGroupsAreCreatedAndListed()
        {
            var request = new WorkflowGroupRequestInfo { FormCode = Code, FormVersionCode = Other, Ref_Domain_ID = 3, UserCode = "u1" };
            Answer("dbo.CreateNewWorkflowGroup");
            // With no result set in the answer, CreateNewWorkflowGroup returns -1 as an int.
            Assert.Equal(-1, await dal.CreateNewWorkflowGroup(request));
            Assert.Equal(Other, Sent("dbo.CreateNewWorkflowGroup")["@FormVersionCode"]);

            // WorkflowGroupNo is a float column, so 1.5 comes back as the double 1.5 and is not
            // rounded.
            Answer("dbo.GetWorkflowGroups", One("WorkflowGroupCode:uniqueidentifier, FormCode:uniqueidentifier, FormVersionCode:uniqueidentifier, WorkflowGroupName:nvarchar, WorkflowGroupNo:float, IsPublished:bit, PublishedOn:nvarchar, IsAttached:bit, InUse:bit", ("WorkflowGroupNo", 1.5d)));
            Assert.Equal(1.5d, Assert.Single(await dal.GetWorkflowGroups(request)).WorkflowGroupNo);
            // As with managing user settings, an empty group table makes the method return null.
            Answer("dbo.GetWorkflowGroups", Table("WorkflowGroupCode:uniqueidentifier"));
            Assert.Null(await dal.GetWorkflowGroups(request));
        }

        [Fact]
        public async Task ConditionsActionsAndTheirTypesAreListed()
        {
            Answer("DBO.WorkflowConditionTypeList", One("WorkflowConditionTypeCode:uniqueidentifier, WorkflowConditionTypeIdentifer:nvarchar, WorkflowConditionTypeName:nvarchar", ("WorkflowConditionTypeName", "Equals")));
            Assert.Equal("Equals", Assert.Single(await dal.WorkflowConditionTypeList(new RequestInfo { Ref_Domain_ID = 3 })).WorkflowConditionTypeName);

            Answer("DBO.GetWorkflowConditions", One("WorkflowConditionCode:uniqueidentifier, WorkflowActionCode:uniqueidentifier, WorkflowActionOn:nvarchar, ConditionIdentifier:nvarchar, WorkflowConditionTypeCode:uniqueidentifier, FormFieldCode:uniqueidentifier, FormFieldOptionCode:uniqueidentifier, FormFieldVersionCode:uniqueidentifier, FieldOptionVersionCode:uniqueidentifier, FormFieldValueToCompare:nvarchar, ActionWhenCondiion:bit, WorkflowConditionCodeIfTrue:uniqueidentifier, WorkflowConditionCodeIfFalse:uniqueidentifier, CompareWithValue:bit, CompareWithFormFieldCode:uniqueidentifier, LogicalOperator:nvarchar", ("LogicalOperator", "AND")));
            // ConditionOf and the nested WorkflowCode select which conditions come back.
            // WorkflowConditionCodeIfTrue equals Code because the row leaves that column to One.
            var condition = Assert.Single(await dal.GetWorkflowConditions(new WorkflowConditionRequest { Ref_Domain_ID = 3, objWorkflowCondition = new WorkflowCondition { WorkflowCode = Other, ConditionOf = "ACTION" } }));
            Assert.Equal(("AND", Code), (condition.LogicalOperator, condition.WorkflowConditionCodeIfTrue));
            // The domain id is sent as a long under @Ref_Domain_Id, with a lower-case d.
            Assert.Equal((3L, "ACTION", Other), ((long)Sent("DBO.GetWorkflowConditions")["@Ref_Domain_Id"], (string)Sent("DBO.GetWorkflowConditions")["@ConditionOf"], (Guid)Sent("DBO.GetWorkflowConditions")["@WorkflowCode"]));

            Answer("DBO.WorkflowActionTypeList", One("WorkflowActionTypeCode:uniqueidentifier, ActionTypeIdentifier:nvarchar, WorkflowActionTypeName:nvarchar", ("WorkflowActionTypeName", "Notify")));
            Assert.Equal("Notify", Assert.Single(await dal.WorkflowActionTypeList(new RequestInfo { Ref_Domain_ID = 3 })).WorkflowActionTypeName);

            Answer("DBO.GetWorkflowActions", One("WorkflowActionCode:uniqueidentifier, WorkflowCode:uniqueidentifier, WorkflowActionTypeCode:uniqueidentifier, ActionOn:nvarchar, StatusIdentifier:nvarchar, EventIdentifer:nvarchar, IsConditionBased:bit, CopiedWorkflowActionCode:uniqueidentifier, ConditionIdentifier:nvarchar", ("ActionOn", "SUBMIT")));
            Assert.Equal("SUBMIT", Assert.Single(await dal.GetWorkflowActions(new WorkflowActionRequest { Ref_Domain_ID = 3, IsTest = true, objWorkflowAction = new WorkflowAction { WorkflowCode = Other } })).ActionOn);
            Assert.Equal((Other, true), ((Guid)Sent("DBO.GetWorkflowActions")["@WorkflowCode"], (bool)Sent("DBO.GetWorkflowActions")["@IsTest"]));
        }

        [Fact]
        public async Task FormModuleStatusesAreCopiedOrTheEmptyAnswerReported()
        {
            // Copying runs from domain 3 to domain 4 for the module identified by Code, and both
            // domain ids go out as longs.
            var request = new CopyRequestInfo { From_Ref_Domain_Id = 3, To_Ref_Domain_Id = 4, UserCode = "u1", ModuleCode = Code };
            Answer("dbo.CopyFormModuleStatus", Table("Status:int, Message:nvarchar", new object[] { 1, "COPIED" }));
            var copied = await dal.CopyFormModuleStatus(request);
            Assert.Equal((1, "COPIED"), (copied.Status, copied.Message));
            Assert.Equal((3L, 4L, Code), ((long)Sent("dbo.CopyFormModuleStatus")["@From_Ref_Domain_Id"], (long)Sent("dbo.CopyFormModuleStatus")["@To_Ref_Domain_Id"], (Guid)Sent("dbo.CopyFormModuleStatus")["@ModuleCode"]));

            // A result table with no rows gives Status 0 and the message SOMETHINGWENTWRONG, so
            // the result is still an object whose fields can be read.
            Answer("dbo.CopyFormModuleStatus", Table("Status:int, Message:nvarchar"));
            var failed = await dal.CopyFormModuleStatus(request);
            Assert.Equal((0, "SOMETHINGWENTWRONG"), (failed.Status, failed.Message));
        }
    }
}
