/*
 * Exercises the cost data access layer against scripted stored-procedure answers. Each step
 * registers what a named procedure returns, calls one layer method, then checks the mapped result
 * and the parameters the layer sent. Price types, products (flat and as a tree), SKUs, calculation
 * parameters and learning-intervention SKU mappings are covered in turn. Answer also resets the
 * recorded calls, which is why the mapping test can count exactly four. Db.SetAnswer is used where
 * a procedure must return several result sets, and Db.ClearCalls follows it.
 */
using Galravia.API.DataAccessLayer.Admin.Cost;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.Cost;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class CostTests
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own layer
        /// object.
        /// </summary>
        private readonly CostDataAccessLayer dal = Create<CostDataAccessLayer>();

        /// <summary>
        /// Fixed codes let rows and assertions name the same products; in the tree test C is the
        /// root, B its child and A the leaf.
        /// </summary>
        private static readonly Guid A = new Guid("00000000-0000-0000-0000-00000000000a"), B = new Guid("00000000-0000-0000-0000-00000000000b"), C = new Guid("00000000-0000-0000-0000-00000000000c");
        /// <summary>
        /// Column list in name:sqltype form, shared by the flat and tree product steps so both read
        /// ParentProductCode and HasChildren.
        /// </summary>
        private const string Products = "ProductCode:uniqueidentifier, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, ParentProductCode:uniqueidentifier, HasChildren:bit, Is_Active:bit";

        [Fact]
        public async Task PriceTypesAreSavedListedAndManaged()
        {
            // No rows are scripted here, and the save's result is expected to be -1.
            Answer("Cost.AddModifyPriceType");
            Assert.Equal(-1, await dal.AddModifyPriceType(new PriceTypeRequest { Ref_Domain_ID = 3, IsTest = true, UserCode = "u1", priceType = new PriceType { PriceTypeCode = Code, Name = "Retail", Is_Active = true } }));
            // IsTest on the request reaches the procedure as @Is_Test, while the nested priceType
            // supplies the code and name.
            Assert.Equal((Code, "Retail", true), ((Guid)Sent("Cost.AddModifyPriceType")["@PriceTypeCode"], (string)Sent("Cost.AddModifyPriceType")["@Name"], (bool)Sent("Cost.AddModifyPriceType")["@Is_Test"]));

            Answer("Cost.PriceTypeList", One("PriceTypeCode:uniqueidentifier, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, Is_Active:bit", ("Name", "Retail")));
            Assert.Equal("Retail", (await dal.PriceTypeList(3, false, true, null)).priceTypes.Single().Name);
            // A null code argument is sent as DBNull.Value, so the procedure gets SQL NULL.
            Assert.Equal(DBNull.Value, Sent("Cost.PriceTypeList")["@PriceTypeCode"]);
            Answer("Cost.PriceTypeList", Table("PriceTypeCode:uniqueidentifier"));
            // An empty result set makes the method return null rather than a wrapper with an empty
            // list.
            Assert.Null(await dal.PriceTypeList(3, false, true, Code));

            Answer("Cost.ManagePriceType", Table("Name:nvarchar, Response:nvarchar", new object[] { "Retail", "DELETED" }));
            // PriceTypeCode carries comma-joined codes, so one call can act on several price
            // types.
            var managed = Assert.Single(await dal.ManagePriceType(new PriceTypeData { Ref_Domain_ID = 3, Action = "DELETE", PriceTypeCode = "a,b", UserCode = "u1" }));
            // The procedure's Name column comes back in the PriceTypeCode property of the managed
            // row, next to Response.
            Assert.Equal(("Retail", "DELETED"), (managed.PriceTypeCode, managed.Response));
            Assert.Equal("a,b", Sent("Cost.ManagePriceType")["@PriceTypeCode"]);
        }

        [Fact]
        public async Task ProductsAreListedAsAFlatListOrATreeManagedAndTheirCostValidated()
        {
            // Rows arrive root first: C has Guid.Empty as parent, B points at C and A at B, giving
            // a three-level chain.
            var rows = new[] { new object[] { C, "c", "Root", "r", Guid.Empty, true, true }, new object[] { B, "b", "Child", "c", C, true, true }, new object[] { A, "a", "Leaf", "l", B, false, true } };
            Answer("Cost.ProductOrServiceList", Table(Products, rows));
            // The flat list keeps the rows in the order the procedure returned them.
            Assert.Equal(new[] { "Root", "Child", "Leaf" }, (await dal.ProductOrServiceList(3, false, true, null)).productOrServices.Select(p => p.Name));

            // The tree is built from the same procedure's rows by linking each row to its
            // ParentProductCode, which leaves only C at the top.
            var tree = Assert.Single((await dal.ProductOrServiceHierarchy(3, false, true, null)).productOrServices);
            Assert.Equal(("Root", "Child", "Leaf"), (tree.Name, tree.Children.Single().Name, tree.Children[0].Children.Single().Name));
            // A leaf has an empty Children list, not null.
            Assert.Empty(tree.Children[0].Children[0].Children);
            Assert.True((bool)Sent("Cost.ProductOrServiceList")["@Is_Active"]);

            Answer("Cost.ProductOrServiceList", Table(Products));
            // With no rows the flat list returns null, while the tree on the next line still
            // returns a wrapper with an empty list.
            Assert.Null(await dal.ProductOrServiceList(3, false, true, null));
            Assert.Empty((await dal.ProductOrServiceHierarchy(3, false, true, null)).productOrServices);

            Answer("Cost.ManageProductOrService", Table("Name:nvarchar, Response:nvarchar", new object[] { "Root", "ACTIVATED" }));
            Assert.Equal("ACTIVATED", Assert.Single(await dal.ManageProductOrService(new ProductOrServiceData { Ref_Domain_ID = 3, Action = "ACTIVE", ProductCode = A.ToString() })).Response);
            Assert.Equal(A.ToString(), Sent("Cost.ManageProductOrService")["@ProductCode"]);

            Answer("Cost.ValidateProductCost", Scalar("VALID"));
            // The scalar answer is passed back as the validation outcome, and the product code is
            // sent as a Guid rather than a string.
            Assert.Equal("VALID", await dal.ValidateProductCost(3, true, A));
            Assert.Equal(A, Sent("Cost.ValidateProductCost")["@ProductCode"]);
        }

        [Fact]
        public async Task SkusAreListedAndManaged()
        {
            // One builds a single row that sets only Cost. The test expects unnamed nvarchar
            // columns to carry their own column name, so PriceTypeName reads back as
            // "PriceTypeName".
            Answer("Cost.SKUList", One("SKUCode:uniqueidentifier, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, ProductCode:uniqueidentifier, ProductName:nvarchar, PriceTypeCode:uniqueidentifier, PriceTypeName:nvarchar, Cost:float, Is_Active:bit, PriceTypeIdentifier:nvarchar", ("Cost", 99.5d)));
            var sku = (await dal.SKUList(3, false, Code)).sKUs.Single();
            Assert.Equal((99.5d, "PriceTypeName"), (sku.Cost, sku.PriceTypeName));
            Assert.Equal(Code, Sent("Cost.SKUList")["@SKUCode"]);

            Answer("Cost.ManageSKU", Table("Name:nvarchar, Response:nvarchar", new object[] { "Gold", "DEACTIVATED" }));
            var managed = Assert.Single(await dal.ManageSKU(new SKUData { Ref_Domain_ID = 3, Action = "DEACTIVE", SKUCode = "s1" }));
            // As with price types, the Name column lands in the SKUCode property.
            Assert.Equal(("Gold", "DEACTIVATED"), (managed.SKUCode, managed.Response));
        }

        [Fact]
        public async Task CalculationParametersAndTheirValuesAreReadSavedAndManaged()
        {
            // Two result sets: the parameters, then their values keyed by
            // CalculationParameterCode. The second value row points at C, which matches neither
            // parameter.
            Db.SetAnswer("dbo.GetCalculationParameters", new StubAnswer()
                .Add(Table("CalculationParameterCode:uniqueidentifier, CalculationParameterName:nvarchar, CalculationParameterIdentifier:nvarchar, CalculationParameterDescription:nvarchar, isActive:bit", new object[] { A, "Tax", "tax", "d", true }, new object[] { B, "Fee", "fee", "d", true }))
                .Add(Table("CalculationParameterCode:uniqueidentifier, CalculationParameterValueCode:uniqueidentifier, CalculationParameterValue:nvarchar, isActive:bit, isDeleted:bit", new object[] { A, C, "18%", true, false }, new object[] { C, C, "lost", true, false })));
            Db.ClearCalls();
            var parameters = await dal.GetCalculationParameters(new RequestInfo { Ref_Domain_ID = 3 });
            // Values are grouped under their parameter by code: Tax gets its one value, Fee gets
            // none, and the row for C is attached nowhere.
            Assert.Equal(new[] { 1, 0 }, parameters.Select(p => p.objCalcualtionParameterDataList.Count));
            Assert.Equal("18%", parameters[0].objCalcualtionParameterDataList[0].CalculationParameterValue);

            var request = new CalculationParameterRequest { Ref_Domain_ID = 3, UserCode = "u1", IsTest = true, objCalculationParameter = new CalculationParameter { CalculationParameterCode = A, CalculationParameterName = "Tax" } };
            Answer("dbo.ManageCalculationParameter");
            Assert.Equal(-1, await dal.SaveCalculationParameters(request, "I"));
            // The operation string argument, "I" here, is sent as @dbOperation beside the name and
            // the IsTest flag.
            Assert.Equal(("Tax", "I", true), ((string)Sent("dbo.ManageCalculationParameter")["@CalculationParameterName"], (string)Sent("dbo.ManageCalculationParameter")["@dbOperation"], (bool)Sent("dbo.ManageCalculationParameter")["@IsTest"]));
            await dal.ManageCalculationParameter(new ManageActionRequest { selectedCodes = "a,b", actionKey = "DELETE", Ref_Domain_ID = 3, IsTest = 1 });
            // For the DELETE key the test expects "A" in @dbOperation. The selected codes pass
            // through as one comma-joined string, and the integer IsTest arrives as a long.
            Assert.Equal(("a,b", "A", 1L), ((string)Sent("dbo.ManageCalculationParameter")["@selectedCodes"], (string)Sent("dbo.ManageCalculationParameter")["@dbOperation"], (long)Sent("dbo.ManageCalculationParameter")["@IsTest"]));

            Answer("dbo.ManageCalculationParameterData");
            await dal.SaveCalculationParameterData(request, new CalcualtionParameterData { CalculationParameterCode = A, CalculationParameterValue = "18%", isDeleted = true }, "U");
            // The value save sends the value, the isDeleted flag and its own operation string, "U"
            // here.
            Assert.Equal(("18%", true, "U"), ((string)Sent("dbo.ManageCalculationParameterData")["@CalculationParameterValue"], (bool)Sent("dbo.ManageCalculationParameterData")["@isDeleted"], (string)Sent("dbo.ManageCalculationParameterData")["@dbOperation"]));
            await dal.ManageCalculationParameterData(new ManageActionRequest { selectedCodes = "v1", actionKey = "ACTIVE" });
            // The value-level manage call also expects "A" in @dbOperation, here for the ACTIVE
            // key.
            Assert.Equal(("v1", "A"), ((string)Sent("dbo.ManageCalculationParameterData")["@selectedCodes"], (string)Sent("dbo.ManageCalculationParameterData")["@dbOperation"]));
        }

        [Fact]
        public async Task LearningInterventionSkuMappingsAreListedReadManagedAndSwitched()
        {
            Answer("Cost.USP_Manage_LI_SKU_Mapping", Table("MappingCode:uniqueidentifier, LI_Type:nvarchar, LI_Name:nvarchar, IsActive:bit, SKUs:nvarchar, Audience_Name:nvarchar, Validity:int", new object[] { A, "ELEARN", "Fire", true, "Gold", "All", 30 }));
            Assert.Equal(("Fire", 30), (await dal.GetLISKUMapping(3)).Select(m => (m.lIName, m.validity)).Single());
            // Without a mapping code the list task "SA" is selected.
            Assert.Equal("SA", Sent("Cost.USP_Manage_LI_SKU_Mapping")["@Task"]);

            // Reading one mapping returns a different column set, with LI_ID and AudienceCode in
            // place of names.
            Answer("Cost.USP_Manage_LI_SKU_Mapping", Table("MappingCode:uniqueidentifier, LI_Type:nvarchar, LI_ID:nvarchar, IsActive:bit, SKUs:nvarchar, AudienceCode:uniqueidentifier, Validity:int", new object[] { A, "ELEARN", "57", true, "Gold", B, 30 }));
            var one = await dal.GetLISKUMapping(3, A);
            Assert.Equal(("57", B), (one.lIID, one.audienceCode));
            // Passing a mapping code switches @Task to "S" and sends the code as @MappingCode.
            Assert.Equal(("S", A), ((string)Sent("Cost.USP_Manage_LI_SKU_Mapping")["@Task"], (Guid)Sent("Cost.USP_Manage_LI_SKU_Mapping")["@MappingCode"]));

            // One answer covers all four write calls, because they share the procedure and differ
            // in @Task.
            Answer("Cost.USP_Manage_LI_SKU_Mapping");
            await dal.ManageMapping(3, "u1", "ELEARN:57", "s1,s2", true, true);
            var mappings = new LISKUData { domainID = 3, mappingCodes = new() { "m1", "m2" } };
            await dal.ActivateMapping(mappings, "u1");
            await dal.DeActivateMapping(mappings, "u1");
            await dal.DeleteMapping(new LISKUData { domainID = 3, mappingCodes = new() }, "u1");
            Assert.Equal(new object[] { "I", "ACTIVATE", "DE-ACTIVATE", "D" }, Db.Calls.Select(c => c.Parameters["@Task"]));
            // With no audience or validity given to ManageMapping, the insert sends an empty
            // @Audience and a zero @Validity beside the SKU codes.
            Assert.Equal(("s1,s2", "", 0), ((string)Db.Calls[0].Parameters["@SKUCodes"], (string)Db.Calls[0].Parameters["@Audience"], (int)Db.Calls[0].Parameters["@Validity"]));
            // The mapping codes list is comma-joined, so an empty list goes out as an empty
            // string.
            Assert.Equal(new object[] { "m1,m2", "m1,m2", "" }, Db.Calls.Skip(1).Select(c => c.Parameters["@MappingCodes"]));
        }
    }
}
