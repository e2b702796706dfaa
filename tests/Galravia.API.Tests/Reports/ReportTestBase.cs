using System.Data;
using Galravia.API.DataAccessLayer.Admin.Report;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Reports
{
    /// <summary>
    /// The Admin report class as the start builds it, a domain row limit of 100 (both the report
    /// switch and the domain setting) and a report queue that answers "QUEUED".
    /// </summary>
    public abstract class ReportTestBase
    {
        protected readonly ReportDataAccessLayer dal = Create<ReportDataAccessLayer>();
        protected const long Domain = 5;

        protected ReportTestBase()
        {
            Limit(100);
            Set("API.AddModifyReportRequest", Table("Result:nvarchar", new object[] { "QUEUED" }));
        }

        /// <summary>Answers the procedure without forgetting earlier calls.</summary>
        protected static void Set(string procedure, params StubResultSet[] sets) => Db.SetAnswer(procedure, new StubAnswer { ResultSets = sets.ToList() });

        /// <summary>The domain's txtReportRowCount, as the switch value and as the domain setting.</summary>
        protected static void Limit(long rows)
        {
            Set("dbo.GetDomainSwitchValue", Table("Value:nvarchar", new object[] { rows.ToString() }));
            Set("API.GetDomainSettingsUsingSwitchName", Table("Switch_Options:nvarchar", new object[] { rows.ToString() }));
        }

        /// <summary>One plain row: [{"User_Name":"Asha","Score":90}].</summary>
        protected static StubResultSet Flat() => Table("User_Name:nvarchar, Score:int", new object[] { "Asha", 90 });

        /// <summary>Users, their master data and their detail rows, as the flattening helpers read them.</summary>
        protected static StubResultSet[] Users() => new[]
        {
            Table("Ref_User_ID:bigint, User_Name:nvarchar", new object[] { 1L, "Asha" }),
            Table("Ref_User_ID:bigint, Value:nvarchar, MasterName:nvarchar", new object[] { 1L, "North", "Region" }),
            Table("Ref_User_ID:bigint, Score:int", new object[] { 1L, 90 }),
        };

        /// <summary>A summary table and its detail table, as JoinReportDataTable reads them.</summary>
        protected static StubResultSet[] Pair() => new[]
        {
            Table("Ref_User_ID:bigint, User_Name:nvarchar", new object[] { 1L, "Asha" }),
            Table("Ref_User_ID:bigint, Course:nvarchar", new object[] { 1L, "Safety" }),
        };

        /// <summary>The procedure named in the filters of the last queued report request.</summary>
        protected static string QueuedProc() => (string)JObject.Parse((string)Sent("API.AddModifyReportRequest")["@ReportFilters"])["procName"];

        protected static void IsFlat(string json) => Assert.Equal(("Asha", 90), ((string)JArray.Parse(json)[0]["User_Name"], (int)JArray.Parse(json)[0]["Score"]));

        protected static void IsFlattened(string json)
        {
            JObject row = (JObject)Assert.Single(JArray.Parse(json));
            Assert.Equal(new[] { "User_Name", "Region", "Score" }, row.Properties().Select(p => p.Name));
            Assert.Equal(("Asha", "North", "90"), ((string)row["User_Name"], (string)row["Region"], (string)row["Score"]));
        }

        protected static void IsJoined(string json)
        {
            JObject row = (JObject)Assert.Single(JArray.Parse(json));
            Assert.Equal(new[] { "Course", "User_Name" }, row.Properties().Select(p => p.Name));
            Assert.Equal(("Safety", "Asha"), ((string)row["Course"], (string)row["User_Name"]));
        }

        /// <summary>Runs an inline report whose procedure answers with the given sets, earlier calls forgotten; checks the domain sent.</summary>
        protected static async Task<string> Run(string procedure, Func<Task<string>> report, params StubResultSet[] sets)
        {
            Set(procedure, sets);
            Db.ClearCalls();
            string result = await report();
            Assert.Equal(Domain, Sent(procedure)["@Ref_Domain_ID"]);
            return result;
        }

        /// <summary>The given sets as an in-memory DataSet, typed as the stand-in would type them.</summary>
        protected static DataSet Mem(params StubResultSet[] sets)
        {
            DataSet ds = new DataSet();
            foreach (StubResultSet set in sets)
            {
                DataTable table = ds.Tables.Add();
                foreach (StubColumn c in set.Columns)
                    table.Columns.Add(c.Name, c.Type switch { "bigint" => typeof(long), "int" => typeof(int), "bit" => typeof(bool), _ => typeof(string) });
                foreach (object[] row in set.Rows)
                    table.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            }
            return ds;
        }

        /// <summary>Enquiry answer rows of one user and enquiry: (question, first answer, variant).</summary>
        protected static StubResultSet Inquiry(params (string question, string answer, int variant)[] rows) =>
            Table("Ref_User_ID:bigint, EnquiryNumber:nvarchar, Form Name:nvarchar, Form Question Type:nvarchar, Status:nvarchar, Form Question:nvarchar, Form Answer 1:nvarchar, Form Answer 2:nvarchar, VariantNo:int",
                rows.Select(r => new object[] { 1L, "E1", "Intake", "Text", "Open", r.question, r.answer, "", r.variant }).ToArray());

        /// <summary>One user's attempt at one question with the given options: the five sets of a question attempt report.</summary>
        protected static StubResultSet[] Attempts(string questionType, params (string option, string correct)[] options) => new[]
        {
            Table("Ref_User_ID:bigint, User_Name:nvarchar", new object[] { 1L, "Asha" }),
            Table("Ref_User_ID:bigint, Value:nvarchar, MasterName:nvarchar", new object[] { 1L, "North", "Region" }),
            Table("Ref_User_ID:bigint, Ref_Assesment_ID:bigint, Assessment Attempt:int, Score:int", new object[] { 1L, 7L, 1, 80 }),
            Table("Ref_User_ID:bigint, Ref_Assesment_ID:bigint, Ref_QuestionBank_ID:bigint, AssesmentAttempt:int, Ref_UserAssAttLog_ID:bigint, Question:nvarchar", new object[] { 1L, 7L, 30L, 1, 40L, "Pick" }),
            Table("Ref_QuestionBank_ID:bigint, Ref_UserAssAttLog_ID:bigint, AssessmentQuestionType:nvarchar, QuestionOption:nvarchar, IsCorrect:nvarchar",
                options.Select(o => new object[] { 30L, 40L, questionType, o.option, o.correct }).ToArray()),
        };
    }
}
