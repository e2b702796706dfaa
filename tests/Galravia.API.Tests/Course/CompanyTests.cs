/*
 * Exercises CompanyDataAccessLayer against the stubbed database: for each stored procedure a
 * canned answer is primed, the method is called, and the mapped objects and sent parameters are
 * checked. Detail reads take three result sets, the record and then its mandatory and
 * non-mandatory master links, which WithMasters builds. The company save is synchronous and chains
 * calls: it reads the domain's encryption key for each value of an encrypted field, saves the
 * company, then saves one field mapping per entry under the company code that came back. Its
 * outcome string depends on whether a company code was sent and whether the save returned one.
 */
using Galravia.API.DataAccessLayer.Admin.Company;
using Galravia.API.Entity.Admin.Company;
using Galravia.API.Security;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class CompanyTests
    {
        private readonly CompanyDataAccessLayer dal = Create<CompanyDataAccessLayer>();

        /// <summary>
        /// The shared flag columns are declared once here and appended to several One row shapes.
        /// </summary>
        private const string Flags = "IsCompulsory:bit, AllowSearch:bit, Sequence:int, ACTIVE_FLAG:bit";
        /// <summary>
        /// Two fixed codes distinct from Code, so an assertion can tell which entry or result set a
        /// value came from.
        /// </summary>
        private static readonly Guid Field = new Guid("00000000-0000-0000-0000-0000000000f1"), Master = new Guid("00000000-0000-0000-0000-0000000000e1");

        /// <summary>
        /// WithMasters adds two link tables after the first set: the mandatory table links the
        /// given code to Master and Code to Code, and the non-mandatory table links the given code
        /// to Field. The details checks expect a single mandatory master, so only links whose key
        /// matches the record's code are kept; with code Field that is the link to Master.
        /// </summary>
        private static StubAnswer WithMasters(StubResultSet first, string key, Guid code) => new StubAnswer().Add(first)
            .Add(Table($"{key}:uniqueidentifier, MandatoryMasterCode:uniqueidentifier", new object[] { code, Master }, new object[] { Code, Code }))
            .Add(Table($"{key}:uniqueidentifier, NonMandatoryMasterCode:uniqueidentifier", new object[] { code, Field }));

        [Fact]
        public async Task CompanyMastersAreSavedListedDetailedManagedAndListedAsParents()
        {
            Answer("API.AddModifyCompanyMaster", Scalar("CM-1"));
            // The returned scalar becomes the method's result, and mandatoryCompanyMaster is sent
            // unchanged as @MandatoryMaster.
            Assert.Equal("CM-1", await dal.AddModifyCompanyMaster("u1", new ClsCompanyMaster { ref_Domain_ID = 3, masterTypeCode = Code, companyMasterName = "Region", mandatoryCompanyMaster = "a,b" }));
            Assert.Equal(("Region", "a,b", Code), ((string)Sent("API.AddModifyCompanyMaster")["@CompanyMasterName"], (string)Sent("API.AddModifyCompanyMaster")["@MandatoryMaster"], (Guid)Sent("API.AddModifyCompanyMaster")["@MasterTypeCode"]));

            Answer("API.GetCompanyMasterList", One("CompanyMasterCode:nvarchar, CompanyMasterOrField:nvarchar, CompanyMasterIdentifier:nvarchar, Name:nvarchar, Description:nvarchar, IsReferenceMaster:bit, " + Flags, ("Name", "Region")));
            // The master type code argument is passed through as the string @MasterTypeCode.
            Assert.Equal("Region", Assert.Single(await dal.GetCompanyMasterList("u1", 3, "T1")).companyMasterName);
            Assert.Equal("T1", Sent("API.GetCompanyMasterList")["@MasterTypeCode"]);

            Db.SetAnswer("API.GetCompanyMasterDetails", WithMasters(One("MasterTypeCode:uniqueidentifier, MasterCategoryCode:uniqueidentifier, ControlTypeCode:uniqueidentifier, CompanyMasterCode:uniqueidentifier, CompanyMasterIdentifier:nvarchar, Name:nvarchar, Description:nvarchar, HasParent:bit, IsReferenceMaster:bit, ViewOnRegisterPage:bit, " + Flags, ("CompanyMasterCode", Field)), "CompanyMasterCode", Field));
            Db.ClearCalls();
            var details = await dal.GetCompanyMasterDetails("u1", 3, Field.ToString());
            Assert.Equal((Master, Field), (details.mandatoryMaster.Single().mandatoryCompanyMasterCode, details.nonMandatoryMaster.Single().nonMandatoryCompanyMasterCode));

            // One result is returned per row, with CompanyMasterName mapped to companyCode and
            // Response to response.
            Answer("API.ManageCompanyMaster", Table("CompanyMasterName:nvarchar, Response:nvarchar", new object[] { "Region", "DELETED" }));
            var managed = Assert.Single(await dal.ManageCompanyMaster("u1", new ClsManageCompanyMaster { ref_Domain_ID = 3, companyCode = "CM-1", action = "DELETE" }));
            Assert.Equal(("Region", "DELETED"), (managed.companyCode, managed.response));
            Assert.Equal("CM-1", Sent("API.ManageCompanyMaster")["@CompanyMasterCode"]);

            // Parent masters come first, then their data rows; the row keyed cm-1 differs from
            // CM-1 only in case.
            Db.SetAnswer("API.GetParentCompanyMasterList", new StubAnswer()
                .Add(Table("CompanyMasterCode:nvarchar, CompanyMasterName:nvarchar, IsCompulsory:bit, Sequence:int, TypeOfView:nvarchar", new object[] { "CM-1", "Region", true, 1, "LIST" }))
                .Add(Table("CompanyMasterCode:nvarchar, CompanyMasterDataCode:nvarchar, CompanyMasterDataName:nvarchar", new object[] { "CM-1", "D1", "North" }, new object[] { "cm-1", "D2", "Other" })));
            Db.ClearCalls();
            var parent = Assert.Single(await dal.GetParentCompanyMasterList("u1", 3, "CM-1"));
            // Only North is expected, so data rows are matched to their master by a case-sensitive
            // code comparison and the cm-1 row is left out.
            Assert.Equal("North", parent.companyMasterData.Single().companyMasterDataName);
        }

        [Fact]
        public async Task MasterDataIsSavedListedAndLookedUpForReports()
        {
            Answer("API.AddModifyCompanyMasterData", Scalar("D1"));
            // parentCompanyMasterCode goes out as @ParentIDs.
            Assert.Equal("D1", await dal.AddModifyCompanyMasterData("u1", new ClsCompanyMasterData { ref_Domain_ID = 3, companyMasterCode = Master, companyMasterDataName = "North", parentCompanyMasterCode = "P1" }));
            Assert.Equal((Master, "P1"), ((Guid)Sent("API.AddModifyCompanyMasterData")["@CompanyMasterCode"], (string)Sent("API.AddModifyCompanyMasterData")["@ParentIDs"]));

            Answer("API.GetCompanyMasterDataList", One("Ref_ReferenceMaster_ID:bigint, CompanyMasterCode:uniqueidentifier, CompanyMasterDataCode:nvarchar, CompanyMasterDataName:nvarchar, CompanyMasterName:nvarchar, Description:nvarchar, ACTIVE_FLAG:bit", ("Ref_ReferenceMaster_ID", 8L)));
            // Ref_ReferenceMaster_ID comes back as a long, and companyMasterCode takes the row's
            // default Code.
            Assert.Equal((8L, Code), (await dal.GetCompanyMasterDataList("u1", 3)).Select(d => (d.ref_ReferenceMaster_ID, d.companyMasterCode)).Single());

            // ParentMasters and ParentID are null so the report mapping has to cope with database
            // nulls.
            Db.SetAnswer("API.GetCompanyMasterDataForReports", new StubAnswer()
                .Add(Table("CompanyMasterCode:uniqueidentifier, Name:nvarchar, TypeOfView:nvarchar, HasParent:bit", new object[] { Master, "Region", "LIST", false }))
                .Add(Table("CompanyMasterDataCode:uniqueidentifier, Name:nvarchar, ParentMasters:nvarchar, ParentID:nvarchar", new object[] { Field, "North", null, null })));
            Db.ClearCalls();
            var report = Assert.Single(await dal.GetCompanyMasterDataForReports("u1", 3, "Region"));
            // The master's CompanyMasterCode becomes KeyCode, and its data rows land in FilterCol.
            Assert.Equal((Master, "North"), (report.KeyCode, report.FilterCol.Single().MasterDataName));
            Assert.Equal("Region", Sent("API.GetCompanyMasterDataForReports")["@CompanyMasterName"]);
        }

        [Fact]
        public async Task CompanyFieldsAreSavedListedDetailedValuedConfiguredAndManaged()
        {
            Answer("API.AddModifyCompanyFields", Scalar("F-1"));
            // IsEncrypted is sent as a bool and MaxLength as an int, unlike the string booleans of
            // the attribute procedures.
            Assert.Equal("F-1", await dal.AddModifyCompanyFields("u1", new ClsCompanyField { ref_Domain_ID = 3, companyFieldName = "GST", isEncrypted = true, maxLength = 15 }));
            Assert.Equal(("GST", true, 15), ((string)Sent("API.AddModifyCompanyFields")["@CompanyFieldName"], (bool)Sent("API.AddModifyCompanyFields")["@IsEncrypted"], (int)Sent("API.AddModifyCompanyFields")["@MaxLength"]));

            Answer("API.GetCompanyFieldList", One("CompanyFieldCode:nvarchar, ControlName:nvarchar, CompanyFieldName:nvarchar, Description:nvarchar, Allow_Numeric:bit, Allow_Characters:bit, Allow_Negative_Numbers:bit, Allow_Special_Characters:bit, SpecialCharacters:nvarchar, MinLength:int, MaxLength:int, IsCompulsory:bit, Sequence:int, ACTIVE_FLAG:bit", ("CompanyFieldName", "GST")));
            Assert.Equal("GST", Assert.Single(await dal.GetCompanyFieldList(3)).companyFieldName);

            Db.SetAnswer("API.GetCompanyFieldDetails", WithMasters(One("CompanyFieldName:nvarchar, ControlName:nvarchar, MasterTypeCode:uniqueidentifier, ControlTypeCode:uniqueidentifier, MasterCategoryCode:uniqueidentifier, CompanyFieldIdentifier:nvarchar, CompanyFieldCode:uniqueidentifier, Description:nvarchar, Allow_Numeric:bit, Allow_Characters:bit, Allow_Negative_Numbers:bit, Allow_Special_Characters:bit, SpecialCharacters:nvarchar, MinLength:int, MaxLength:int, IsEncrypted:bit, ViewOnRegisterPage:bit, IsLoginBy:bit, IsDuplicateAllowed:bit, IsRange:bit, IsReference:bit, Placeholder:nvarchar, ValidationMessage:nvarchar, IconClassName:nvarchar, " + Flags, ("CompanyFieldCode", Field)), "CompanyFieldCode", Field));
            Db.ClearCalls();
            var details = await dal.GetCompanyFieldDetails(3, Field.ToString());
            Assert.Equal((Field, Master), (details.companyFieldCode, details.mandatoryMaster.Single().mandatoryCompanyMasterCode));
            Assert.Equal(Field.ToString(), Sent("API.GetCompanyFieldDetails")["@CompanyFieldCode"]);

            // StartValue holds the text "cipher" and EndValue is null.
            Answer("API.GetCompanyFieldValue", Table("CompanyCode:uniqueidentifier, CompanyFieldCode:uniqueidentifier, CompanyFieldIdentifier:nvarchar, CompanyFieldName:nvarchar, StartValue:nvarchar, EndValue:nvarchar", new object[] { Code, Field, "gst", "GST", "cipher", null }));
            // StartValue and EndValue map to FieldStartValue and FieldEndValue, returned as
            // stored, with a null end value staying null.
            Assert.Equal(("cipher", null), (await dal.GetCompanyFieldValue("u1", 3, "gst")).Select(v => (v.FieldStartValue, v.FieldEndValue)).Single());

            Answer("API.GetCompanyFieldConfiguration", One("CompanyMasterFieldCode:uniqueidentifier, ParentCompanyFieldCode:nvarchar, CompanyMasterOrField:nvarchar, FieldIdentifier:nvarchar, CompanyMasterAndFieldName:nvarchar, Description:nvarchar, ControlName:nvarchar, IsCompulsory:bit, IsEncrypted:bit, IsDuplicateAllowed:bit, Allow_Characters:bit, Allow_Negative_Numbers:bit, Allow_Numeric:bit, Allow_Special_Characters:bit, SpecialCharacters:nvarchar, IconClassName:nvarchar, Placeholder:nvarchar, ValidationMessage:nvarchar, IsRange:bit, AllowSearch:bit, MinLength:int, MaxLength:int, Sequence:int", ("MaxLength", 15)));
            var configuration = Assert.Single(await dal.GetCompanyFieldConfiguration("u1", 3, "REGISTER", "T1"));
            // CompanyFieldIdentifier is read from the FieldIdentifier column, whose One default is
            // its own name.
            Assert.Equal((15, "FieldIdentifier"), (configuration.MaxLength, configuration.CompanyFieldIdentifier));
            Assert.Equal("REGISTER", Sent("API.GetCompanyFieldConfiguration")["@ConfigurationType"]);

            Answer("API.ManageCompanyFields", Table("CompanyField:nvarchar, Response:nvarchar", new object[] { "GST", "ACTIVATED" }));
            // The CompanyField column maps to companyFieldCode in the result.
            var managed = Assert.Single(await dal.ManageCompanyFields("u1", new ClsManageCompanyField { ref_Domain_ID = 3, companyFieldCode = "F-1", action = "ACTIVE" }));
            Assert.Equal(("GST", "ACTIVATED"), (managed.companyFieldCode, managed.response));
        }

        [Fact]
        public void ACompanyIsSavedWithItsEncryptedFieldsUnderTheDomainKeyAndListedAsJson()
        {
            // The key table holds one row, and the same key text is used below to decrypt what was
            // sent.
            Answer("dbo.USP_GetEncryptionKey", Table("ENCRYPTION_KEY:nvarchar", new object[] { "domain-3-key" }));
            Answer("API.AddModifyCompanyFieldMapping");
            Answer("API.AddModifyCompany", Scalar(Code.ToString()));
            // Three entries: an encrypted one with start and end values, a plain one, and an
            // encrypted one with only a start value; companyCode is empty.
            var company = new ClsAddModifyCompany
            {
                ref_Domain_ID = 3, companyCode = "", companyName = "Acme",
                companyFieldMapping = new() { new CompanyFieldMapping { companyFieldCode = Field, isEncrypted = true, companyFieldStartValue = "GST-123", companyFieldEndValue = "GST-999" }, new CompanyFieldMapping { companyFieldCode = Master, companyFieldStartValue = "plain" }, new CompanyFieldMapping { companyFieldCode = Field, isEncrypted = true, companyFieldStartValue = "GST-500" } },
            };
            // An empty companyCode with a code returned from the save gives COMPANYADDED, as the
            // null case does in the Theory below.
            Assert.Equal("COMPANYADDED", dal.AddModifyCompany("u1", company));

            // The key is read once per value of an encrypted field (an absent one too), for the company's domain.
            Assert.Equal(new object[] { 3L, 3L, 3L, 3L }, Db.Calls.Where(c => c.Procedure == "dbo.USP_GetEncryptionKey").Select(c => c.Parameters["@Ref_Domain_ID"]));
            // Every mapping call carries the code returned by API.AddModifyCompany, so the company
            // row is saved before any mapping.
            var mappings = Db.Calls.Where(c => c.Procedure == "API.AddModifyCompanyFieldMapping").Select(c => c.Parameters).ToList();
            Assert.Equal(new object[] { Code, Code, Code }, mappings.Select(p => p["@CompanyCode"]));
            // Decrypting with the domain key restores both values, so the encryption round-trips
            // through ClsEncryption with that key.
            Assert.Equal(("GST-123", "GST-999"), (ClsEncryption.DecryptString((string)mappings[0]["@CompanyFieldStartValue"], "domain-3-key"), ClsEncryption.DecryptString((string)mappings[0]["@CompanyFieldEndValue"], "domain-3-key")));
            // The sent start value must differ from the plain text, so it was not stored
            // unencrypted.
            Assert.NotEqual("GST-123", mappings[0]["@CompanyFieldStartValue"]);
            // A value of a field that is not encrypted is sent as given.
            Assert.Equal("plain", mappings[1]["@CompanyFieldStartValue"]);
            // An encrypted field given only a start value saves no end value.
            Assert.Equal(("GST-500", DBNull.Value), (ClsEncryption.DecryptString((string)mappings[2]["@CompanyFieldStartValue"], "domain-3-key"), mappings[2]["@CompanyFieldEndValue"]));

            // GetCompanyList returns its rows as a JSON array string, so the first element's
            // CompanyName can be read back.
            Answer("API.GetCompanyList", Table("CompanyName:nvarchar, CompanyID:nvarchar", new object[] { "Acme", "AC" }));
            Assert.Equal("Acme", (string)JArray.Parse(dal.GetCompanyList("u1", 3))[0]["CompanyName"]);
            // With no rows the result is an empty string, not an empty JSON array.
            Answer("API.GetCompanyList", Table("CompanyName:nvarchar"));
            Assert.Equal("", dal.GetCompanyList("u1", 3));
        }

        [Theory]
        [InlineData(null, true, "COMPANYADDED", 1)]
        [InlineData("C-1", true, "COMPANYMODIFIED", 1)]
        [InlineData("C-1", false, "", 0)]
        public void TheSentAndReturnedCompanyCodesDecideTheMappingsAndTheOutcome(string companyCode, bool saved, string outcome, int mappingCalls)
        {
            Answer("API.AddModifyCompanyFieldMapping");
            Answer("API.AddModifyCompany", Scalar(saved ? Code.ToString() : ""));
            // The single mapping is not encrypted, so the key procedure must not be called in any
            // case.
            var company = new ClsAddModifyCompany { ref_Domain_ID = 3, companyCode = companyCode, companyFieldMapping = new() { new CompanyFieldMapping { companyFieldCode = Field, companyFieldStartValue = "x" } } };
            Assert.Equal(outcome, dal.AddModifyCompany("u1", company));
            Assert.Equal(mappingCalls, Db.Calls.Count(c => c.Procedure == "API.AddModifyCompanyFieldMapping"));
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "dbo.USP_GetEncryptionKey");
        }
    }
}
