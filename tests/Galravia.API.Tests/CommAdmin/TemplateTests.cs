/*
 * Checks how the communication data-access layer handles templates: their approval, versions,
 * layouts, keys, exports and category mappings. As in the settings tests, Answer sets up a
 * procedure's reply, a dal method is called, and Sent or Db.Calls reveals the parameters that went
 * out. Several operations share a single procedure and differ only by the Flag sent: "GETLIST",
 * "SELECT", "D" and "I". The approval, domain-template and export calls hand back the procedure's
 * DataTable with its columns unchanged, while the other calls map rows onto model objects.
 */
using System.Data;
using Galravia.API.DataAccessLayer.Admin.Communication;
using Galravia.API.Entity.Admin.Communication;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommAdmin
{
    /// <summary>Templates, their approval, versions, layouts, keys, category mappings and the exports.</summary>
    public class TemplateTests : CommAdminTest
    {
        /// <summary>
        /// Column list for template-key rows, in value order. "Sample Data" includes a space, and
        /// its value fills sampleData.
        /// </summary>
        private const string KeyColumns = "TemplateKey_Code:nvarchar, Identifier:nvarchar, Type:nvarchar, Description:nvarchar, DomainName:nvarchar, IsActive:bit, IsDeleted:bit, IsGlobal:bit, IsKeyValueEncrypted:bit, IsEmbeddedImage:bit, Name:nvarchar, Ref_Domain_ID:bigint, Sample Data:nvarchar, IsStaticKey:bit, IsValueNeedToBeFetchedFromStaticKeys:bit, Extras:nvarchar, IsAttachmentKey:bit, encryptValue:bit, sameforall:bit, IsGlobalParent:bit, KeyCategory:nvarchar, ParentID:bigint";
        /// <summary>
        /// Column list for per-language key values. IsGlobal is the second value in each row.
        /// </summary>
        private const string KeyValueColumns = "Identifier:nvarchar, IsGlobal:bit, Language_Code:nvarchar, Language_Name:nvarchar, Ref_Language_ID:bigint, KeyValue:nvarchar, IsLoopable:bit";

        /// <summary>
        /// Covers two save procedures, then list, filter, single read and delete, where the last
        /// three share Create_Update_Templates_V2 with the update.
        /// </summary>
        [Fact]
        public async Task TemplatesAreSavedListedFilteredReadAndDeleted()
        {
            Guid code = Guid.NewGuid();
            Answer("Communication.CreateUpdate_Templates_V2", Saved("31", "TEMPLATE_SAVED"));
            var saved = await dal.CreateUpdateTemplates(new TemplatesModel { refDomainID = D, templateCode = code.ToString(), identifier = "WELCOME", subject = "Hello", body = "<p>Hi {{Name}}</p>", signatureCode = "SIG", refLanguageId = 1, isActive = true });
            Assert.Equal(("31", "TEMPLATE_SAVED"), (saved.id, saved.message));
            var sent = Sent("Communication.CreateUpdate_Templates_V2");
            // The int refLanguageId 1 is sent as the long 1L, and the body goes under "@Body "
            // with a trailing space.
            Assert.Equal(("SIG", "<p>Hi {{Name}}</p>", 1L), (sent["@Signature_Identifier"], sent["@Body "], sent["@Ref_Language_Id "]));

            Answer("Communication.Create_Update_Templates_V2", Msg("TEMPLATE_UPDATED"));
            var template = new Templates_Model { refDomainID = D, templateCode = code, identifier = "WELCOME", event_Codes = "e1,e2", attachment_Keys_Codes = "a1", language_ID = "1", active_Flag = true, isMajorChange = true, flag = "U", IsFullWidthTemplates = false };
            Assert.Equal("TEMPLATE_UPDATED", await dal.Create_Update_Templates(template));
            sent = Sent("Communication.Create_Update_Templates_V2");
            // isMajorChange is sent as @MajorChange, and attachment_Keys_Codes as @AttachmentKey.
            Assert.Equal((code, "e1,e2", "a1", true, "U"), (sent["@TemplateCode"], sent["@Event_Codes"], sent["@AttachmentKey"], sent["@MajorChange"], sent["@Flag"]));

            Answer("Communication.Create_Update_Templates_V2", Table("Template_Code:uniqueidentifier, Identifier:nvarchar, IsActive:bit, IsDeleted:bit, Subject:nvarchar, To:nvarchar, Cc:nvarchar, Bcc:nvarchar, Event_Code:nvarchar, IsGlobal:bit, DomainName:nvarchar, Mode_Names:nvarchar, Event_Names:nvarchar, signature_Identifier:nvarchar, TEMPLATE_VERSION:nvarchar, IsAttachmentAvailable:bit, AttachmentKey:nvarchar, IsCustom:bit, Use_Global:bit, jsonTemplate:nvarchar, AnnouncementType:nvarchar, Switch_Link_ID:nvarchar, IsFullWidthTemplates:bit, isloopable:nvarchar",
                new object[] { code, "WELCOME", true, false, "Hello", "{{Email}}", "", "", "e1", false, "d61", "Email", "Enrolled", "SIG", "1.2", null, "", true, null, null, null, null, null, "0" }));
            var all = Assert.Single(await dal.GetAllTemplates(D));
            // Listing maps Mode_Names to mode_names and TEMPLATE_VERSION to version. The missing
            // ButtonLabel column gives "", and DBNull Use_Global gives null.
            Assert.Equal(((Guid?)code, "1.2", "Email", "", (bool?)null), (all.templateCode, all.version, all.mode_names, all.ButtonLabel, all.UseGlobal));
            // GetAllTemplates calls the update procedure with the flag "GETLIST".
            Assert.Equal("GETLIST", Sent("Communication.Create_Update_Templates_V2")["@Flag"]);

            Answer("Communication.GetTemplatesList_UsingFilter", Table("Template_Code:uniqueidentifier, Identifier:nvarchar, IsActive:bit, IsDeleted:bit, Subject:nvarchar, To:nvarchar, Cc:nvarchar, Bcc:nvarchar, IsGlobal:bit, DomainName:nvarchar, Modes:nvarchar, Events:nvarchar, signature_Identifier:nvarchar, Template_Version:nvarchar, AttachmentKey:nvarchar, IsCustom:bit",
                new object[] { code, "WELCOME", true, false, "Hello", "a@x.test", "", "", true, "d61", "Email,SMS", "Enrolled", "SIG", "1.2", "", false }));
            // searchInBody is sent as @SearchKeyword, and isCompulsory as @IsKeywordCompulsory.
            var filtered = Assert.Single(await dal.GetAllTemplatesUsingFilter(new Templates_Model_ForFilters { refDomainID = D, templateKeys = "Name", searchInBody = "Hi", versions = "1.2", isCompulsory = true }));
            // In this result set the modes column is named Modes rather than Mode_Names, and it
            // still fills mode_names.
            Assert.Equal(("Email,SMS", "1.2", (bool?)true), (filtered.mode_names, filtered.version, filtered.isGlobal));
            sent = Sent("Communication.GetTemplatesList_UsingFilter");
            Assert.Equal(("Hi", "1.2", true), (sent["@SearchKeyword"], sent["@Version"], sent["@IsKeywordCompulsory"]));

            Answer("Communication.Create_Update_Templates_V2", Table("Template_Code:uniqueidentifier, Identifier:nvarchar, To:nvarchar, CC:nvarchar, BCC:nvarchar, Signature_Identifier:nvarchar, Subject:nvarchar, Ref_Language_Id:nvarchar, Body:nvarchar, IsAttachmentAvailable:bit, StaticAttachement:nvarchar, Category_Code:nvarchar, Event_Code:nvarchar, Communication_Mode_Code:nvarchar, TemplateKey_Code:nvarchar, IsActive:bit, IsGlobal:bit, AttachmentKey:nvarchar, jsonTemplate:nvarchar, AnnouncementType:nvarchar, Switch_Link_ID:nvarchar, ButtonLabel:nvarchar, IsFullWidthTemplates:bit, isloopable:nvarchar",
                new object[] { code, "WELCOME", "{{Email}}", "", "", "SIG", "Hello", "1", "<p>Hi {{Name}}</p>", false, "", "c1", "e1", "m1", "k1", true, false, "", "{}", "Banner", "L1", "Open", true, "0" }));
            var one = Assert.Single(await dal.GetTemplate(D, code, "WELCOME", "SELECT"));
            Assert.Equal(("<p>Hi {{Name}}</p>", "1", "k1", "Open", (bool?)true), (one.body, one.language_ID, one.template_Keys_Codes, one.ButtonLabel, one.IsFullWidthTemplates));
            // The single read sends the flag it was given ("SELECT") together with the template
            // code.
            Assert.Equal((code, "SELECT"), (Sent("Communication.Create_Update_Templates_V2")["@TemplateCode"], Sent("Communication.Create_Update_Templates_V2")["@Flag"]));

            Answer("Communication.Create_Update_Templates_V2", Msg("TEMPLATE_DELETED"));
            // DeleteTemplate forwards the model's flag "D" and returns the message text.
            Assert.Equal("TEMPLATE_DELETED", await dal.DeleteTemplate(new Templates_Model { refDomainID = D, templateCode = code, identifier = "WELCOME", flag = "D" }));
            Assert.Equal((code, "WELCOME", "D"), (Sent("Communication.Create_Update_Templates_V2")["@TemplateCode"], Sent("Communication.Create_Update_Templates_V2")["@Identifier"], Sent("Communication.Create_Update_Templates_V2")["@Flag"]));
        }

        /// <summary>
        /// Approval lists come back as a raw DataTable, and approvals are sent without awaiting the
        /// call.
        /// </summary>
        [Fact]
        public async Task DomainTemplatesAwaitingApprovalAreListedAsGivenAndApproved()
        {
            Guid code = Guid.NewGuid();
            Answer("Communication.USP_GetTemplatesForApproval", Table("Template_Code:uniqueidentifier, Identifier:nvarchar, Ref_Language_ID:bigint, Status:nvarchar",
                new object[] { code, "WELCOME", 1L, "PENDING" }));
            DataTable pending = await dal.GetDomainTemplate(D);
            // The DataTable keeps the procedure's column names and order unchanged.
            Assert.Equal(new[] { "Template_Code", "Identifier", "Ref_Language_ID", "Status" }, pending.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal((code, "PENDING"), (pending.Rows[0]["Template_Code"], pending.Rows[0]["Status"]));
            Assert.Equal(D, Sent("Communication.USP_GetTemplatesForApproval")["@Ref_Domain_ID"]);

            // No result set is set up, because the approval result is not read.
            Answer("Communication.USP_ApproveDomainTemplate");
            // The call is not awaited. SentLater waits until the procedure has been reached before
            // its parameters are read.
            dal.ApproveDomainTemplate(new TemplateApprove { TemplateCode = code, LanguageID = 2, ParamName = "Subject", ParamValue = "Bonjour" }, D, "admin1");
            var sent = await SentLater("Communication.USP_ApproveDomainTemplate");
            // LanguageID 2 is sent as the long 2L, next to the domain and template code.
            Assert.Equal((D, code, 2L), (sent["@Ref_Domain_ID"], sent["@TemplateCode"], sent["@Ref_Language_ID"]));
            Assert.Equal(("Subject", "Bonjour", "admin1"), (sent["@ParamName"], sent["@ParamValue"], sent["@ActionBy"]));
        }

        /// <summary>
        /// Both version calls map the same three columns. Only the domain version sends a
        /// parameter.
        /// </summary>
        [Fact]
        public async Task VersionsAreListedForAllTemplatesAndForADomain()
        {
            Guid major = Guid.NewGuid(), minor = Guid.NewGuid();
            const string columns = "MajorVersionCode:uniqueidentifier, MinorVersionCode:uniqueidentifier, Versions:nvarchar";
            // The first row has no minor version, which checks that DBNull becomes null rather
            // than Guid.Empty.
            Answer("dbo.SP_GetVersionList", Table(columns, new object[] { major, null, "1.0" }, new object[] { major, minor, "1.1" }));
            var all = await dal.GetAllVersions();
            Assert.Equal(new[] { "1.0", "1.1" }, all.Select(v => v.Versions));
            Assert.Equal(((Guid?)major, (Guid?)null, (Guid?)minor), (all[0].MajorVersionCode, all[0].MinorVersionCode, all[1].MinorVersionCode));
            // GetAllVersions sends no parameters at all.
            Assert.Empty(Sent("dbo.SP_GetVersionList"));

            Answer("Communication.Get_AllTemplates_Version", Table(columns, new object[] { major, minor, "2.3" }));
            Assert.Equal("2.3", Assert.Single(await dal.GetAllTemplatesVersions(D)).Versions);
            // The domain parameter is named @Ref_Domain_Id, with a lower-case "d".
            Assert.Equal(D, Sent("Communication.Get_AllTemplates_Version")["@Ref_Domain_Id"]);

            // An empty result table yields an empty list, not null.
            Answer("Communication.Get_AllTemplates_Version", Table(columns));
            Assert.Empty(await dal.GetAllTemplatesVersions(D));
        }

        /// <summary>
        /// One layout procedure serves save ("I"), list ("GETLIST") and detail ("SELECT").
        /// </summary>
        [Fact]
        public async Task LayoutsAreManagedListedAndDetailed()
        {
            Guid code = Guid.NewGuid(), content = Guid.NewGuid();
            Answer("Communication.ManageTemplateLayout", Msg("LAYOUT_SAVED"));
            Assert.Equal("LAYOUT_SAVED", await dal.ManageTemplateLayout(new Templates_Model { templateLayoutCode = code, TemplateIdentifier = "FRAME", language_ID = "1", body = "<div>{{Body}}</div>", active_Flag = true, isGlobal = false, refDomainID = D, flag = "I" }));
            var sent = Sent("Communication.ManageTemplateLayout");
            // The body is sent as @Layout, and the string language_ID as @Language_Id.
            Assert.Equal((code, "<div>{{Body}}</div>", "1", "I"), (sent["@TemplateLayoutCode"], sent["@Layout"], sent["@Language_Id"], sent["@Flag"]));

            Answer("Communication.ManageTemplateLayout", Table("TemplateLayout_Code:uniqueidentifier, Identifier:nvarchar, IsActive:bit, IsGlobal:bit", new object[] { code, "FRAME", true, false }));
            var listed = Assert.Single(await dal.GetTemplateLayoutList(D, 42));
            Assert.Equal(((Guid?)code, "FRAME", true), (listed.templateLayoutCode, listed.identifier, listed.isActive));
            // The user id 42 is sent as the string "42".
            Assert.Equal(("GETLIST", "42"), (Sent("Communication.ManageTemplateLayout")["@Flag"], Sent("Communication.ManageTemplateLayout")["@Ref_User_Id"]));

            Answer("Communication.ManageTemplateLayout", Table("TemplateLayout_Code:uniqueidentifier, Identifier:nvarchar, TemplateLayoutContent_Code:uniqueidentifier, Ref_Language_Id:bigint, Layout:nvarchar, IsActive:bit, Ref_Domain_ID:bigint, IsGlobal:bit",
                new object[] { code, "FRAME", content, 1L, "<div>{{Body}}</div>", true, null, true }));
            var detail = Assert.Single(await dal.GetTemplateLayoutDetails(D, 42, code));
            // A DBNull Ref_Domain_ID maps to a null refDomainID, while Ref_Language_Id fills
            // language_ID as a long.
            Assert.Equal(((Guid?)content, 1L, "<div>{{Body}}</div>", (long?)null), (detail.templateLayoutContentCode, detail.language_ID, detail.layout, detail.refDomainID));
            Assert.Equal(("SELECT", code), (Sent("Communication.ManageTemplateLayout")["@Flag"], Sent("Communication.ManageTemplateLayout")["@TemplateLayoutCode"]));
        }

        /// <summary>
        /// Key listing joins a key table and a key-value table, then saving, deleting, categories
        /// and static To/Cc/Bcc keys follow.
        /// </summary>
        [Fact]
        public async Task TemplateKeysAreListedSavedDeletedCategorisedAndTheStaticKeysGiven()
        {
            Answer("Communication.GetAllRecord_TemplateKeys_V2",
                Table(KeyColumns, new object[] { "k1", "Name", "text", null, "d61", true, false, true, false, false, "Name", D, "Ann", false, false, null, false, false, true, true, "User", null }),
                Table(KeyValueColumns, new object[] { "Name", true, "en", "English", 1L, "{{FirstName}}", false }, new object[] { "Name", false, "fr", "French", 2L, "{{Prenom}}", true }));
            var key = Assert.Single(await dal.GetAllTemplateKeys(D));
            Assert.Equal(("k1", "text", "Ann", "User", (bool?)true), (key.templateKeyCode, key.contentType, key.sampleData, key.KeyCategory, key.isGlobal));
            // By default only one of the two value rows is attached: the English row with IsGlobal
            // true.
            Assert.Equal("{{FirstName}}", Assert.Single(key.languageDetails).keyValue);
            // The default listing sends @isList as false.
            Assert.Equal(false, Sent("Communication.GetAllRecord_TemplateKeys_V2")["@isList"]);
            // Passing true as the second argument attaches both value rows.
            Assert.Equal(2, Assert.Single(await dal.GetAllTemplateKeys(D, true)).languageDetails.Count);

            Answer("Communication.CreateUpdate_TemplateKeys_V2", Saved("41", "KEY_SAVED"));
            var saved = await dal.CreateUpdateTemplateKeys(new TemplateKeysModel { identifier = "Name", name = "Name", contentType = "text", refDomainID = D, staticKey = false, KeyCategory = "User", languageDetails = new List<LanguageDetails> { new LanguageDetails { Ref_Language_ID = 1, keyValue = "x" } } });
            Assert.Equal(("41", "KEY_SAVED"), (saved.id, saved.message));
            Assert.Equal(("Name", "User", false), (Sent("Communication.CreateUpdate_TemplateKeys_V2")["@identifier"], Sent("Communication.CreateUpdate_TemplateKeys_V2")["@KeyCategory"], Sent("Communication.CreateUpdate_TemplateKeys_V2")["@staticKey"]));
            Assert.Single(Db.Calls);

            // Deletion returns the procedure's DataTable as it comes, here a message plus a
            // deleted count.
            Answer("Communication.Delete_TemplateKeys_V2", Table("Msg:nvarchar, Deleted:int", new object[] { "KEYS_DELETED", 2 }));
            DataTable deleted = await dal.DeleteTemplateKeys("k1,k2", D, 9);
            Assert.Equal(("KEYS_DELETED", 2), (deleted.Rows[0]["Msg"], deleted.Rows[0]["Deleted"]));
            // Several key codes are sent as one comma-separated string, and the user id 9 is sent
            // as 9L.
            Assert.Equal(("k1,k2", 9L), (Sent("Communication.Delete_TemplateKeys_V2")["@TemplateKeyCode"], Sent("Communication.Delete_TemplateKeys_V2")["@Ref_User_ID"]));

            Answer("dbo.USP_GetTemplateKeyCategory", Table("KeyCategory:nvarchar", new object[] { "User" }, new object[] { null }));
            // A DBNull category comes back as a null entry, not dropped from the list.
            Assert.Equal(new[] { "User", null }, await dal.GetTemplateKeyCategory());
            // The category lookup always sends @DomainID as 0L in this call, because no domain is
            // passed.
            Assert.Equal(0L, Sent("dbo.USP_GetTemplateKeyCategory")["@DomainID"]);

            Answer("Communication.Template_GetStaticToCcBccKeys", Table("StaticKeys:nvarchar", new object[] { "{{Email}},{{ManagerEmail}}" }));
            // The static To/Cc/Bcc keys come back as the single comma-separated cell, unchanged.
            Assert.Equal("{{Email}},{{ManagerEmail}}", await dal.GetStaticToCcBccKeys());
        }

        /// <summary>
        /// Per-language values are inserted only for a static key whose save returned an id other
        /// than "0". The four cases cover static and global, static and domainwise, non-static, and
        /// a zero id.
        /// </summary>
        [Theory]
        [InlineData(true, false, "41")]
        [InlineData(true, true, "41")]
        [InlineData(false, false, "41")]
        [InlineData(true, false, "0")]
        public async Task AStaticKeyOnceSavedHasOneValueSavedPerLanguage(bool staticKey, bool domainwise, string savedId)
        {
            // The insert procedure gets a reply before the save, because the save is what triggers
            // it.
            Answer("Communication.Insert_TemplateKeyValues_V2");
            Answer("Communication.CreateUpdate_TemplateKeys_V2", Saved(savedId, "KEY_SAVED"));
            await dal.CreateUpdateTemplateKeys(new TemplateKeysModel { identifier = "Company", refDomainID = D, refUserID = 9, staticKey = staticKey, isGlobal = true, saveAsDomainwise = domainwise, isLoopable = true,
                languageDetails = new List<LanguageDetails> { new LanguageDetails { Ref_Language_ID = 1, keyValue = "Galravia" }, new LanguageDetails { Ref_Language_ID = 2, keyValue = "Galravie" } } });
            // Every insert call is collected, one per language value that was written.
            var values = Db.Calls.Where(c => c.Procedure == "Communication.Insert_TemplateKeyValues_V2").Select(c => c.Parameters).ToList();
            // A non-static key, or a save that returned id "0", must insert no values.
            if (!staticKey || savedId == "0")
            {
                Assert.Empty(values);
                return;
            }
            // For example, staticKey true with id "41" gives two inserts, in language order:
            // "Galravia" for language 1 and "Galravie" for language 2.
            Assert.Equal(new object[] { "Galravia", "Galravie" }, values.Select(v => v["@KeyValue"]));
            Assert.Equal(new object[] { 1L, 2L }, values.Select(v => v["@Ref_Language_ID"]));
            // @IsGlobal is the inverse of saveAsDomainwise even though the model's isGlobal is
            // true, so the domainwise case sends false.
            Assert.All(values, v => Assert.Equal(("Company", !domainwise, D, true), (v["@Identifier"], v["@IsGlobal"], v["@Ref_Domain_ID"], v["@isLoopable"])));
        }

        /// <summary>
        /// Maps each export procedure to the dal method that calls it, so one theory can check all
        /// of them against the same table.
        /// </summary>
        public static readonly Dictionary<string, Func<CommunicationDataAccessLayer, long, Task<DataTable>>> Exports = new()
        {
            ["Communication.Get_StaticKeys_For_ExcelExport"] = (dal, domain) => dal.GetStaticKeysForExcelExport(domain),
            ["Communication.Get_TemplateKeys_For_ExcelExport"] = (dal, domain) => dal.GetTemplateKeysForExcelExport(domain),
            ["Communication.USP_ExportTemplates"] = (dal, domain) => dal.ExportTemplates(domain),
            ["Communication.USP_ExportDomainTemplates"] = (dal, domain) => dal.ExportApprovalTemplates(domain),
            ["Communication.USP_ExportTemplateKeys"] = (dal, domain) => dal.ExportTemplateKeys(domain),
            ["dbo.USP_ExportEvents"] = (dal, domain) => dal.ExportEvents(domain),
        };

        /// <summary>
        /// Turns each procedure name into a theory row for MemberData.
        /// </summary>
        public static IEnumerable<object[]> ExportProcedures => Exports.Keys.Select(p => new object[] { p });

        [Theory]
        [MemberData(nameof(ExportProcedures))]
        public async Task AnExportGivesTheProceduresTableAsItComes(string procedure)
        {
            // The second row holds a null Value, to check that DBNull survives the export
            // untouched.
            Answer(procedure, Table("Identifier:nvarchar, Language:nvarchar, Value:nvarchar, Active:bit", new object[] { "Name", "en", "{{FirstName}}", true }, new object[] { "Name", "fr", null, false }));
            DataTable export = await Exports[procedure](dal, D);
            Assert.Equal(new[] { "Identifier", "Language", "Value", "Active" }, export.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The export keeps DBNull.Value and does not convert it to null or an empty string.
            Assert.Equal(new object[] { "{{FirstName}}", DBNull.Value }, export.AsEnumerable().Select(r => r["Value"]));
            Assert.Equal(D, Sent(procedure)["@Ref_Domain_ID"]);

            // When the procedure returns nothing, the export is an empty DataTable with no columns
            // and no rows.
            Answer(procedure);
            Assert.Equal((0, 0), ((await Exports[procedure](dal, D)).Columns.Count, (await Exports[procedure](dal, D)).Rows.Count));
        }

        /// <summary>
        /// Covers saving, listing and deleting template-category mappings.
        /// </summary>
        [Fact]
        public async Task TemplatesAreMappedToCategoriesListedAndUnmapped()
        {
            Answer("Communication.CreateUpdate_TemplateCategoryMapping_V2", Saved("51", "MAPPING_SAVED"));
            Assert.Equal("51", (await dal.CreateUpdateTemplateCategoryMapping(new TemplateCategoryMappingModel { refDomainID = D, templateIdentifier = "WELCOME", categoryCode = "c8", isActive = true })).id);
            // templateIdentifier is sent as @Communication_Template_Identifier.
            Assert.Equal(("WELCOME", "c8"), (Sent("Communication.CreateUpdate_TemplateCategoryMapping_V2")["@Communication_Template_Identifier"], Sent("Communication.CreateUpdate_TemplateCategoryMapping_V2")["@Category_Code"]));

            Guid mapping = Guid.NewGuid(), category = Guid.NewGuid();
            Answer("Communication.GetAllRecord_TemplateCategoryMapping_V2", Table("TemplatesCategoryMapping_Code:uniqueidentifier, Category_Code:uniqueidentifier, Communication_Template_Identifier:nvarchar, Ref_Domain_ID:bigint, DomainName:nvarchar, CategoryName:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit",
                new object[] { mapping, category, "WELCOME", null, "Global", "Alerts", "u1", At, null, At, true, false }));
            var listed = Assert.Single(await dal.GetAllRecordTemplateCategoryMapping(D));
            // Codes read back as strings, and a DBNull Ref_Domain_ID gives a null refDomainID.
            Assert.Equal((mapping.ToString(), category.ToString(), "Alerts", (long?)null), (listed.templatesCategoryMappingCode, listed.categoryCode, listed.categoryName, listed.refDomainID));

            Answer("Communication.Delete_TemplateCategoryMapping_V2", Saved("51", "MAPPING_DELETED"));
            // The delete method's name is used as it stands, and the mapping code is sent as
            // given.
            Assert.Equal("MAPPING_DELETED", (await dal.DeletelTemplateCategoryMapping(new TemplateCategoryMappingModel { templatesCategoryMappingCode = mapping.ToString(), refDomainID = D })).message);
            Assert.Equal(mapping.ToString(), Sent("Communication.Delete_TemplateCategoryMapping_V2")["@TemplatesCategoryMapping_Code"]);
        }
    }
}
