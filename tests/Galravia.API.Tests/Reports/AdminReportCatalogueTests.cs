/*
 * Covers the admin report catalogue procedures, report queuing, the domain row limit and the
 * in-memory helpers that reshape DataSets and DataTables. The catalogue calls map seeded rows to
 * typed objects or JSON and pass their arguments as named parameters. The row limit is read from a
 * domain switch and falls back to 10000. The shaping helpers run with no database, on DataSets
 * built by Mem, and the tests pin their exact output: column order, the "-" used for empty values,
 * answer pivoting, and the tab-separated UTF-16 CSV.
 */
using System.Collections;
using System.Data;
using System.Text;
using Galravia.API.Entity.Admin.Report;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Reports
{
    /// <summary>Admin reports: catalogue, queue, row limit and the in-memory shaping helpers.</summary>
    public class AdminReportCatalogueTests : ReportTestBase
    {
        [Fact]
        public async Task TheCatalogueListsReportsHeadersFiltersMastersAndMenusAndSavesFilters()
        {
            // The report list maps its columns, HideColumns included, onto typed list entries.
            Set("API.GetReportList", Table("ModuleCode:nvarchar, ReportName:nvarchar, ReportType:nvarchar, ReportView:nvarchar, GraphBasedOn:nvarchar, GroupingBasedOn:nvarchar, AggregateColumns:nvarchar, HideColumns:nvarchar",
                new object[] { "ELEARN", "CourseIndividualReport", "Individual", "Grid", null, null, null, "Ref_User_ID" }));
            var list = Assert.Single(await dal.GetReportList("u1", Domain, "ELEARN", "Individual"));
            Assert.Equal(("CourseIndividualReport", "Ref_User_ID"), (list.ReportName, list.HideColumns));
            Assert.Equal("ELEARN", Sent("API.GetReportList")["@ModuleCode"]);

            Set("API.GetReportHeader", Table("ColumnName:nvarchar, SystemColumnName:nvarchar", new object[] { "User name", "User_Name" }));
            // The header maps each display name to its SystemColumnName.
            Assert.Equal("User_Name", Assert.Single(await dal.GetReportHeader("u1", Domain, "ELEARN", "CourseIndividualReport")).SystemColumnName);
            Assert.Equal("CourseIndividualReport", Sent("API.GetReportHeader")["@ReportName"]);

            // The filter procedure returns two result sets, the filters followed by the reports
            // they link to.
            Set("API.GetReportFilter",
                Table("FilterID:bigint, FilterType:nvarchar, FilterName:nvarchar, FilterKey:nvarchar, FilterValue:nvarchar, FilterApiUrl:nvarchar, FilterParameter:nvarchar, FilterUseBy:nvarchar, Instructions:nvarchar, Placeholder:nvarchar, Dependency:nvarchar, Sequence:int, ServerName:nvarchar, ReportApiUrl:nvarchar, StoredProcedure:nvarchar",
                    new object[] { 3L, "DropDown", "Status", "UserCourseStatus", null, "/api/status", null, null, null, null, null, 1, null, "/api/report", "[API].[UserCourseIndividualReport]" }),
                Table("ReportName:nvarchar, ReportApiUrl:nvarchar, OnClickColumn:nvarchar, RequestColumn:nvarchar, Sequence:int", new object[] { "Detail", "/api/detail", "User_Name", "Ref_User_ID", 1 }));
            var filter = Assert.Single(await dal.GetReportFilter("u1", Domain, "ELEARN", "CourseIndividualReport"));
            // The linked report row is attached to the filter's LinkReports, so one filter carries
            // its drill-down reports.
            Assert.Equal((3L, "UserCourseStatus", "Detail"), (filter.FilterID, filter.FilterKey, Assert.Single(filter.LinkReports).ReportName));

            Set("API.AddModifyReportFilters", Table("Ref_ReportFilter_ID:bigint, ModuleCode:nvarchar, ReportName:nvarchar, FilterName:nvarchar, ReportFilters:nvarchar, IsDefault:bit, RequestType:nvarchar",
                new object[] { 9L, "ELEARN", "CourseIndividualReport", "Mine", "{\"a\":1}", true, "ADD" }));
            // ModuleName in the filter object comes back as ModuleName on the saved row, which the
            // procedure returns as ModuleCode.
            var saved = Assert.Single(await dal.AddModifyReportFilters("u1", new ClsUserReportFilters { DomainID = Domain, ModuleName = "ELEARN", FilterName = "Mine", ReportFilters = "{\"a\":1}", IsDefault = true, RequestType = "ADD" }));
            Assert.Equal((9L, "ELEARN", true), (saved.ReportFilterID, saved.ModuleName, saved.IsDefault));
            // The IsDefault bool reaches @IsDefault as a boolean true, not as a string.
            Assert.Equal(true, Sent("API.AddModifyReportFilters")["@IsDefault"]);

            Set("API.GetUserMasterDataForReports",
                Table("Ref_UserMaster_ID:bigint, Name:nvarchar, TypeOfView:nvarchar, HasParent:bit", new object[] { 2L, "Region", "List", false }),
                Table("Ref_UserMaster_ID:bigint, Name:nvarchar, Ref_UserMasterData_ID:bigint, MasterDataName:nvarchar, ParentMasters:nvarchar, ParentID:nvarchar", new object[] { 2L, "Region", 20L, "North", null, null }));
            // With a master name, the single master gets its data rows in FilterCol.
            var master = Assert.Single(await dal.GetUserMasterDataForReports("u1", Domain, "Region"));
            Assert.Equal(("Region", "North"), (master.KeyName, Assert.Single(master.FilterCol).MasterDataName));
            // The answer is reseeded with two masters and data for each, to check how rows are
            // grouped when no master is named.
            Set("API.GetUserMasterDataForReports",
                Table("Ref_UserMaster_ID:bigint, Name:nvarchar, TypeOfView:nvarchar, HasParent:bit", new object[] { 2L, "Region", "List", false }, new object[] { 3L, "Grade", "List", false }),
                Table("Ref_UserMaster_ID:bigint, Name:nvarchar, Ref_UserMasterData_ID:bigint, MasterDataName:nvarchar, ParentMasters:nvarchar, ParentID:nvarchar", new object[] { 2L, "Region", 20L, "North", null, null }, new object[] { 3L, "Grade", 30L, "G1", null, null }));
            // With an empty master name every master is returned, and each FilterCol holds only
            // the data rows whose Ref_UserMaster_ID matches its master.
            Assert.Equal(new[] { "North", "G1" }, (await dal.GetUserMasterDataForReports("u1", Domain, "")).Select(m => Assert.Single(m.FilterCol).MasterDataName));

            Set("API.GetLeftMenuReport", Table("ReportName:nvarchar, MenuName:nvarchar", new object[] { "CourseIndividualReport", "Courses" }));
            // The left menu comes back as a JSON array, and the filter's ReportType is passed as
            // @ReportType.
            Assert.Equal("Courses", (string)JArray.Parse(await dal.GetLeftMenuReport("u1", new ClsCommonReportFilters { DomainID = Domain, ReportType = "Individual" }))[0]["MenuName"]);
            Assert.Equal("Individual", Sent("API.GetLeftMenuReport")["@ReportType"]);
        }

        [Fact]
        public async Task ReportRequestsAreQueuedAndTheQueuesListed()
        {
            var filters = new ClsCommonReportFilters { DomainID = Domain, ReportName = "CourseIndividualReport", ReportFilters = "{}", SearchBy = "Name", SearchValue = "Asha", OccursAt = "09:00" };
            // Sending a report request queues it and returns "QUEUED".
            Assert.Equal("QUEUED", await dal.SendReportRequest("u1", "ELEARN", filters));
            var sent = Sent("API.AddModifyReportRequest");
            // SearchBy is sent as @RequestFilter, SearchValue as @RequestFilterValue and OccursAt
            // as @Occurs_At, next to the module name.
            Assert.Equal(("ELEARN", "Name", "Asha", "09:00"), (sent["@ModuleName"], sent["@RequestFilter"], sent["@RequestFilterValue"], sent["@Occurs_At"]));

            Set("API.GetDomainPendingReportQueue", Table("ReportName:nvarchar, QueueStatus:nvarchar", new object[] { "CourseIndividualReport", "PENDING" }));
            // The pending queue is returned as JSON filtered by status, module and report name.
            Assert.Equal("PENDING", (string)JArray.Parse(await dal.GetDomainPendingReportQueue("u1", Domain, "PENDING", "ELEARN", "CourseIndividualReport"))[0]["QueueStatus"]);
            Assert.Equal("ELEARN", Sent("API.GetDomainPendingReportQueue")["@ModuleCode"]);

            Set("API.GetPendingUserQueue", Table("ReportName:nvarchar, QueueStatus:nvarchar", new object[] { "CourseIndividualReport", "DONE" }));
            Assert.Equal("DONE", (string)JArray.Parse(await dal.GetPendingUserQueue("u1", Domain, "DONE"))[0]["QueueStatus"]);
            // The user queue is scoped by the calling user's code, sent as @UserCode.
            Assert.Equal("u1", Sent("API.GetPendingUserQueue")["@UserCode"]);
        }

        [Fact]
        public async Task TheRowLimitIsTheDomainSwitchAndFallsBackTo10000()
        {
            // Limit writes the domain switch that the row count is read from.
            Limit(250);
            Assert.Equal(250, await dal.GetReportRowCount(Domain));
            Assert.Equal("txtReportRowCount", Sent("dbo.GetDomainSwitchValue")["@Label_Control_Name"]);
            // The same switch read directly returns the raw string "250".
            Assert.Equal("250", await dal.GetDomainSwitchValue(Domain, "txtReportRowCount"));

            // An empty switch value cannot be used as a count, so the row limit falls back to
            // 10000.
            Set("dbo.GetDomainSwitchValue", Table("Value:nvarchar", new object[] { "" }));
            Assert.Equal(10000, await dal.GetReportRowCount(Domain));
            // No answer at all from the switch procedure also gives 10000.
            Db.SetAnswer("dbo.GetDomainSwitchValue", null);
            Assert.Equal(10000, await dal.GetReportRowCount(Domain));
        }

        [Fact]
        public async Task TheShapingHelpersFlattenJoinPivotAndWriteJsonAndCsv()
        {
            DataSet users = Mem(Users());
            // AllReport, AllLIReport and AllReportDT each merge the Users() tables on Ref_User_ID
            // into the same per-user shape.
            IsFlattened(await dal.AllReport(users, "Ref_User_ID"));
            IsFlattened(await dal.AllLIReport(users, "Ref_User_ID"));
            IsFlattened(Newtonsoft.Json.JsonConvert.SerializeObject(dal.AllReportDT(users, "Ref_User_ID")));
            // JoinReportDataTable is synchronous here; the learner layer's version is awaited.
            IsJoined(dal.JoinReportDataTable(Mem(Pair())));

            // The second table's columns come first, then the first table's, and the shared
            // Ref_User_ID key is dropped.
            DataTable two = dal.TwoTableIntoOneTable(Mem(Table("Ref_User_ID:bigint, User_Name:nvarchar", new object[] { 1L, "Asha" }), Table("Ref_User_ID:bigint, Course:nvarchar, Note:nvarchar", new object[] { 1L, "Safety", "a\r\nb" })));
            // A CRLF inside a value becomes " | ", so "a\r\nb" turns into "a | b".
            Assert.Equal(new object[] { "Safety", "a | b", "Asha" }, two.Rows[0].ItemArray);

            DataTable staff = Mem(Table("ID:int, Name:nvarchar", new object[] { 1, "Asha" }, new object[] { 2, "Ravi" })).Tables[0];
            DataTable mails = Mem(Table("ID:int, Subject:nvarchar, Toemail:nvarchar", new object[] { 1, "NA", "a@x" })).Tables[0];
            // The join keeps only rows that match the predicate, so Ravi (ID 2), who has no mail,
            // drops out.
            DataTable joined = dal.JoinDataTables(staff, mails, (a, b) => (int)a["ID"] == (int)b["ID"]);
            Assert.Equal(new[] { "ID", "Name", "Subject" }, joined.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Only ID, Name and Subject remain, and Subject's "NA" comes back as "-".
            Assert.Equal(new object[] { 1, "Asha", "-" }, Assert.Single(joined.Rows.Cast<DataRow>()).ItemArray);
            DataTable scores = Mem(Table("ID:int, Score:int", new object[] { 1, null })).Tables[0];
            // A null Score becomes "-" in the joined row.
            Assert.Equal(new object[] { 1, "Asha", "-" }, dal.JoinDataTables(staff, scores, (a, b) => (int)a["ID"] == (int)b["ID"]).Rows[0].ItemArray);

            // A flat JSON object is split into an ArrayList whose index 0 holds the keys and index
            // 1 holds the values.
            ArrayList search = dal.SearchObjectIntoArrayList("{\"Name\":\"Asha\",\"Region\":\"\"}");
            Assert.Equal(new[] { "Name", "Region" }, search[0]);
            // The empty Region value becomes "-".
            Assert.Equal(new[] { "Asha", "-" }, search[1]);

            // Two answers to Q1 with variants 1 and 2 pivot into one row that has a column per
            // variant.
            DataTable answers = dal.AllInqReportData(Mem(Inquiry(("Q1", "a", 1), ("Q1", "b", 2))).Tables[0]);
            Assert.Equal(("a", "b"), (answers.Rows[0]["Answer 1 (Variant - 1)"], answers.Rows[0]["Answer 1 (Variant - 2)"]));
            Assert.Equal(1, answers.Rows.Count);

            // For a MULTIPLE question, the user's answers and their correctness flags are joined
            // with commas: ("B","1") and ("C","0") give "B,C" and "1,0".
            var attempt = JArray.Parse(dal.QuestionAttemptReport(Mem(Attempts("MULTIPLE", ("B", "1"), ("C", "0")))));
            Assert.Equal(("Asha", "North", "B,C", "1,0"), ((string)attempt[0]["User_Name"], (string)attempt[0]["Region"], (string)attempt[0]["User Selected Answer"], (string)attempt[0]["Correct Answer"]));

            // A unique file name in the temp folder keeps parallel runs from sharing a file; the
            // file is deleted after the check.
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".csv");
            DataTable csv = Mem(Table("Name:nvarchar, Note:nvarchar", new object[] { "Asha", "x, y" }, new object[] { "Ravi", "" })).Tables[0];
            Assert.True(dal.DataTableIntoCSV(csv, new ClsCommonReportFilters(), file));
            // The CSV is tab-separated and written as UTF-16, each line ends with a newline, a
            // value containing a comma is quoted, and an empty value becomes "-".
            Assert.Equal("Name\tNote" + Environment.NewLine + "Asha\t\"x, y\"" + Environment.NewLine + "Ravi\t-" + Environment.NewLine, File.ReadAllText(file, Encoding.Unicode));
            File.Delete(file);
        }
    }
}
