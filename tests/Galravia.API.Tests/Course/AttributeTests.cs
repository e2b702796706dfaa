/*
 * Exercises AttributeDataAccessLayer against a stubbed SQL Server: each step primes a canned
 * answer for one stored procedure, calls a data-access method, then checks the mapped results and
 * the parameters that were sent. Categories, masters and data values each go through one Manage
 * procedure, and the @dbOperation parameter picks the action, so the tests pin the letter each
 * method sends. Object mappings use separate read and save procedures. The later check that
 * Db.Calls holds exactly three saves shows that Answer starts a fresh call log, which is why
 * Db.SetAnswer is always followed by Db.ClearCalls.
 */
using Galravia.API.DataAccessLayer.Admin.Attribute;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class AttributeTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// data-access object from Create.
        /// </summary>
        private readonly AttributeDataAccessLayer dal = Create<AttributeDataAccessLayer>();

        [Fact]
        public async Task CategoriesAreSavedListedAndActedOn()
        {
            Answer("Attribute.ManageAttributeCategory");
            // No rows are counted from a procedure (as under SET NOCOUNT ON), so the count reads -1.
            Assert.Equal(-1, await dal.SaveAttributeCategory(new AttributeCategoryRequest { Ref_Domain_ID = 3, UserCode = "u1", IsTest = "0", objAttributeCategory = new AttributeCategory { category_Code = Code, name = "Region", isActive = true } }, "I"));
            var sent = Sent("Attribute.ManageAttributeCategory");
            // The Boolean isActive reaches the procedure as the string "True", and the operation
            // letter passed to SaveAttributeCategory is forwarded unchanged as @dbOperation.
            Assert.Equal((Code, "Region", "True", "I"), ((Guid)sent["@Category_Code"], (string)sent["@Name"], (string)sent["@Is_Active"], (string)sent["@dbOperation"]));

            // One builds a single row; the overrides set Extras to null and IsCompulsory to false,
            // and the untouched Category_Code column supplies Code, which the next assertion
            // expects back.
            Answer("Attribute.ManageAttributeCategory", One("Category_Code:uniqueidentifier, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, Extras:nvarchar, IsActive:bit, IsCompulsory:bit", ("Extras", null), ("IsCompulsory", false)));
            var category = Assert.Single(await dal.GetAttributeCategory(new RequestInfo { Ref_Domain_ID = 3, IsTest = 1 }));
            // A database null in Extras must map to a null extras without throwing.
            Assert.Equal((Code, null, false), (category.category_Code, category.extras, category.isCompulsory));
            // Listing reuses the same procedure with operation S, and the integer IsTest of 1 on
            // RequestInfo is sent as a long.
            Assert.Equal(("S", 1L), ((string)Sent("Attribute.ManageAttributeCategory")["@dbOperation"], (long)Sent("Attribute.ManageAttributeCategory")["@IsTest"]));

            Answer("Attribute.ManageAttributeCategory");
            // The key ACTIVE is sent as operation A, and the comma-separated codes pass through as
            // one string; the Theory below shows that any key other than the exact text DELETE
            // gives A.
            await dal.ManageAttributeCategory(new ManageActionRequest { selectedCodes = "a,b", actionKey = "ACTIVE", Ref_Domain_ID = 3 });
            Assert.Equal(("a,b", "A"), ((string)Sent("Attribute.ManageAttributeCategory")["@selectedCodes"], (string)Sent("Attribute.ManageAttributeCategory")["@dbOperation"]));
        }

        [Fact]
        public async Task MastersAreSavedReadWithTheirParentsAndActedOn()
        {
            var master = new AttributeMaster { attribute_Code = Code, attributeName = "Zone", minLength = 1, maxLength = 20, sequenceType = 2, controlType_Code = Code, addedBy = "u1" };
            Answer("Attribute.ManageAttributeMaster");
            await dal.SaveAttributeMaster(new AttributeMasterRequest { Ref_Domain_ID = 3, UserCode = "u1", IsTest = "0", objAttributeMaster = master }, "U");
            var sent = Sent("Attribute.ManageAttributeMaster");
            // MaxLength goes out as an int while sequenceType goes out as a long, so the unboxing
            // casts here must match those types or they throw.
            Assert.Equal(("Zone", 20, 2L, "U"), ((string)sent["@AttributeName"], (int)sent["@MaxLength"], (long)sent["@sequenceType"], (string)sent["@dbOperation"]));

            // GetAttributeMaster reads two result sets: master rows, here one with DataCount
            // overridden to 7, and then parent links, here one with isMandatory true.
            Db.SetAnswer("Attribute.ManageAttributeMaster", new StubAnswer()
                .Add(One("Attribute_Code:uniqueidentifier, identifier:nvarchar, attributeName:nvarchar, description:nvarchar, IsField:bit, Allow_Numeric:bit, Allow_Characters:bit, Allow_Negative_Numbers:bit, Allow_Special_Characters:bit, SpecialCharacters:nvarchar, MinLength:int, MaxLength:int, IsRange:bit, IsEncrypted:bit, IsMultiSelectionAllowed:bit, ValidationMessage:nvarchar, IconClassName:nvarchar, Sequence:int, Placeholder:nvarchar, ControlType_Code:uniqueidentifier, HasParent:bit, IsCompulsory:bit, Is_Active:bit, Extras:nvarchar, DisplayType:nvarchar, ControlType:nvarchar, ContainerWidth:nvarchar, AttributeWidth:nvarchar, AddedBy:nvarchar, DataCount:int", ("DataCount", 7)))
                .Add(Table("ParentAttribute_Code:uniqueidentifier, Attribute_Code:uniqueidentifier, isMandatory:bit", new object[] { Code, Code, true })));
            // Clearing the log leaves only the read's call for Sent to inspect.
            Db.ClearCalls();
            var read = await dal.GetAttributeMaster(new AttributeMasterRequest { Ref_Domain_ID = 3, IsTest = "1", objAttributeMaster = new AttributeMaster { identifier = "zone" } });
            // controlType is expected to be the literal "ControlType", the value One gives a text
            // column that is not overridden, so it is read from the ControlType column.
            Assert.Equal((7, "ControlType", true), (read.objAttributeMasterList.Single().DataCount, read.objAttributeMasterList[0].controlType, read.objAttributeMasterParentList.Single().isMandatory));
            // The identifier filter goes out as @Identifier, and the string IsTest "1" on
            // AttributeMasterRequest is sent as a long.
            Assert.Equal(("zone", 1L, "S"), ((string)Sent("Attribute.ManageAttributeMaster")["@Identifier"], (long)Sent("Attribute.ManageAttributeMaster")["@IsTest"], (string)Sent("Attribute.ManageAttributeMaster")["@dbOperation"]));

            // A table with an unrelated column and no rows leaves objAttributeMasterList null
            // rather than empty, so callers must check for null.
            Answer("Attribute.ManageAttributeMaster", Table("X:int"));
            Assert.Null((await dal.GetAttributeMaster(new AttributeMasterRequest { IsTest = "1", objAttributeMaster = new AttributeMaster() })).objAttributeMasterList);

            Answer("Attribute.ManageAttributeMaster");
            // DELETE on masters sends D even with no domain set on the request.
            await dal.ManageAttributeMaster(new ManageActionRequest { selectedCodes = "z", actionKey = "DELETE" });
            Assert.Equal("D", Sent("Attribute.ManageAttributeMaster")["@dbOperation"]);
        }

        [Fact]
        public async Task DataValuesAreSavedReadWithTheirParentsAndActedOn()
        {
            Answer("Attribute.ManageAttributeData");
            await dal.SaveAttributeData(new AttributeDataRequest { Ref_Domain_ID = 3, UserCode = "u1", IsTest = "0", objAttributeData = new AttributeData { attribute_Code = Code, name = "North", parentAttributeData = "p1" } }, "I");
            // The parent value passes through as the raw string p1, and the attribute code goes
            // out under the lower-case name @attribute_Code.
            Assert.Equal(("North", "p1", Code), ((string)Sent("Attribute.ManageAttributeData")["@Name"], (string)Sent("Attribute.ManageAttributeData")["@ParentAttributeData"], (Guid)Sent("Attribute.ManageAttributeData")["@attribute_Code"]));

            // Data values also come back as two result sets: the values, then links from each
            // value to its parent value.
            Db.SetAnswer("Attribute.ManageAttributeData", new StubAnswer()
                .Add(One("AttributeData_Code:uniqueidentifier, Attribute_Code:uniqueidentifier, AttributeName:nvarchar, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, Extras:nvarchar, Is_Active:bit, IsCompulsory:bit, Placeholder:nvarchar", ("Name", "North")))
                .Add(Table("attributeData_code:uniqueidentifier, parentAttributeData_Code:uniqueidentifier", new object[] { Code, Code })));
            Db.ClearCalls();
            var data = await dal.GetAttributeData(new RequestInfo { Ref_Domain_ID = 3 });
            Assert.Equal(("North", Code), (data.objAttributeDataList.Single().name, data.objAttributeDataParentList.Single().parentAttributeData_Code));
            Assert.Equal("S", Sent("Attribute.ManageAttributeData")["@dbOperation"]);

            Answer("Attribute.ManageAttributeData");
            await dal.ManageAttributeData(new ManageActionRequest { selectedCodes = "n", actionKey = "DELETE" });
            Assert.Equal("D", Sent("Attribute.ManageAttributeData")["@dbOperation"]);
        }

        /// <summary>
        /// The comparison is case-sensitive, and a null key falls to A without throwing: DELETE
        /// gives D, delete gives A, null gives A.
        /// </summary>
        [Theory]
        [InlineData("DELETE", "D")]
        [InlineData("delete", "A")]
        [InlineData(null, "A")]
        public async Task OnlyTheExactKeyDELETEDeletes(string actionKey, string operation)
        {
            Answer("Attribute.ManageAttributeCategory");
            await dal.ManageAttributeCategory(new ManageActionRequest { selectedCodes = "a", actionKey = actionKey });
            Assert.Equal(operation, Sent("Attribute.ManageAttributeCategory")["@dbOperation"]);
        }

        [Fact]
        public async Task ObjectMappingsAreReadAndSavedOneCallPerEntry()
        {
            // AttributeDataCode is a uniqueidentifier column, but the entity holds it as a string,
            // so the assertion compares against Code.ToString().
            Answer("API.GetAttributeObjectMapping", Table("AttributeCode:nvarchar, AttributeDataCode:uniqueidentifier, AttributeName:nvarchar, AttributeDataName:nvarchar, ObjectCodeOrID:nvarchar, ObjectName:nvarchar, ObjectType:nvarchar, ACTIVE_FLAG:bit, IsConsider:bit",
                new object[] { "A1", Code, "Zone", "North", "57", "Fire", "ELEARN", true, false }));
            var mapped = Assert.Single(await dal.GetAttributeObjectMapping(3, "ELEARN", "57"));
            Assert.Equal((Code.ToString(), "North", false), (mapped.AttributeDataCode, mapped.AttributeDataName, mapped.isConsider));
            Assert.Equal(("ELEARN", "57"), ((string)Sent("API.GetAttributeObjectMapping")["@ObjectType"], (string)Sent("API.GetAttributeObjectMapping")["@ObjectCodeOrID"]));

            // Each save call answers with the scalar SAVED, and the method returns that text.
            Answer("API.AddModifyAttributeObjectMapping", Scalar("SAVED"));
            var entries = new ClsAttributeObjectMapping { objectMapping = new() { new ObjectMapping { DomainID = 3, AttributeCode = "A1" }, new ObjectMapping { DomainID = 3, AttributeCode = "A2" }, new ObjectMapping { DomainID = 3, AttributeCode = "A3", isConsider = true } } };
            // One call is made per entry, in list order; the final argument true shows up only on
            // the first call's @IsExcute, and A3 gets False despite its isConsider of true.
            Assert.Equal("SAVED", await dal.AddModifyAttributeObjectMapping("u1", entries, true));
            Assert.Equal(new object[] { "A1", "A2", "A3" }, Db.Calls.Select(c => c.Parameters["@AttributeCode"]));
            Assert.Equal(new object[] { "True", "False", "False" }, Db.Calls.Select(c => c.Parameters["@IsExcute"]));
        }
    }
}
