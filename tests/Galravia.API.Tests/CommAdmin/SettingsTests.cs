/*
 * Checks that the communication data-access layer passes the right parameters to each settings
 * stored procedure and maps the canned rows it gets back. Each test follows one pattern: Answer
 * sets up the reply for a named procedure, the call is made on dal, and Sent reads back the
 * parameters that reached that procedure. The tests cover modes, categories, provider API details,
 * sender emails, signatures, services and their managers, modules and events. In the API-detail
 * and sender-email tests, secrets are encrypted before they are sent and decrypted after they are
 * read, using the key that Key returns for domain D.
 */
using Galravia.API.Entity.Admin.Communication;
using Galravia.API.Security;
using Newtonsoft.Json;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommAdmin
{
    /// <summary>Modes, categories, provider API details, sender emails, signatures, services, modules and events.</summary>
    public class SettingsTests : CommAdminTest
    {
        /// <summary>
        /// Column list for the API-detail rows, shared by both API tests. A row's values must
        /// follow this order, so API_KEY, Secret_Key and SMTPDetails sit at fixed positions, and
        /// adding a column means editing every row built from it.
        /// </summary>
        private const string ApiColumns = "APIDetails_Code:uniqueidentifier, Communication_Mode_Code:uniqueidentifier, ServiceProvider:nvarchar, Name:nvarchar, Identifier:nvarchar, API:nvarchar, Ref_Domain_ID:bigint, API_KEY:nvarchar, Secret_Key:nvarchar, CreatedBy:nvarchar, TenantID:nvarchar, division:nvarchar, subDivisionId:nvarchar, SMTPDetails:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit";
        /// <summary>
        /// Column list for sender-email rows. Password is the seventh column, and that is where the
        /// encrypted value captured from the save is placed.
        /// </summary>
        private const string SenderColumns = "SenderEmail_Code:uniqueidentifier, Name:nvarchar, Description:nvarchar, Email:nvarchar, Ref_Domain_ID:bigint, DomainName:nvarchar, Password:nvarchar, Identifier:nvarchar, apiDetailCode:uniqueidentifier, Api:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit, EntityID:nvarchar";

        /// <summary>
        /// Covers one save, one delete and one list for modes, each against its own procedure.
        /// </summary>
        [Fact]
        public async Task ModesAreSavedDeletedAndListed()
        {
            Answer("Communication.CreateUpdate_Modes_V2", Saved("4", "MODE_SAVED"));
            var saved = await dal.CreateUpdateMode(new ModesModel { refUserID = 9, refDomainID = D, name = "Email", contentType = "html", isActive = true, isSubjectSupported = true });
            Assert.Equal(("4", "MODE_SAVED"), (saved.id, saved.message));
            var sent = Sent("Communication.CreateUpdate_Modes_V2");
            // Parameter keys such as "@Name " include a trailing space, so a lookup must match the
            // name exactly as the layer sends it. @IsAttachmentSupported is false because the
            // model never sets it, and the default bool is what gets sent.
            Assert.Equal((9L, "Email", true, false), (sent["@Ref_User_ID"], sent["@Name "], sent["@IsSubjectSupported "], sent["@IsAttachmentSupported "]));

            Answer("Communication.DeleteExistModeRecord_Modes_V2", Saved("4", "MODE_DELETED"));
            Assert.Equal("MODE_DELETED", (await dal.DeleteMode(new ModesModel { modeCode = "m1", refDomainID = D })).message);
            Assert.Equal("m1", Sent("Communication.DeleteExistModeRecord_Modes_V2")["@Mode_Code "]);

            Guid code = Guid.NewGuid();
            // The row's values follow the column string in order. IsAttachmentSupported is true
            // (the thirteenth value) and IsCcAndBccSupported is false, which lets the next
            // assertions tell the two flags apart.
            Answer("Communication.GetAllRecords_Modes_V2", Table("Mode_Code:uniqueidentifier, Name:nvarchar, Description:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, ContentType:nvarchar, IsActive:bit, IsDeleted:bit, IsSubjectSupported:bit, IsCcAndBccSupported:bit, IsAttachmentSupported:bit, IsSignatureSupported:bit",
                new object[] { code, "Email", null, "u1", At, null, At, "html", true, false, true, false, true, false }));
            var mode = Assert.Single(await dal.GetModes(D));
            // CreatedDateTime comes back as a string, so the expected value is At.ToString()
            // rather than the DateTime itself.
            Assert.Equal((code.ToString(), "Email", At.ToString(), true, true, false), (mode.modeCode, mode.name, mode.CreatedDateTime, mode.isSubjectSupported, mode.isAttachmentSupported, mode.isCcAndBccSupported));
            Assert.Equal(D, Sent("Communication.GetAllRecords_Modes_V2")["@Ref_Domain_ID"]);
        }

        /// <summary>
        /// Same save, delete and list pattern as modes, applied to categories.
        /// </summary>
        [Fact]
        public async Task CategoriesAreSavedDeletedAndListed()
        {
            Answer("Communication.CreateUpdate_Categories_V2", Saved("8", "CATEGORY_SAVED"));
            Assert.Equal("8", (await dal.CreateUpdateCategory(new CategoryModel { refDomainID = D, name = "Alerts", isActive = true })).id);
            Assert.Equal("Alerts", Sent("Communication.CreateUpdate_Categories_V2")["@Name "]);

            // The category delete goes through a procedure whose name says "ModeRecord". The test
            // uses that name as it stands.
            Answer("Communication.DeleteExistModeRecord_Categories_V2", Saved("8", "CATEGORY_DELETED"));
            Assert.Equal("CATEGORY_DELETED", (await dal.DeleteCategories(new CategoryModel { categoryCode = "c8", refDomainID = D })).message);
            Assert.Equal("c8", Sent("Communication.DeleteExistModeRecord_Categories_V2")["@Category_Code "]);

            Guid code = Guid.NewGuid();
            Answer("Communication.GetAllRecords_Categories_V2", Table("Category_Code:uniqueidentifier, Name:nvarchar, Description:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit",
                new object[] { code, "Alerts", "Urgent ones", "u1", At, "u2", At, true, false }));
            var category = Assert.Single(await dal.GetCategory(D));
            // modifiedBy "u2" comes from the sixth column, which separates it from CreatedBy "u1".
            Assert.Equal((code.ToString(), "Alerts", "u2", true), (category.categoryCode, category.name, category.modifiedBy, category.isActive));
        }

        /// <summary>
        /// Round-trips the provider credentials. The values captured on save are fed back as the
        /// stored row, so the read side has to decrypt exactly what the write side produced.
        /// </summary>
        [Fact]
        public async Task ApiDetailsAreSavedEncryptedListedDecryptedAndDeleted()
        {
            // The key for domain D, used here to decrypt the captured parameters independently of
            // the layer.
            string key = Key(D);
            Answer("Communication.CreateUpdate_APIDetails_V2", Saved("12", "API_SAVED"));
            var details = new ApiDetailsModel { refUserID = 9, refDomainID = D, modeCode = "m1", identifier = "MAILGUN", api = "https://api", apiKey = "ak-1", secretKey = "sk-1", serviceProvider = "Mailgun", tenantID = "t1", SMTPDetails = new SMTPDetails { Username = "mailer", Password = "pw" } };
            Assert.Equal("API_SAVED", (await dal.CreateUpdateAPIDetails(details)).message);
            var sent = Sent("Communication.CreateUpdate_APIDetails_V2");
            // The SMTP details arrive as one JSON string whose Username and Password are each
            // encrypted separately.
            string apiKey = (string)sent["@API_KEY"], secret = (string)sent["@Secret_Key"], smtp = (string)sent["@SmtpDetails"];
            // Before decrypting, this checks that the key did not go out as plain text.
            Assert.NotEqual("ak-1", apiKey);
            Assert.Equal(("ak-1", "sk-1"), (ClsEncryption.DecryptString(apiKey, key), ClsEncryption.DecryptString(secret, key)));
            var storedSmtp = JsonConvert.DeserializeObject<SMTPDetails>(smtp);
            Assert.Equal(("mailer", "pw"), (ClsEncryption.DecryptString(storedSmtp.Username, key), ClsEncryption.DecryptString(storedSmtp.Password, key)));
            // Confirms that the plain username appears nowhere in the serialised JSON, not just
            // that it decrypts correctly.
            Assert.DoesNotContain("mailer", smtp);
            Assert.Equal(("MAILGUN", "Mailgun", "t1"), (sent["@Identifier"], sent["@ServiceProvider"], sent["@TenantID"]));

            Guid code = Guid.NewGuid(), mode = Guid.NewGuid();
            // The stored row reuses the encrypted apiKey, secret and smtp captured above, so
            // reading them must give back "ak-1", "sk-1", "mailer" and "pw".
            Answer("Communication.GetAllRecord_APIDetails_V2", Table(ApiColumns, new object[] { code, mode, "Mailgun", "Email", "MAILGUN", "https://api", D, apiKey, secret, "u1", "t1", "d1", "s1", smtp, At, "u2", At, true, false }));
            var read = Assert.Single(await dal.GetAllAPIDetails(D));
            // modeName is taken from the Name column ("Email") of the API-detail row.
            Assert.Equal((code.ToString(), mode.ToString(), "Email", "ak-1", "sk-1"), (read.apiDetailCode, read.modeCode, read.modeName, read.apiKey, read.secretKey));
            Assert.Equal(("mailer", "pw"), (read.SMTPDetails.Username, read.SMTPDetails.Password));
            Assert.Equal(D, Sent("Communication.GetAllRecord_APIDetails_V2")["@Ref_Domain_ID"]);

            Answer("Communication.Delete_APIDetails_V2", Saved("12", "API_DELETED"));
            Assert.Equal("API_DELETED", (await dal.DeleteAPIDetails(new ApiDetailsModel { apiDetailCode = code.ToString(), refDomainID = D, refUserID = 9 })).message);
            Assert.Equal(code.ToString(), Sent("Communication.Delete_APIDetails_V2")["@APIDetails_Code "]);

            // The column name is spelled "ServiceProvoder", and GetServiceProviders returns that
            // single cell's string unchanged.
            Answer("Communication.ApiDetails_ServiceProviders", Table("ServiceProvoder:nvarchar", new object[] { "Mailgun,SendGrid" }));
            Assert.Equal("Mailgun,SendGrid", await dal.GetServiceProviders());
        }

        /// <summary>
        /// Whitespace and empty secrets skip encryption on save and decryption on read, and a
        /// missing SMTP object becomes the JSON literal null.
        /// </summary>
        [Fact]
        public async Task BlankApiKeysAndSmtpCredentialsAreNeitherEncryptedNorDecrypted()
        {
            // The domain key is set up as in the previous test, so the only difference from that
            // case is the blank input.
            Key(D);
            Answer("Communication.CreateUpdate_APIDetails_V2", Saved("13", "API_SAVED"));
            await dal.CreateUpdateAPIDetails(new ApiDetailsModel { refDomainID = D, apiKey = " ", secretKey = "", SMTPDetails = new SMTPDetails { Username = " ", Password = null } });
            var sent = Sent("Communication.CreateUpdate_APIDetails_V2");
            // A single-space API key is sent as an empty string, and an empty secret stays empty.
            Assert.Equal(("", ""), (sent["@API_KEY"], sent["@Secret_Key"]));
            // The SMTP JSON keeps the space-only username as plain text and the null password as
            // null, showing the blanks were not encrypted.
            Assert.Equal("{\"Username\":\" \",\"Password\":null}", sent["@SmtpDetails"]);
            await dal.CreateUpdateAPIDetails(new ApiDetailsModel { refDomainID = D, apiKey = "", secretKey = "" });
            // When no SMTPDetails object is given, Newtonsoft serialises null as the
            // four-character text "null", and that is what gets sent.
            Assert.Equal("null", Sent("Communication.CreateUpdate_APIDetails_V2")["@SmtpDetails"]);

            // The first row holds a space-only API key, an empty secret and blank SMTP
            // credentials. The second holds the JSON text "null" for SMTP.
            Answer("Communication.GetAllRecord_APIDetails_V2", Table(ApiColumns,
                new object[] { Guid.NewGuid(), Guid.NewGuid(), null, null, "SMS", null, D, " ", "", null, null, null, null, "{\"Username\":\"\",\"Password\":null}", At, null, At, true, false },
                new object[] { Guid.NewGuid(), Guid.NewGuid(), null, null, "PUSH", null, D, "", "", null, null, null, null, "null", At, null, At, false, false }));
            var read = await dal.GetAllAPIDetails(D);
            // Blank stored keys read back as "N/A", while blank SMTP credentials stay as they are:
            // "" for the username and null for the password.
            Assert.Equal(("N/A", "N/A", "", null), (read[0].apiKey, read[0].secretKey, read[0].SMTPDetails.Username, read[0].SMTPDetails.Password));
            // The stored JSON "null" deserialises to no SMTPDetails object at all.
            Assert.Null(read[1].SMTPDetails);
        }

        /// <summary>
        /// Sender emails encrypt their password with the domain key. The captured value is then
        /// used as the stored row, so the read has to decrypt it.
        /// </summary>
        [Fact]
        public async Task SenderEmailsAreSavedWithAnEncryptedPasswordListedDecryptedAndDeleted()
        {
            string key = Key(D);
            Guid api = Guid.NewGuid();
            Answer("Communication.CreateUpdate_SenderEmails_V2", Saved("3", "SENDER_SAVED"));
            // The password contains a space and a symbol, which must survive the encrypt and
            // decrypt round trip unchanged.
            var saved = await dal.CreateUpdateSenderEmail(new SenderEmailModel { refUserID = 9, refDomainID = D, identifier = "NOREPLY", name = "No reply", email = "no-reply@example.test", password = "p@ss word", apiDetailCode = api, isActive = true, entityID = "e1" });
            Assert.Equal(("3", "SENDER_SAVED"), (saved.id, saved.message));
            var sent = Sent("Communication.CreateUpdate_SenderEmails_V2");
            string password = (string)sent["@Password"];
            Assert.Equal("p@ss word", ClsEncryption.DecryptString(password, key));
            // @APIDetailCode goes out as the Guid itself, not as a string.
            Assert.Equal((api, "no-reply@example.test", "NOREPLY"), (sent["@APIDetailCode"], sent["@Email"], sent["@Identifier "]));

            Guid code = Guid.NewGuid();
            // The second row has a space-only password and DBNull in the api-detail column, to
            // exercise the blank and null paths on read.
            Answer("Communication.GetAllRecord_SenderEmails_V2", Table(SenderColumns,
                new object[] { code, "No reply", null, "no-reply@example.test", D, "d61", password, "NOREPLY", api, "Mailgun", "u1", At, null, At, true, false, "e1" },
                new object[] { Guid.NewGuid(), "Blank", null, "b@example.test", D, "d61", " ", "BLANK", null, null, "u1", At, null, At, true, false, null }));
            var read = await dal.GetAllSenderEmails(D);
            Assert.Equal((code.ToString(), "p@ss word", api, "e1"), (read[0].senderEmailCode, read[0].password, read[0].apiDetailCode, read[0].entityID));
            // A space-only stored password reads back as "", and a DBNull api-detail code reads
            // back as null.
            Assert.Equal(("", null), (read[1].password, read[1].apiDetailCode));

            Answer("Communication.Delete_SenderEmails_V2", Saved("3", "SENDER_DELETED"));
            Assert.Equal("SENDER_DELETED", (await dal.DeleteSenderEmails(new SenderEmailModel { senderEmailCode = code.ToString(), refDomainID = D })).message);
            Assert.Equal(code.ToString(), Sent("Communication.Delete_SenderEmails_V2")["@SenderEmail_Code "]);

            // A save whose password is only whitespace sends an empty string, matching how blank
            // API keys are handled.
            await dal.CreateUpdateSenderEmail(new SenderEmailModel { refDomainID = D, password = "  " });
            Assert.Equal("", Sent("Communication.CreateUpdate_SenderEmails_V2")["@Password"]);
        }

        /// <summary>
        /// Covers signatures. The list call joins a header table and a language table by
        /// Identifier.
        /// </summary>
        [Fact]
        public async Task SignaturesAreSavedDeletedAndListedWithTheirLanguages()
        {
            Answer("Communication.CreateUpdate_Signatures_V2", Saved("21", "SIGNATURE_SAVED"));
            var saved = await dal.CreateUpdateSignatures(new SignaturesModel { refDomainID = D, identifier = "SIG", name = "Team", refLanguageID = 1, signature = "<p>Team</p>", isGlobal = true, isGlobalOld = false });
            Assert.Equal("21", saved.id);
            var sent = Sent("Communication.CreateUpdate_Signatures_V2");
            // Both isGlobal and isGlobalOld are sent unchanged, so a save carries the previous
            // global flag as well as the new one.
            Assert.Equal(("SIG", "<p>Team</p>", true, false), (sent["@Identifier "], sent["@Signature"], sent["@isGlobal"], sent["@isGlobalOld"]));

            // Msg gives a message-only reply. DeleteSignatures returns that text directly rather
            // than an id-and-message pair.
            Answer("Communication.Delete_Signatures_V2", Msg("SIGNATURE_DELETED"));
            Assert.Equal("SIGNATURE_DELETED", await dal.DeleteSignatures(new SignaturesModel { identifier = "SIG", refDomainID = D }));
            Assert.Equal("SIG", Sent("Communication.Delete_Signatures_V2")["@Identifier"]);

            Guid en = Guid.NewGuid();
            // The reply has two result sets. The first holds one row per signature, and the second
            // holds language versions linked back by Identifier.
            Answer("Communication.GetAllRecords_Signatures_V2",
                Table("Ref_Domain_ID:bigint, DomainName:nvarchar, Identifier:nvarchar, Name:nvarchar, Description:nvarchar, IsActive:bit, Is_Default:bit, IsDeleted:bit, TemplateKeyCodes:nvarchar",
                    new object[] { D, "d61", "SIG", "Team", null, true, true, false, "k1" }, new object[] { D, "d61", "OTHER", "Other", null, true, false, false, null }),
                Table("Signature_Code:uniqueidentifier, Identifier:nvarchar, Language_Code:nvarchar, Language_Name:nvarchar, Ref_Language_ID:bigint, Signature:nvarchar",
                    new object[] { en, "SIG", "en", "English", 1L, "<p>Team</p>" }, new object[] { Guid.NewGuid(), "SIG", "fr", "French", 2L, "<p>Equipe</p>" }));
            var list = await dal.GetAllSignatures(D);
            Assert.Equal(("Team", true, "k1"), (list[0].name, list[0].isDefault, list[0].templateKeyCodes));
            // Both language rows for SIG attach to the first signature, in the order the rows
            // came.
            Assert.Equal(new[] { "en", "fr" }, list[0].languageDetails.Select(l => l.languageCode));
            // jsonTemplate is "" because the language table has no such column.
            Assert.Equal((en.ToString(), "<p>Team</p>", ""), (list[0].languageDetails[0].signatureCode, list[0].languageDetails[0].signatureContent, list[0].languageDetails[0].jsonTemplate));
            // OTHER has no language rows, so it gets an empty list rather than null.
            Assert.Empty(list[1].languageDetails);
        }

        /// <summary>
        /// Services and service managers each use one procedure for saving and for listing, and the
        /// Flag parameter chooses between the two.
        /// </summary>
        [Fact]
        public async Task ServicesAndServiceManagersAreSavedAndListed()
        {
            Guid mode = Guid.NewGuid(), service = Guid.NewGuid();
            Answer("Communication.Manage_Services", Msg("SERVICE_SAVED"));
            Assert.Equal("SERVICE_SAVED", await dal.Manage_Service(new ServiceModel { ServiceIdentifier = "DISPATCH", ServiceName = "Dispatcher", Mode = mode, IsActive = true, Flag = "I" }));
            // The Guid Mode is sent as @ModeCode, and the caller's Flag "I" passes through
            // unchanged.
            Assert.Equal((mode, "I"), (Sent("Communication.Manage_Services")["@ModeCode"], Sent("Communication.Manage_Services")["@Flag"]));

            Answer("Communication.Manage_Services", Table("ServiceCode:uniqueidentifier, ServiceIdentifier:nvarchar, ServiceName:nvarchar, Description:nvarchar, ModeCode:uniqueidentifier, Name:nvarchar, IsActive:bit",
                new object[] { service, "DISPATCH", "Dispatcher", null, null, null, true }));
            var services = await dal.GetServiceDetails();
            // A DBNull ModeCode maps to a null Mode.
            Assert.Equal((service, "Dispatcher", (Guid?)null, true), (services[0].ServiceCode, services[0].ServiceName, services[0].Mode, services[0].IsActive));
            // GetServiceDetails calls the same procedure as the save, with the flag "SELECT".
            Assert.Equal("SELECT", Sent("Communication.Manage_Services")["@Flag"]);

            Answer("Communication.MANAGE_SERVICEMANAGER", Msg("MANAGER_SAVED"));
            Assert.Equal("MANAGER_SAVED", await dal.Manage_ServiceManager(new ServiceManager { ServiceCode = service, Ref_Domain_ID = D, Start = true, Flag = "U" }));
            var sent = Sent("Communication.MANAGE_SERVICEMANAGER");
            // Only Start is set, and @Stop is sent as false.
            Assert.Equal((service, true, false), (sent["@ServiceCode"], sent["@Start"], sent["@Stop"]));

            Answer("Communication.MANAGE_SERVICEMANAGER", Table("ServiceManagerCode:uniqueidentifier, ServiceCode:uniqueidentifier, ServiceName:nvarchar, Ref_Domain_ID:bigint, DomainName:nvarchar, STATUS:bit, WhiteListActive:bit, BlackListActive:bit, IsActive:bit",
                new object[] { null, service, "Dispatcher", D, "d61", true, null, false, true }));
            var manager = Assert.Single(await dal.GetServiceManagerList(D));
            // The STATUS column fills Start. DBNull in ServiceManagerCode and WhiteListActive
            // gives nulls rather than defaults.
            Assert.Equal(((Guid?)null, "d61", (bool?)true, (bool?)null), (manager.ServiceManagerCode, manager.DomainName, manager.Start, manager.IsWhiteListActive));
            // The manager list uses the flag "S", not the "SELECT" used for services.
            Assert.Equal("S", Sent("Communication.MANAGE_SERVICEMANAGER")["@Flag"]);
        }

        /// <summary>
        /// The module procedures live in the dbo schema rather than Communication.
        /// </summary>
        [Fact]
        public async Task ModulesAreNamedSavedDeletedAndListed()
        {
            Answer("dbo.GetAllModuleName_V2", Table("Controls_Options:nvarchar, Ref_Control_Type_ID:bigint", new object[] { "Learning", 2L }));
            var names = Assert.Single(await dal.GetModuleName(D));
            Assert.Equal(("Learning", 2L), (names.controlsOptions, names.refControlTypeID));

            Answer("dbo.CreateUpdate_GenModules_V2", Saved("5", "MODULE_SAVED"));
            Assert.Equal("MODULE_SAVED", (await dal.CreateUpdateGenModules(new AdminGenericModel { refDomainID = D, name = "Learning", purchaseID = "P1" })).message);
            // Module_Name and Purchase_ID are sent under keys that end in a space.
            Assert.Equal(("Learning", "P1"), (Sent("dbo.CreateUpdate_GenModules_V2")["@Module_Name "], Sent("dbo.CreateUpdate_GenModules_V2")["@Purchase_ID "]));

            Answer("dbo.Delete_GenModules_V2", Saved("5", "MODULE_DELETED"));
            Assert.Equal("MODULE_DELETED", (await dal.DeleteGenModules(new AdminGenericModel { moduleCode = "mod5", refDomainID = D })).message);
            Assert.Equal("mod5", Sent("dbo.Delete_GenModules_V2")["@Module_Code "]);

            Guid code = Guid.NewGuid();
            Answer("dbo.GetAllRecords_GenModules_V2", Table("Module_Code:uniqueidentifier, Purchase_ID:nvarchar, Module_Name:nvarchar, Description:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit",
                new object[] { code, "P1", "Learning", null, "u1", At, null, At, true, false }));
            var module = Assert.Single(await dal.GetGenModules(D));
            Assert.Equal((code.ToString(), "P1", "Learning"), (module.moduleCode, module.purchaseID, module.name));
        }

        /// <summary>
        /// The event list joins an event table and a template-mapping table by Event_Code.
        /// </summary>
        [Fact]
        public async Task EventsAreSavedDeletedAndListedWithTheirTemplates()
        {
            Answer("dbo.CreateUpdate_GenEvents_V2", Saved("17", "EVENT_SAVED"));
            Assert.Equal("17", (await dal.CreateUpdateGenEvents(new GenEventModel { refDomainID = D, name = "Enrolled", identifier = "ENROLLED", priority = 2, IsAvailableForUnsubscribe = true })).id);
            var sent = Sent("dbo.CreateUpdate_GenEvents_V2");
            // The int priority 2 is sent as the string "2".
            Assert.Equal(("ENROLLED", "2", true), (sent["@Identifier"], sent["@Priority"], sent["@IsAvailableForUnsubscribe"]));

            Answer("dbo.Delete_GenEvents_V2", Saved("17", "EVENT_DELETED"));
            Assert.Equal("EVENT_DELETED", (await dal.DeleteGenEvents(new GenEventModel { eventCode = "ev17", refDomainID = D })).message);
            Assert.Equal("ev17", Sent("dbo.Delete_GenEvents_V2")["@Event_Code "]);

            Guid enrolled = Guid.NewGuid(), completed = Guid.NewGuid(), module = Guid.NewGuid(), template = Guid.NewGuid();
            const string eventColumns = "Event_Code:uniqueidentifier, Module_Code:uniqueidentifier, Name:nvarchar, Description:nvarchar, Identifier:nvarchar, Module_Name:nvarchar, Priority:int, IsAvailableForUnsubscribe:bit, Extras:nvarchar, CreatedBy:nvarchar, CreatedDatetime:datetime, ModifiedBy:nvarchar, ModifiedDatetime:datetime, IsActive:bit, IsDeleted:bit, ResponsibleDeveloper:nvarchar, SupportEmailID:nvarchar, SupportManager:nvarchar";
            // Only the enrolled event has a template row in the second result set, so the
            // completed event must end up with no mappings.
            Answer("dbo.GetAllRecord_GenEvents_V2",
                Table(eventColumns, new object[] { enrolled, module, "Enrolled", null, "ENROLLED", "Learning", 2, true, null, "u1", At, null, At, true, false, "dev", "s@x.test", "mgr" },
                    new object[] { completed, module, "Completed", null, "COMPLETED", "Learning", 1, false, null, "u1", At, null, At, true, false, null, null, null }),
                Table("Event_Code:uniqueidentifier, Template_Code:uniqueidentifier, Identifier:nvarchar, Event_Status:nvarchar, IsActive:bit", new object[] { enrolled, template, "WELCOME", null, true }));
            // The third argument, true, is what shows up as @isList below.
            var events = await dal.GetAllRecordGenEvents(module.ToString(), D, true);
            Assert.Equal((enrolled.ToString(), module.ToString(), 2, "dev"), (events[0].eventCode, events[0].moduleCode, events[0].priority, events[0].responsibledeveloper));
            Assert.Equal((template, "WELCOME"), (events[0].eventTemplateMapping[0].templateCode, events[0].eventTemplateMapping[0].identifier));
            // An event with no matching template rows gets an empty mapping list.
            Assert.Empty(events[1].eventTemplateMapping);
            Assert.Equal((module.ToString(), true), (Sent("dbo.GetAllRecord_GenEvents_V2")["@Module_Code"], Sent("dbo.GetAllRecord_GenEvents_V2")["@isList"]));

            Answer("Communication.Events_List", Table("Event_Code:uniqueidentifier, Module_Code:uniqueidentifier, Name:nvarchar, Identifier:nvarchar, IsAvailableForUnsubscribe:bit", new object[] { enrolled, module, "Enrolled", "ENROLLED", true }));
            // EventList takes the module as a Guid but sends it as a string, as the last assertion
            // shows.
            var list = Assert.Single(await dal.EventList(module, D));
            Assert.Equal((enrolled.ToString(), "ENROLLED", true), (list.event_Code, list.identifier, list.is_Available_For_Unsubscribe));
            Assert.Equal(module.ToString(), Sent("Communication.Events_List")["@Module_Code"]);
        }
    }
}
