/*
 * Runs the domain settings data access layer method by method against the stub database. Each test
 * answers a procedure, calls the method, and checks how the returned columns map onto entity
 * properties and which parameters go out, with which types. Several reads take more than one
 * result set and join them by key: categories with their switches and options, and packages with
 * their modules. Other tests fix edge cases: empty answers, a zero id meaning the domain or
 * package already exists, a secret key encrypted before it is sent, and a failed save that answers
 * with a message.
 */
using Galravia.API.DataAccessLayer.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Security;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Domains
{
    /// <summary>
    /// The Admin domain settings, built as the start builds them, against the SQL Server stand-in.
    /// </summary>
    public class DomainSettingTests
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so each test gets its own layer from Create.
        /// </summary>
        private readonly DomainSettingDataAccessLayer dal = Create<DomainSettingDataAccessLayer>();

        /// <summary>Answers the procedure without forgetting earlier calls.</summary>
        internal static void Set(string procedure, params StubResultSet[] sets) => Db.SetAnswer(procedure, new StubAnswer { ResultSets = sets.ToList() });


        [Fact]
        public async Task ADomainIsUpdatedOrFoundToExistAndIsManaged()
        {
            // The answered id 12 is non-zero and the request's domainID is 12, so the save reports
            // DOMAINUPDATED. Scalar with bigint makes the answered value a long.
            Answer("API.AddModifyDomain", Scalar(12L, "bigint"));
            var domain = new ClsDomainConfiguration { domainID = 12, parentDomainID = 1, domainName = "north.example.com", abbreviation = "NO", themeID = 3, packageID = 4 };
            Assert.Equal("DOMAINUPDATED", await dal.AddModifyDomain("u1", domain));
            Assert.Equal(("north.example.com", 1L, 4L), ((string)Sent("API.AddModifyDomain")["@DomainName"], (long)Sent("API.AddModifyDomain")["@ParentDomainID"], (long)Sent("API.AddModifyDomain")["@PackageID"]));
            // Only one call is recorded, so a save makes a single procedure call.
            Assert.Single(Db.Calls);

            // An answered id of 0 means the name is taken. The method returns DOMAINEXISTS and
            // still makes just one call.
            Answer("API.AddModifyDomain", Scalar(0L, "bigint"));
            Assert.Equal("DOMAINEXISTS", await dal.AddModifyDomain("u1", new ClsDomainConfiguration { domainName = "north.example.com" }));
            Assert.Single(Db.Calls);

            Answer("API.ManageDomain", Scalar("DEACTIVATED"));
            // ManageDomain returns the procedure's string as it is, sending the action letter and
            // the domain id as a long.
            Assert.Equal("DEACTIVATED", await dal.ManageDomain("u1", new ClsManageDomain { DomainID = 12, Action = "D" }));
            Assert.Equal((12L, "D"), ((long)Sent("API.ManageDomain")["@Ref_Domain_ID"], (string)Sent("API.ManageDomain")["@Action"]));
        }

        [Fact]
        public async Task DomainsAreListedAndBuiltIntoTheirHierarchy()
        {
            Answer("API.GetAllDomainList", Table("Ref_Domain_ID:bigint, ParentID:bigint, DomainName:nvarchar, Abbreviation:nvarchar, ACTIVE_FLAG:bit", new object[] { 2L, 1L, "North", "NO", true }));
            // GetAllDomainList renames columns: ParentID becomes parentDomainID and ACTIVE_FLAG
            // becomes isActive.
            var list = Assert.Single(await dal.GetAllDomainList("u1"));
            Assert.Equal((2L, 1L, "North", "NO", true), (list.domainID, list.parentDomainID, list.domainName, list.abbreviation, list.isActive));

            // The answer is keyed by the exact procedure name the method calls, GeAllDomains.
            Answer("API.GeAllDomains", Table("Ref_Domain_ID:bigint, DomainName:nvarchar, IsGlobalParent:int, Parent_ID:bigint, Abbreviation:nvarchar", new object[] { 1L, "Root", 1, 0L, "RT" }));
            var all = Assert.Single(await dal.GetAllDomains());
            Assert.Equal((1L, 1, "RT"), (all.Ref_Domain_ID, all.IsGlobalParent, all.Abbreviation));

            Answer("dbo.USP_CheckIfDomainIsParentDomain", Table("IsParent:bit", new object[] { true }));
            // A row with IsParent true gives true, and the domain id goes out as a long.
            Assert.True(await dal.CheckIfDomainIsParentDomain(1));
            Assert.Equal(1L, Sent("dbo.USP_CheckIfDomainIsParentDomain")["@Ref_Domain_ID"]);
            // No rows at all gives false rather than an error, so an unknown domain reads as not a
            // parent.
            Answer("dbo.USP_CheckIfDomainIsParentDomain", Table("IsParent:bit"));
            Assert.False(await dal.CheckIfDomainIsParentDomain(2));

            Answer("API.GetCustomMenuDomainList", Table("Ref_Domain_ID:bigint, DomainName:nvarchar", new object[] { 2L, "North" }));
            // Here Ref_Domain_ID maps onto DomainID, not onto domainID as in the list above.
            Assert.Equal((2L, "North"), (await dal.GetCustomMenuDomainList()).Select(d => (d.DomainID, d.DomainName)).Single());
        }

        [Fact]
        public async Task TheHierarchyKeepsEveryLevelUnderTheRoot()
        {
            // A root with two children, one of which has a child of its own: all three levels come back.
            Answer("dbo.GetDomainHierarchy", Table("Ref_Domain_ID:bigint, DomainName:nvarchar, Parent_ID:bigint, HasChildren:bit",
                new object[] { 1L, "Root", 0L, true }, new object[] { 2L, "North", 1L, true }, new object[] { 3L, "South", 1L, false }, new object[] { 4L, "Town", 2L, false }));
            // Only the row with Parent_ID 0 comes back at the top. Every other row hangs under the
            // row whose Ref_Domain_ID equals its Parent_ID, so Town, with parent 2, lands under
            // North and not under Root.
            var root = Assert.Single(await dal.GetDomainHierarchies());
            Assert.Equal("Root", root.DomainName);
            // Children keep the order of the rows, so North comes before South.
            Assert.Equal(new[] { "North", "South" }, root.Children.Select(c => c.DomainName));
            Assert.Equal("Town", Assert.Single(root.Children[0].Children).DomainName);
            // Leaves get an empty Children list, not null, so walking down the tree needs no null
            // checks.
            Assert.Empty(root.Children[0].Children[0].Children);
            Assert.Empty(root.Children[1].Children);
        }

        [Fact]
        public async Task AnApiSecretKeyIsStoredEncrypted()
        {
            // The returned row, not the request, supplies what the save hands back: client id 5,
            // Partner and the ADDED response all come from the answer.
            Answer("API.AddModifyDomainAPISecretKey", Table("Ref_Client_ID:bigint, ClientName:nvarchar, APIKey:nvarchar, SecretKey:nvarchar, ExpiredOn:nvarchar, IsActive:bit, Response:nvarchar",
                new object[] { 5L, "Partner", "key-1", "stored", "2030-01-01", true, "ADDED" }));
            var saved = Assert.Single(await dal.AddModifyDomainAPISecretKey("u1", new ClsDomainAPISecretKey { ClientID = 0, ClientName = "Partner", APIKey = "key-1", SecretKey = "s3cret", ExpiredOn = "2030-01-01", IsActive = true }));
            Assert.Equal((5L, "Partner", "ADDED", true), (saved.ClientID, saved.ClientName, saved.Response, saved.IsActive));
            // The secret reaches the procedure as encrypted text, and DecryptString with the same
            // key argument turns it back into s3cret.
            string first = (string)Sent("API.AddModifyDomainAPISecretKey")["@SecretKey"];
            Assert.NotEqual("s3cret", first);
            Assert.Equal("s3cret", ClsEncryption.DecryptString(first, " "));

            // A fresh IV each time: the same secret is stored as another text that decrypts alike.
            await dal.AddModifyDomainAPISecretKey("u1", new ClsDomainAPISecretKey { SecretKey = "s3cret" });
            string second = (string)Sent("API.AddModifyDomainAPISecretKey")["@SecretKey"];
            Assert.NotEqual(first, second);
            Assert.Equal("s3cret", ClsEncryption.DecryptString(second, " "));
        }

        [Fact]
        public async Task CleanUpActivitiesAreSavedAndListed()
        {
            Answer("API.AddModifyDomainCleanUpActivity", Scalar("SAVED"));
            // The comma list of object ids is passed as one string, and FileCleanUp is passed as a
            // bool.
            Assert.Equal("SAVED", await dal.AddModifyDomainCleanUpActivity("u1", new ClsDomainCleanUpActivity { DomainID = 2, ObjectType = "COURSE", ObjectIDs = "1,2", FileCleanUp = true, Status = "PENDING" }));
            Assert.Equal(("1,2", true), ((string)Sent("API.AddModifyDomainCleanUpActivity")["@ObjectIDs"], (bool)Sent("API.AddModifyDomainCleanUpActivity")["@FileCleanUp"]));

            Answer("API.GetDomainCleanUpActivity", Table("Ref_DC_ID:bigint, DomainName:nvarchar, ObjectType:nvarchar, FileCleanUp:bit, Status:nvarchar", new object[] { 9L, "North", "COURSE", true, "DONE" }));
            // Ref_DC_ID is read into ActivityID.
            var activity = Assert.Single(await dal.GetDomainCleanUpActivity());
            Assert.Equal((9L, "North", "DONE"), (activity.ActivityID, activity.DomainName, activity.Status));
        }

        [Fact]
        public async Task SettingCategoriesAreSavedListedAndManaged()
        {
            // The save and list procedures return the same columns, and the save adds a Response
            // column after them.
            const string columns = "Ref_Category_ID:bigint, DomainIDs:nvarchar, Category_Name:nvarchar, Category_Sequence:nvarchar, Category_Description:nvarchar, ActiveFlag:bit";
            Answer("API.AddModifyDomainCategory", Table(columns + ", Response:nvarchar", new object[] { 3L, "1,2", "Look", "1", "Look and feel", true, "ADDED" }));
            // The request's Name goes out as @CategoryName. The saved row comes back with id 3 and
            // the ADDED response.
            var saved = Assert.Single(await dal.AddModifyDomainCategory("u1", new ClsDomainCategory { DomainIDs = "1,2", Name = "Look", Sequence = "1", ActiveFlag = true }));
            Assert.Equal((3L, "Look", "ADDED"), (saved.ID, saved.Name, saved.Response));
            Assert.Equal("Look", Sent("API.AddModifyDomainCategory")["@CategoryName"]);

            Answer("API.GetDomainCategory", Table(columns, new object[] { 3L, "1,2", "Look", "1", "Look and feel", true }));
            Assert.Equal("Look and feel", Assert.Single(await dal.GetDomainCategory()).Description);

            Answer("API.ManageDomainCategory", Table("Name:nvarchar, Response:nvarchar", new object[] { "Look", "DELETED" }));
            // Managing reads the row's Name into CategoryIDs, so that field holds Look, not the id
            // 3 that was sent.
            var managed = Assert.Single(await dal.ManageDomainCategory("u1", new ClsManageDomainCategory { DomainID = 2, CategoryIDs = "3", Action = "DELETE" }));
            Assert.Equal(("Look", "DELETED"), (managed.CategoryIDs, managed.Response));
            Assert.Equal("3", Sent("API.ManageDomainCategory")["@CategoryIDs"]);
        }

        [Fact]
        public async Task SwitchesAreListedUnderTheirCategoriesSavedAndManaged()
        {
            // Three result sets come back in order: categories, then switches keyed by
            // Ref_Category_ID, then options keyed by Ref_Label_ID. The option for label 31 matches
            // no switch and is dropped. Mail, category 4, has no switch rows.
            Answer("API.GetDomainCategoryAndSwitchList",
                Table("Ref_Category_ID:bigint, Category_Name:nvarchar, Category_Sequence:int, DomainIDs:nvarchar, ActiveFlag:bit", new object[] { 3L, "Look", 1, "2", true }, new object[] { 4L, "Mail", 2, "2", true }),
                Table("Ref_Category_ID:bigint, Ref_Label_ID:bigint, ParentID:bigint, Label_Name:nvarchar, Description:nvarchar, Label_Control_Name:nvarchar, Control_Type:nvarchar, Text_Type:nvarchar, Instruction:nvarchar, FileLocation:nvarchar, FieldSequence:int, ActiveFlag:bit",
                    new object[] { 3L, 30L, 0L, "Theme", "Colours", "ddlTheme", "DROPDOWN", null, null, null, 1, true }),
                Table("Ref_Label_ID:bigint, Ref_Control_Type_ID:bigint, Controls_Options:nvarchar, Default_Value:nvarchar", new object[] { 30L, 300L, "Dark,Light", "Light" }, new object[] { 31L, 310L, "x", "x" }));
            var categories = await dal.GetDomainCategoryAndSwitchList("u1", 2);
            Assert.Equal(new[] { "Look", "Mail" }, categories.Select(c => c.CategoryName));
            // Label_Control_Name becomes LabelControlKey, and the null Text_Type, Instruction and
            // FileLocation columns are read without error.
            var label = Assert.Single(categories[0].domainSwitch);
            Assert.Equal(("Theme", "ddlTheme"), (label.LabelName, label.LabelControlKey));
            Assert.Equal("Dark,Light", Assert.Single(label.domainSwitchOptions).ControlsOptions);
            // A category with no switches keeps an empty list rather than null.
            Assert.Empty(categories[1].domainSwitch);

            Answer("API.AddModifyDomainSwitch", Scalar("SWITCHADDED"));
            // Sequence goes out as an int, while the category id goes out as a long.
            Assert.Equal("SWITCHADDED", await dal.AddModifyDomainSwitch("u1", new ClsDomainSwitch { Ref_Category_ID = 3, LabelName = "Theme", Sequence = 2, ControlType = "DROPDOWN", DefaultValue = "Light" }));
            Assert.Equal((3L, 2, "Light"), ((long)Sent("API.AddModifyDomainSwitch")["@Ref_Category_ID"], (int)Sent("API.AddModifyDomainSwitch")["@Sequence"], (string)Sent("API.AddModifyDomainSwitch")["@DefaultValue"]));

            Answer("API.AddModifyDomainSwitchValue", Scalar("VALUESAVED"));
            Assert.Equal("VALUESAVED", await dal.AddModifyDomainSwitchValue("u1", new ClsDomainSwitchValue { Ref_Domain_ID = 2, SwitchID = 30, SwitchValue = "Dark" }));
            Assert.Equal((30L, "Dark"), ((long)Sent("API.AddModifyDomainSwitchValue")["@SwitchID"], (string)Sent("API.AddModifyDomainSwitchValue")["@SwitchValue"]));

            Answer("API.AddModifyDomainSwitchSequence", Scalar("SEQUENCED"));
            // The new switch order is one comma list of switch ids, passed through unchanged.
            Assert.Equal("SEQUENCED", await dal.AddModifyDomainSwitchSequence("u1", new ClsDomainSwitchSequence { Ref_Category_ID = 3, Ref_Switch_ID = 30, SwitchSequence = "30,31" }));
            Assert.Equal("30,31", Sent("API.AddModifyDomainSwitchSequence")["@SwitchSequence"]);

            Answer("API.AddModifyDomainSettings", Scalar("SETTINGSSAVED"));
            // Switch ids and their values travel as two parallel strings, ids joined by commas and
            // values by a pipe, and both are passed as given.
            Assert.Equal("SETTINGSSAVED", await dal.AddModifyDomainSettings("u1", new ClsDomainSwitchValues { Ref_Domain_ID = 2, DomainSwitchIDs = "30,31", DomainSwitchValues = "Dark|On" }));
            Assert.Equal("Dark|On", Sent("API.AddModifyDomainSettings")["@DomainSwitchValues"]);

            Answer("API.ManageDomainSwitch", Scalar("DEACTIVATED"));
            // The switch id arrives as the string 30 and goes out as the long 30.
            Assert.Equal("DEACTIVATED", await dal.ManageDomainSwitch("u1", "30", "D"));
            Assert.Equal(30L, Sent("API.ManageDomainSwitch")["@SwitchID"]);
        }

        [Fact]
        public void ASettingIsReadByItsSwitchName()
        {
            Answer("API.GetDomainSettingsUsingSwitchName", Table("Switch_Options:nvarchar", new object[] { "500" }));
            // This read is synchronous and gives a list, and the one row's Switch_Options becomes
            // SwitchOptions.
            Assert.Equal("500", Assert.Single(dal.GetDomainSettingsUsingSwitchNameDA(2, "txtReportRowCount")).SwitchOptions);
            // The parameter name is matched with its trailing space, exactly as the method adds
            // it.
            Assert.Equal((2L, "txtReportRowCount"), ((long)Sent("API.GetDomainSettingsUsingSwitchName")["@Ref_Domain_ID"], (string)Sent("API.GetDomainSettingsUsingSwitchName")["@SwitchName "]));

            // A switch the domain has no value for gives no setting.
            Answer("API.GetDomainSettingsUsingSwitchName", Table("Switch_Options:nvarchar"));
            Assert.Empty(dal.GetDomainSettingsUsingSwitchNameDA(2, "txtUnknown"));
        }

        [Fact]
        public async Task TheFileLocationIsRead()
        {
            Answer("API.GetFileLocation", FileLocation("NO", "10.0.0.5", "Z1"));
            // The location is read for domain 2 and the COURSE module, and the row's columns map
            // onto properties with the same names.
            var file = await dal.GetFileLocationDA(2, "COURSE");
            Assert.Equal(("https://files.example.com", "10.0.0.5", "Z1", "NO", "/var/files"), (file.DomainUrl, file.ServerIPAddess, file.HostedZoneID, file.CDNRequired, file.File_Location));
            Assert.Equal((2L, "COURSE"), ((long)Sent("API.GetFileLocation")["@Ref_Domain_ID"], (string)Sent("API.GetFileLocation")["@ModuleName"]));
        }

        /// <summary>
        /// Builds the one-row answer the file-location read expects. Only the CDN flag, the server
        /// address and the hosted zone vary. The domain URL, the file path and the other columns
        /// are fixed, which is why the test above can expect them.
        /// </summary>
        internal static StubResultSet FileLocation(string cdnRequired, string serverIp, string zone) =>
            Table("DomainUrl:nvarchar, Abbreviation:nvarchar, File_Location:nvarchar, SFTPRequired:nvarchar, ServerIPAddess:nvarchar, HostedZoneID:nvarchar, CDNRequired:nvarchar, ApplicationPath:nvarchar, VimeoAccessToken:nvarchar, ApiUrl:nvarchar",
                new object[] { "https://files.example.com", "RT", "/var/files", "NO", serverIp, zone, cdnRequired, "/app", "vimeo", "https://api.example.com" });

        [Fact]
        public async Task MenusPanelsAndWidgetsAreReadAndSaved()
        {
            Answer("API.GetUserMenuStructure", Table("Ref_MenuStructure_ID:bigint, Parent_ID:bigint, Display_Order:int, Display_Name:nvarchar, PageUrl:nvarchar, ImagePath:nvarchar", new object[] { 8L, 0L, 1, "Home", "/home", "home.png" }));
            // Display_Order becomes Sequence and Display_Name becomes Name, and the user code goes
            // out as @UserCode.
            var menu = Assert.Single(await dal.GetUserMenuStructure(2, "u1"));
            Assert.Equal((8L, 1, "Home", "/home"), (menu.Ref_MenuStructure_ID, menu.Sequence, menu.Name, menu.PageUrl));
            Assert.Equal("u1", Sent("API.GetUserMenuStructure")["@UserCode"]);

            Answer("API.AddModifyDomainPanelConfiguration", Table("Ref_Panel_ID:bigint, PanelIdentifier:nvarchar, PanelName:nvarchar, APIUrl:nvarchar, ChildAPIUrl:nvarchar, PanelSize:int, PanelSequence:nvarchar, ViewAfterLogin:bit, ACTIVE_FLAG:bit, Response:nvarchar",
                new object[] { 6L, "news", "News", "/news", "/news/item", 2, "1", true, true, "ADDED" }));
            var panel = Assert.Single(await dal.AddModifyDomainPanelConfiguration("u1", new ClsPanelConfiguration { DomainID = 2, PanelIdentifier = "news", PanelName = "News", PanelSize = 2, ViewAfterLogin = true }));
            Assert.Equal((6L, 2, "ADDED"), (panel.PanelID, panel.PanelSize, panel.Response));
            // PanelSize must be sent as an int: Assert.Equal compares the boxed value, so a long
            // would not equal 2.
            Assert.Equal(2, Sent("API.AddModifyDomainPanelConfiguration")["@PanelSize"]);

            Answer("API.AddModifyDomainAnalyticsWidget", Table("Ref_Analytics_ID:bigint, AnalyticsTab:nvarchar, WidgetType:nvarchar, WidgetIdentifier:nvarchar, WidgetName:nvarchar, WidgetAPIUrl:nvarchar, WidgetUI:nvarchar, WidgetInfo:nvarchar, WidgetSequence:nvarchar, ACTIVE_FLAG:bit, Response:nvarchar",
                new object[] { 7L, "Learning", "CHART", "w1", "Completions", "/w1", "bar", "info", "1", true, "ADDED" }));
            // Ref_Analytics_ID is read into AnalyticID.
            var widget = Assert.Single(await dal.AddModifyDomainAnalyticsWidget("u1", new ClsDomainAnalyticsWidget { DomainID = 2, AnalyticsTab = "Learning", WidgetName = "Completions", IsActive = true }));
            Assert.Equal((7L, "Completions", "ADDED"), (widget.AnalyticID, widget.WidgetName, widget.Response));
            Assert.Equal("Learning", Sent("API.AddModifyDomainAnalyticsWidget")["@AnalyticsTab"]);
        }

        [Theory]
        [InlineData(0L, 31L, "PACKAGEADDED")]
        [InlineData(31L, 31L, "PACKAGEUPDATED")]
        [InlineData(0L, 0L, "PACKAGEEXISTS")]
        public async Task APackageIsSavedWithItsModulesInOneBatch(long packageID, long returned, string expected)
        {
            // The answered id decides the result. packageID 0 with 31 answered gives PACKAGEADDED,
            // 31 with 31 gives PACKAGEUPDATED, and an answer of 0 gives PACKAGEEXISTS.
            Answer("API.AddModifyDomainPackage", Scalar(returned, "bigint"));
            Db.SetAnswer("batch", null);
            var package = new ClsDomainPackageList
            {
                domainID = 2, packageID = packageID, packageName = "Gold", packageType = "PAID", totalCost = 12.50m, validityInDays = 30, active_Flag = true,
                packageModule = new List<ClsDomainPackageModuleList>
                {
                    new ClsDomainPackageModuleList { ModuleType = "COURSE", moduleID = 4, moduleValue = "Fire%20Safety%20O'Neil", noOfTimeAccess = 2, validityInDays = 30 },
                    new ClsDomainPackageModuleList { ModuleType = "LIBRARY", moduleID = 5, moduleValue = "all", noOfTimeAccess = 0, validityInDays = 10 },
                }
            };
            Assert.Equal(expected, await dal.AddModifyDomainPackage("u1", package));
            // TotalCost 12.50m goes out as the string 12.50 with both decimals kept, and the
            // validity days go out as a short.
            Assert.Equal(("Gold", "12.50", (short)30), ((string)Sent("API.AddModifyDomainPackage")["@PackageName"], (string)Sent("API.AddModifyDomainPackage")["@TotalCost"], (short)Sent("API.AddModifyDomainPackage")["@ValidityInDays"]));
            // Only batch calls are kept. Both modules travel in one batch, each as its own EXEC
            // carrying the id the save answered, 31, even when packageID on the request was 0.
            var batches = Db.Calls.Where(c => c.IsBatch).Select(c => c.Text).ToList();
            // When the save answers 0, no batch is sent, so no module is saved.
            if (returned == 0)
            {
                Assert.Empty(batches);
                return;
            }
            // The module values are URL-decoded and their quotes doubled inside the literals.
            Assert.Equal("  EXEC [API].[AddModifyPackageModule] 31,'COURSE',4,'Fire Safety O''Neil',2,30,'u1'  EXEC [API].[AddModifyPackageModule] 31,'LIBRARY',5,'all',0,10,'u1'", Assert.Single(batches));
        }

        [Fact]
        public async Task PackagesAreListedWithTheirModulesAndManaged()
        {
            // The second result set is matched to packages by Ref_Package_ID. The one module row
            // therefore joins Gold, package 31, and Free, package 32, keeps an empty list.
            Answer("API.GetDomainPackageList",
                Table("Ref_Package_ID:bigint, Name:nvarchar, PackageType:nvarchar, Description:nvarchar, TotalCost:decimal, MaxDiscountInAmount:decimal, ThumbnailImageUrl:nvarchar, ValidityInDays:int, AssignmentCount:int, ACTIVE_FLAG:bit",
                    new object[] { 31L, "Gold", "PAID", "All access", 12.5m, 2m, "gold.png", 30, 4, true }, new object[] { 32L, "Free", "FREE", "", 0m, 0m, null, 0, 0, true }),
                Table("Ref_Package_ID:bigint, ModuleType:nvarchar, Ref_Module_ID:bigint, ModuleName:nvarchar, ModuleValue:nvarchar, NoOfTimeAccess:int, ValidityInDays:int",
                    new object[] { 31L, "COURSE", 4L, "Courses", "all", 2, 30 }));
            var packages = await dal.GetDomainPackageList(2);
            // TotalCost comes back as a decimal and AssignmentCount as an int.
            Assert.Equal((12.5m, 4), (packages[0].totalCost, packages[0].assignmentCount));
            Assert.Equal("Courses", Assert.Single(packages[0].packageModule).moduleName);
            Assert.Empty(packages[1].packageModule);
            Assert.Equal(2L, Sent("API.GetDomainPackageList")["@DomainID"]);

            // Managing reads the Package column into packageIDs.
            Answer("API.ManageDomainPackage", Table("Package:nvarchar, Response:nvarchar", new object[] { "Gold", "DEACTIVATED" }));
            var managed = Assert.Single(await dal.ManageDomainPackage("u1", new ClsManagePackage { domainID = 2, packageIDs = "31", Action = "D" }));
            Assert.Equal(("Gold", "DEACTIVATED"), (managed.packageIDs, managed.Response));
        }

        [Fact]
        public async Task LanguagesAreListedForSeveralDomainsOrOne()
        {
            // A null DefaultLanguage stays null in the bool? property and does not become false.
            Answer("dbo.GetLanguagesWRTMultipleDomains", Table("Ref_Language_ID:bigint, Language_Name:nvarchar, DefaultLanguage:bit, Subscribers:int", new object[] { 1L, "English", true, 40 }, new object[] { 2L, "Hindi", null, 3 }));
            // The string overload takes a comma list of domains and passes IsGlobal as given.
            var languages = await dal.GetLanguageByDomain("1,2", true);
            Assert.Equal(new bool?[] { true, null }, languages.Select(l => l.DefaultLanguage));
            Assert.Equal(("1,2", true), ((string)Sent("dbo.GetLanguagesWRTMultipleDomains")["@RefDomainID"], (bool)Sent("dbo.GetLanguagesWRTMultipleDomains")["@IsGlobal"]));

            Answer("USP_GetLanguageDomains", Table("Ref_Language_ID:bigint, Language_Name:nvarchar, Subscribers:int", new object[] { 1L, "English", 40 }));
            // The long overload calls a different procedure and, given no IsGlobal argument, sends
            // false.
            Assert.Equal(("English", 40), (await dal.GetLanguageByDomain(2L)).Select(l => (l.Language_Name, l.Subscribers)).Single());
            Assert.Equal((2L, false), ((long)Sent("USP_GetLanguageDomains")["@RefDomainID"], (bool)Sent("USP_GetLanguageDomains")["@IsGlobal"]));
        }

        [Fact]
        public async Task ThemesAreSavedAndListed()
        {
            Answer("API.AddModifyDomainTheme", Scalar("THEMEADDED"));
            // The procedure's string is returned, and the colour goes out as @PrimaryColor.
            Assert.Equal("THEMEADDED", await dal.AddModifyDomainTheme("u1", new ClsDomainThemes { domainID = 2, themeName = "Dark", primaryColor = "#000", active_Flag = true }));
            Assert.Equal("#000", Sent("API.AddModifyDomainTheme")["@PrimaryColor"]);

            Answer("API.GetDomainThemeList", Table("Ref_Theme_ID:bigint, ThemeName:nvarchar, ThemeType:nvarchar, ThemeUrl:nvarchar, PrimaryColor:nvarchar, SecondaryColor:nvarchar, ThemeThumbnail:nvarchar, Description:nvarchar, ACTIVE_FLAG:bit",
                new object[] { 4L, "Dark", "WEB", "/dark.css", "#000", "#fff", "dark.png", "Night", true }));
            // The arguments are user code, domain id, theme name and theme type, and the type goes
            // out as @ThemeType.
            var theme = Assert.Single(await dal.GetDomainThemeList("u1", 2, "Dark", "WEB"));
            Assert.Equal((4L, "#fff", true), (theme.themeID, theme.secondaryColor, theme.active_Flag));
            Assert.Equal("WEB", Sent("API.GetDomainThemeList")["@ThemeType"]);
        }

        [Fact]
        public async Task AppRevisionsAreListedAndReleased()
        {
            var submitted = new DateTime(2025, 3, 1, 10, 0, 0);
            Answer("API.GetAppRevisionList", Table("AppBundleID:nvarchar, PlatformName:nvarchar, Major_Revision:int, Minor_Revision:int, Patch_Revision:int, PromptToUser:bit, IsUpdateRequired:bit, ReleaseNote:nvarchar, RevisionSubmissionDate:datetime",
                new object[] { "com.galravia", "Android", 2, 1, 0, true, false, "Fixes", submitted }));
            // PlatformName is read into PlatFormName, and the datetime column comes back as a
            // DateTime equal to the answered one.
            var revision = Assert.Single(await dal.GetAppRevisionList(2));
            Assert.Equal(("Android", 2, 1, submitted), (revision.PlatFormName, revision.MajorRevision, revision.MinorRevision, revision.RevisionSubmissionDate));

            Answer("API.ReleaseNewAppRevision", Scalar("RELEASED"));
            // AddNewAppRevision calls the release procedure, sending MinorRevision as an int and
            // the submission date as a DateTime.
            Assert.Equal("RELEASED", await dal.AddNewAppRevision(new ClsAppRevision { Ref_Domain_ID = 2, AppBundleID = "com.galravia", MajorRevision = 2, MinorRevision = 2, RevisionSubmissionDate = submitted }));
            Assert.Equal((2, submitted), ((int)Sent("API.ReleaseNewAppRevision")["@MinorRevision"], (DateTime)Sent("API.ReleaseNewAppRevision")["@RevisionSubmissionDate"]));
        }

        [Fact]
        public async Task ModulesAndPagesAreListedAndSaved()
        {
            Answer("API.GetDomainModules", Table("Ref_Module_ID:bigint, ModuleName:nvarchar", new object[] { 4L, "Courses" }));
            // The overload taking a long domain id and a user code reads one domain's modules.
            Assert.Equal((4L, "Courses"), (await dal.GetDomainModules(2L, "u1")).Select(m => (m.moduleID, m.moduleName)).Single());

            Answer("API.GetModulesWRTMultipleDomains", Table("Ref_Module_ID:bigint, ModuleName:nvarchar", new object[] { 5L, "Library" }));
            // The string overload reads modules for a comma list of domains, sent as one string
            // under @Ref_Domain_ID.
            Assert.Equal("Library", Assert.Single(await dal.GetDomainModules("1,2")).moduleName);
            Assert.Equal("1,2", Sent("API.GetModulesWRTMultipleDomains")["@Ref_Domain_ID"]);

            // The parent domain's objects are asked for; the list handed back stays empty.
            Answer("API.GetParentDomainLIObjectList", Table("Ref_Object_ID:bigint", new object[] { 1L }));
            Assert.Empty(await dal.GetParentDomainLIObjectList(2));
            Assert.Equal(2L, Sent("API.GetParentDomainLIObjectList")["@Ref_Domain_ID"]);

            Answer("USP_GetPageByModule", Table("PageID:bigint, PageName:nvarchar, ModuleID:nvarchar", new object[] { 70L, "Catalogue", "4" }));
            // ModuleID stays a string on the returned page.
            Assert.Equal((70L, "Catalogue", "4"), (await dal.GetPageByModules("4")).Select(p => (p.PageID, p.PageName, p.ModuleID)).Single());

            Answer("PageByModuleCRUD", Scalar("PAGEADDED"));
            // ModuleID is the string 4 on the request and goes out as the long 4.
            Assert.Equal("PAGEADDED", await dal.PageModuleCRUD(new ClsPageModules { ModuleID = "4", PageName = "Catalogue", CREATED_BY = 1 }));
            Assert.Equal((4L, "Catalogue"), ((long)Sent("PageByModuleCRUD")["@ModuleID"], (string)Sent("PageByModuleCRUD")["@PageName"]));

            // A failed save answers the error's message instead of throwing.
            Db.SetAnswer("PageByModuleCRUD", null);
            // The check only needs the procedure's name to appear somewhere in the returned
            // message.
            Assert.Contains("PageByModuleCRUD", await dal.PageModuleCRUD(new ClsPageModules { ModuleID = "4", PageName = "x" }));
        }
    }
}
