/*
 * Checks how CompetencyDataAccessLayer passes parameters to its procedures and maps their answers.
 * The areas covered are user masters, competency types, competencies, proficiencies, translations
 * and competency-proficiency mappings. Each test sets a procedure's answer with Answer or
 * Db.SetAnswer and awaits one dal method. It then checks the returned objects and, through Sent or
 * Db.Calls, the parameters that call passed. A save that carries a multilingual list is followed
 * by API.AddModifyObjectLanguageMapping, whose @ObjectCodeOrID is the code the save procedure
 * answered. That call is skipped when the save reports the object exists.
 */
using Galravia.API.DataAccessLayer.Admin.Competency;
using Galravia.API.Entity.Admin.Competency;
using Galravia.API.Entity.Admin.Shared;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class AdminCompetencyTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test case, so each case gets its own dal and
        /// dal.result.
        /// </summary>
        private readonly CompetencyDataAccessLayer dal = Create<CompetencyDataAccessLayer>();

        /// <summary>
        /// A second Guid, distinct from Code, so tests can tell which column or argument fed which
        /// property.
        /// </summary>
        private static readonly Guid Other = new Guid("99999999-8888-7777-6666-555555555555");
        private const string Languages = "Ref_Language_ID:bigint, ObjectType:nvarchar, ObjectCodeOrID:nvarchar, ObjectName:nvarchar, Description:nvarchar";
        /// <summary>
        /// Expression-bodied, so each read builds a new list: one translation, language 2, object
        /// name Conduite.
        /// </summary>
        private static List<ClsObjectLanguageMapping> French => new() { new ClsObjectLanguageMapping { LanguageID = 2, ObjectType = "COMPETENCY", ObjectName = "Conduite" } };

        /// <summary>
        /// Two result sets: the detail rows, then two translations, one keyed by code and one by
        /// "other". The detail tests expect only the matching one attached, so a type with code T1
        /// gets Conduite and not Autre.
        /// </summary>
        private static StubAnswer WithLanguages(StubResultSet rows, string code) =>
            new StubAnswer().Add(rows).Add(Table(Languages, new object[] { 2L, "COMPETENCY", code, "Conduite", "fr" }, new object[] { 2L, "COMPETENCY", "other", "Autre", "fr" }));

        [Fact]
        public async Task UserMastersAreLookedUpAndMappedToCompetencies()
        {
            // The Selected bit maps to Selected and Name to UserMaster_Name; the domain-access
            // string "3,4" and user 9 go through as @UserDomainAccessIDs and @Ref_User_Id.
            Answer("SP_GetUserMasterForCompetencyMapping", Table("Ref_UserMaster_ID:bigint, Name:nvarchar, Selected:bit", new object[] { 14L, "Drivers", true }));
            var master = Assert.Single(await dal.GetUserMasterData(3, "3,4", 9));
            Assert.Equal((14L, "Drivers", true), (master.Ref_UserMaster_ID, master.UserMaster_Name, master.Selected));
            Assert.Equal(("3,4", 9L), ((string)Sent("SP_GetUserMasterForCompetencyMapping")["@UserDomainAccessIDs"], (long)Sent("SP_GetUserMasterForCompetencyMapping")["@Ref_User_Id"]));

            // The scalar answer is both returned and kept in dal.result, and the ids string is
            // passed unchanged as @Mster_Ids.
            Answer("SP_InsertCompetencyMaster", Scalar("MAPPED"));
            Assert.Equal("MAPPED", await dal.InsertCompetencyMappingDAL(3, 9, "14,15"));
            Assert.Equal(("MAPPED", "14,15"), (dal.result, (string)Sent("SP_InsertCompetencyMaster")["@Mster_Ids"]));
        }

        [Fact]
        public async Task CompetencyTypesAreSavedWithTranslationsDetailedAndListedWithCompetencies()
        {
            // An empty CompetencyTypeCode means a new type. The empty code is sent as it is and
            // the outcome is COMPETENCYTYPEADDED. The translation is saved under T-NEW, the code
            // the procedure answered, with language 2 and name Conduite.
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyCompetencyType", Scalar("T-NEW"));
            Assert.Equal("COMPETENCYTYPEADDED", await dal.AddModifyCompetencyType("u1", new ClsCompetencyTypeDetails { DomainID = 3, CompetencyTypeCode = "", CompetencyType = "Technical", CompetencyTypeColor = "#f00", multilingual = French }));
            Assert.Equal(("", "#f00"), ((string)Sent("API.AddModifyCompetencyType")["@CompetencyTypeCode"], (string)Sent("API.AddModifyCompetencyType")["@CompetencyTypeColor"]));
            Assert.Equal(("T-NEW", 2L, "Conduite"), ((string)Sent("API.AddModifyObjectLanguageMapping")["@ObjectCodeOrID"], (long)Sent("API.AddModifyObjectLanguageMapping")["@Ref_Language_ID"], (string)Sent("API.AddModifyObjectLanguageMapping")["@ObjectName"]));

            // Only CompetencyTypeCode is given, as T1; the expected Color and the single Conduite
            // translation show how the other columns and the second result set map.
            Db.SetAnswer("API.GetCompetencyTypeDetails", WithLanguages(One("CompetencyTypeCode:nvarchar, Competency_Type:nvarchar, Description:nvarchar, Color:nvarchar, IsActive:bit", ("CompetencyTypeCode", "T1")), "T1"));
            Db.ClearCalls();
            var type = Assert.Single(await dal.GetCompetencyTypeDetails(3, "u1", Code));
            Assert.Equal(("Color", "Conduite"), (type.CompetencyTypeColor, type.multilingual.Single().ObjectName));
            Assert.Equal(Code, Sent("API.GetCompetencyTypeDetails")["@CompetencyTypeCode"]);

            // Three result sets: types, competencies with their type code, and proficiencies keyed
            // by competency code. P1 belongs to C1 and is expected under Driving; P2 belongs to
            // C2, which has no competency row, so the one competency holds only P1.
            Db.SetAnswer("API.GetCompetencyAndType", new StubAnswer()
                .Add(Table("CompetencyTypeCode:nvarchar, Competency_Type:nvarchar", new object[] { "T1", "Technical" }))
                .Add(Table("CompetencyCode:nvarchar, Competency_Name:nvarchar, CompetencyTypeCode:nvarchar", new object[] { "C1", "Driving", "T1" }))
                .Add(Table("CompetencyCode:nvarchar, Proficiency_Code:nvarchar, Proficiency_Name:nvarchar", new object[] { "C1", "P1", "Expert" }, new object[] { "C2", "P2", "Novice" })));
            Db.ClearCalls();
            var all = await dal.GetCompetencyAndType(3);
            Assert.Equal(("Technical", "Driving", "Expert"), (all.competencyType.Single().competencyTypeName, all.competency.Single().competencyName, all.competency[0].proficiency.Single().proficiencyName));
            // The domain goes as a long @DomainID.
            Assert.Equal(3L, Sent("API.GetCompetencyAndType")["@DomainID"]);
        }

        /// <summary>
        /// The outcome depends on the sent code and the answer. An empty code with a new answer
        /// gives ADDED, a given code gives MODIFIED, and EXISTS gives COMPETENCYTYPEEXISTS. The
        /// translation is saved once, except after EXISTS, where no mapping call is made.
        /// </summary>
        [Theory]
        [InlineData("", "T-NEW", "COMPETENCYTYPEADDED", 1)]
        [InlineData("T1", "T1", "COMPETENCYTYPEMODIFIED", 1)]
        [InlineData("", "EXISTS", "COMPETENCYTYPEEXISTS", 0)]
        public async Task ACompetencyTypeSaveIsReportedFromTheSentCodeAndTheEXISTSAnswer(string code, string returned, string outcome, int translations)
        {
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyCompetencyType", Scalar(returned));
            Assert.Equal(outcome, await dal.AddModifyCompetencyType("u1", new ClsCompetencyTypeDetails { DomainID = 3, CompetencyTypeCode = code, multilingual = French }));
            Assert.Equal(translations, Db.Calls.Count(c => c.Procedure == "API.AddModifyObjectLanguageMapping"));
        }

        [Fact]
        public async Task CompetenciesAreSavedDetailedAndManaged()
        {
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyCompetency", Scalar("C-NEW"));
            // Here Code is a Guid, so @CompetencyTypeCode goes as a Guid, while a type's own code
            // was sent as a string.
            Assert.Equal("COMPETENCYADDED", await dal.AddModifyCompetency("u1", new ClsCompetencyDetails { DomainID = 3, CompetencyTypeCode = Code, CompetencyCode = "", CompetencyName = "Driving", multilingual = French }));
            Assert.Equal((Code, "Driving"), ((Guid)Sent("API.AddModifyCompetency")["@CompetencyTypeCode"], (string)Sent("API.AddModifyCompetency")["@CompetencyName"]));
            Assert.Equal("C-NEW", Sent("API.AddModifyObjectLanguageMapping")["@ObjectCodeOrID"]);

            Db.SetAnswer("API.GetCompetencyDetails", WithLanguages(One("Competency_Type_Code:uniqueidentifier, Competency_Type:nvarchar, CompetencyCode:nvarchar, CompetencyName:nvarchar, CompetencyDescription:nvarchar, IsActive:bit", ("CompetencyCode", "C1")), "C1"));
            Db.ClearCalls();
            var competency = Assert.Single(await dal.GetCompetencyDetails(3, "u1", Code));
            Assert.Equal((Code, "CompetencyName", "Conduite"), (competency.CompetencyTypeCode, competency.CompetencyName, competency.multilingual.Single().ObjectName));

            // This overload returns one item per row: Name lands in CPCodes and Response in
            // Response, and Action goes as @Action.
            Answer("API.ManageCompetency", Table("Name:nvarchar, Response:nvarchar", new object[] { "Driving", "DELETED" }));
            var managed = Assert.Single(await dal.ManageCompetency("u1", new ClsManageCompetency { DomainID = 3, CPCodes = "C1", Action = "DELETE" }));
            Assert.Equal(("Driving", "DELETED"), (managed.CPCodes, managed.Response));
            Assert.Equal("DELETE", Sent("API.ManageCompetency")["@Action"]);
        }

        [Theory]
        [InlineData("", "C-NEW", "COMPETENCYADDED")]
        [InlineData("C1", "C1", "COMPETENCYMODIFIED")]
        [InlineData("", "EXISTS", "COMPETENCYEXISTS")]
        public async Task ACompetencySaveIsReportedFromTheSentCodeAndTheEXISTSAnswer(string code, string returned, string outcome)
        {
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyCompetency", Scalar(returned));
            Db.ClearCalls();
            Assert.Equal(outcome, await dal.AddModifyCompetency("u1", new ClsCompetencyDetails { DomainID = 3, CompetencyCode = code, multilingual = French }));
            Assert.Equal(returned == "EXISTS" ? null : returned, Db.Calls.LastOrDefault(c => c.Procedure == "API.AddModifyObjectLanguageMapping")?.Parameters["@ObjectCodeOrID"]);
        }

        [Fact]
        public async Task ProficienciesAreSavedDetailedAndManaged()
        {
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyProficiency", Scalar("P-NEW"));
            // Sequence 2 is sent as an int @Sequence, and the translation is saved under the
            // answered P-NEW.
            Assert.Equal("PROFICIENCYADDED", await dal.AddModifyProficiency("u1", new ClsProficiencyDetails { DomainID = 3, CompetencyCode = "C1", ProficiencyCode = "", ProficiencyName = "Expert", Sequence = 2, multilingual = French }));
            Assert.Equal(("C1", 2), ((string)Sent("API.AddModifyProficiency")["@CompetencyCode"], (int)Sent("API.AddModifyProficiency")["@Sequence"]));
            Assert.Equal("P-NEW", Sent("API.AddModifyObjectLanguageMapping")["@ObjectCodeOrID"]);

            Db.SetAnswer("API.GetProficiencyDetails", WithLanguages(One("CompetencyMappingCode:nvarchar, Competency_Code:nvarchar, Competency_Name:nvarchar, ProficiencyCode:nvarchar, ProficiencyName:nvarchar, ProficiencyDescription:nvarchar, AliasName:nvarchar, Sequence:int, IsIdeal:bit, IsActive:bit", ("ProficiencyCode", "P1")), "P1"));
            Db.ClearCalls();
            // The null proficiency-code argument goes out as DBNull.Value, and Code as a Guid
            // @CompetencyCode.
            var proficiency = Assert.Single(await dal.GetProficiencyDetails(3, "u1", Code, null));
            Assert.Equal(("Competency_Code", 2, "Conduite"), (proficiency.CompetencyCode, proficiency.Sequence, proficiency.multilingual.Single().ObjectName));
            Assert.Equal((Code, (object)DBNull.Value), ((Guid)Sent("API.GetProficiencyDetails")["@CompetencyCode"], Sent("API.GetProficiencyDetails")["@ProficiencyCode"]));

            Answer("API.ManageProficiency", Table("Name:nvarchar, Response:nvarchar", new object[] { "Expert", "ACTIVATED" }));
            // The single row's Response comes back as ACTIVATED, and the CPCodes string goes as
            // @CPCodes.
            Assert.Equal("ACTIVATED", Assert.Single(await dal.ManageProficiency("u1", new ClsManageCompetency { DomainID = 3, CPCodes = "P1", Action = "ACTIVE" })).Response);
            Assert.Equal("P1", Sent("API.ManageProficiency")["@CPCodes"]);
        }

        /// <summary>
        /// Unlike types and competencies, a proficiency is reported as existing when the answer is
        /// empty: ("", "") gives PROFICIENCYEXISTS and no translation save.
        /// </summary>
        [Theory]
        [InlineData("", "P-NEW", "PROFICIENCYADDED", 1)]
        [InlineData("P1", "P1", "PROFICIENCYMODIFIED", 1)]
        [InlineData("", "", "PROFICIENCYEXISTS", 0)]
        public async Task AProficiencySaveIsReportedFromTheSentCodeAndAnEmptyAnswer(string code, string returned, string outcome, int translations)
        {
            Answer("API.AddModifyObjectLanguageMapping");
            Answer("API.AddModifyProficiency", Scalar(returned));
            Assert.Equal(outcome, await dal.AddModifyProficiency("u1", new ClsProficiencyDetails { DomainID = 3, ProficiencyCode = code, multilingual = French }));
            Assert.Equal(translations, Db.Calls.Count(c => c.Procedure == "API.AddModifyObjectLanguageMapping"));
        }

        [Fact]
        public void ATranslationIsSaved()
        {
            // This call is synchronous and returns the procedure's scalar. The object code, the
            // image URL and the domain, as a long @Ref_Domain_ID, are all passed through.
            Answer("API.AddModifyObjectLanguageMapping", Scalar("SAVED"));
            Assert.Equal("SAVED", dal.AddModifyObjectLanguageMapping("u1", new ClsObjectLanguageMapping { DomainID = 3, LanguageID = 2, ObjectType = "COMPETENCY", ObjectCodeOrID = "C1", ImageUrl = "i.png" }));
            Assert.Equal(("C1", "i.png", 3L), ((string)Sent("API.AddModifyObjectLanguageMapping")["@ObjectCodeOrID"], (string)Sent("API.AddModifyObjectLanguageMapping")["@ImageUrl"], (long)Sent("API.AddModifyObjectLanguageMapping")["@Ref_Domain_ID"]));
        }

        [Fact]
        public async Task CompetenciesAndProficienciesGoThroughTheGenericCrudProcedures()
        {
            // The row puts Code in the Code column and Other in Competency_Type, so the mapped
            // item shows Code as Competency_Code and Other as Competency_Type_Code. The lookup
            // sends Action S, the code and GetList false.
            Answer("USP_GEN_COMPETENCY_CRUD", Table("Name:nvarchar, Code:uniqueidentifier, Type:nvarchar, Competency_Type:uniqueidentifier, Description:nvarchar, Is_Active:bit", new object[] { "Driving", Code, "Technical", Other, "d", true }));
            var competency = Assert.Single(await dal.getCompetencies(3, Code));
            Assert.Equal((Code, Other), (competency.Competency_Code, competency.Competency_Type_Code));
            Assert.Equal(("S", Code, false), ((string)Sent("USP_GEN_COMPETENCY_CRUD")["@Action"], (Guid)Sent("USP_GEN_COMPETENCY_CRUD")["@Competency_Code"], (bool)Sent("USP_GEN_COMPETENCY_CRUD")["@GetList"]));

            // The 'I' overload returns a dictionary whose Message and CompetencyTyeCode entries
            // come from the Message and Code columns.
            Answer("USP_GEN_COMPETENCY_CRUD", Table("Response:nvarchar, Message:nvarchar, Code:nvarchar", new object[] { "SUCCESS", "Saved", "C9" }));
            var saved = await dal.ManageCompetency("u1", 'I', 3, "Driving", Code, "d", true);
            Assert.Equal(("Saved", "C9"), ((string)saved["Message"], (string)saved["CompetencyTyeCode"]));

            Answer("USP_GEN_PROFICIENCY_CRUD", Scalar("P9"));
            Assert.Equal("P9", await dal.AddProficiency(new ProficiencyMaster { Ref_Domain_ID = 3, Proficiency_Name = "Expert", Sequence = 4, User_Name = "u1" }));
            Assert.Equal(("I", 4L, "P9"), ((string)Sent("USP_GEN_PROFICIENCY_CRUD")["@Task"], (long)Sent("USP_GEN_PROFICIENCY_CRUD")["@Sequence"], dal.result));

            // A null Sequence cell maps to a null long?, while GetList true goes as @GetList
            // together with @Task S.
            Answer("USP_GEN_PROFICIENCY_CRUD", Table("Proficiency_Code:uniqueidentifier, Proficiency_Name:nvarchar, Description:nvarchar, Alias_Name:nvarchar, Is_Active:bit, Sequence:bigint", new object[] { Code, "Expert", "d", "Pro", true, null }));
            var proficiency = Assert.Single(await dal.GetProficiencies(new ProficiencyMaster { Ref_Domain_ID = 3, Proficiency_Code = Code, GetList = true }));
            Assert.Equal(("Pro", (long?)null), (proficiency.Alias_Name, proficiency.Sequence));
            Assert.Equal(("S", true), ((string)Sent("USP_GEN_PROFICIENCY_CRUD")["@Task"], (bool)Sent("USP_GEN_PROFICIENCY_CRUD")["@GetList"]));
        }

        [Theory]
        [InlineData('I', "@Competency_Name,@Competency_Type_Code,@Description,@Is_Active")]
        [InlineData('U', "@Competency_Code,@Competency_Name,@Competency_Type_Code,@Description,@Is_Active")]
        [InlineData('D', "@DeleteCompetency")]
        [InlineData('X', "")]
        public async Task TheCrudActionChoosesTheParametersAndOnlySUCCESSFillsTheAnswer(char action, string extras)
        {
            Answer("USP_GEN_COMPETENCY_CRUD", Table("Response:nvarchar, Message:nvarchar, Code:nvarchar", new object[] { action == 'X' ? "FAILED" : "SUCCESS", "m", "c" }));
            var answer = await dal.ManageCompetency("u1", action, 3, "Driving", Code, "d", true, Other, "C1,C2");
            var sent = Sent("USP_GEN_COMPETENCY_CRUD");
            Assert.Equal(action.ToString(), sent["@Action"]);
            Assert.Equal(extras, string.Join(",", sent.Keys.Except(new[] { "@Action", "@Ref_Domain_ID", "@UserName" }).Order()));
            Assert.Equal(action == 'X' ? 0 : 2, answer.Count);
        }

        [Fact]
        public async Task CompetencyProficiencyMappingsAreListedFetchedSavedUpdatedAndDeleted()
        {
            // One mapping object feeds all five calls; Other as mapping code and Code as
            // competency and proficiency code let the fetched row show which column went where.
            var mapping = new CompetencyProficiencyMapping { Ref_Domain_ID = 3, CP_Mapping_Code = Other, Competency_Code = Code, Proficiency_Code = Code, User_Name = "u1", CP_Mapping_Codes = "a,b", Is_Ideal = true };
            Answer("SP_CompetencyProficiencyMapping", Table("CP_Mapping_Code:uniqueidentifier, Competency_Name:nvarchar, Proficiency_Name:nvarchar, Description:nvarchar, Is_Ideal:bit, Is_Active:bit", new object[] { Other, "Driving", "Expert", "d", true, true }));
            Assert.Equal("Expert", Assert.Single(await dal.GetCompetencyProficiencyMappingDataDAL(mapping)).Proficiency_Name);
            Assert.Equal("S", Sent("SP_CompetencyProficiencyMapping")["@TASK"]);

            Answer("SP_CompetencyProficiencyMapping", Table("CP_Mapping_Code:uniqueidentifier, Competency_Code:uniqueidentifier, Proficiency_Code:uniqueidentifier, Description:nvarchar, Is_Ideal:bit, Is_Active:bit", new object[] { Other, Code, Code, "d", true, false }));
            // Fetching sends @TASK F with the mapping code Other, and the row's Is_Active false
            // comes back on the item.
            var fetched = Assert.Single(await dal.FetchCompetencyProficiencyMappingDataDAL(mapping));
            Assert.Equal((Other, Code, false), (fetched.CP_Mapping_Code, fetched.Competency_Code, fetched.Is_Active));
            Assert.Equal(("F", Other), ((string)Sent("SP_CompetencyProficiencyMapping")["@TASK"], (Guid)Sent("SP_CompetencyProficiencyMapping")["@CP_Mapping_Code"]));

            // Save, update and delete each return the scalar and are expected as exactly three
            // calls, I, U and D. The delete, Db.Calls[2], carries the code list a,b, and the save
            // sends no @CP_Mapping_Code.
            Answer("SP_CompetencyProficiencyMapping", Scalar("DONE"));
            Assert.Equal("DONE", await dal.SaveCompetencyProficiencyMappingDataDAL(mapping));
            Assert.Equal("DONE", await dal.UpdateCompetencyProficiencyMappingDataDAL(mapping));
            Assert.Equal("DONE", await dal.DeleteCompetencyProficiencyMappingDataDAL(mapping));
            Assert.Equal(new object[] { "I", "U", "D" }, Db.Calls.Select(c => c.Parameters["@TASK"]));
            Assert.Equal(("a,b", false), ((string)Db.Calls[2].Parameters["@CP_Mapping_Codes"], Db.Calls[0].Parameters.ContainsKey("@CP_Mapping_Code")));
        }

        [Fact]
        public async Task ProcedureNamesAreBuiltFromStoreProcedureMembers()
        {
            // Answered only under these names: a name built otherwise would get error 2812.
            Db.SetAnswer("API.ManageProficiency", new StubAnswer().Add(Table("Name:nvarchar, Response:nvarchar")));
            // The unqualified name gets a null answer, and only dbo.USP_GEN_PROFICIENCY_CRUD a
            // real one.
            Db.SetAnswer("USP_GEN_PROFICIENCY_CRUD", null);
            Db.SetAnswer("dbo.USP_GEN_PROFICIENCY_CRUD", new StubAnswer().Add(Scalar("P1")));
            Db.ClearCalls();
            await dal.ManageProficiency("u1", new ClsManageCompetency { DomainID = 3 });
            await dal.AddProficiency(new ProficiencyMaster { Ref_Domain_ID = 3 });
            // The first expected name joins StoreProcedure.API and
            // StoreProcedure.ManageProficiency with a dot; the second is
            // StoreProcedure.USP_GEN_PROFICIENCY_CRUD as text.
            Assert.Equal(new[] { $"{StoreProcedure.API}.{StoreProcedure.ManageProficiency}", StoreProcedure.USP_GEN_PROFICIENCY_CRUD.ToString() }, Db.Calls.Select(c => c.Procedure));
            Db.SetAnswer("dbo.USP_GEN_PROFICIENCY_CRUD", null);
        }
    }
}
