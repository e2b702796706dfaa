/*
 * Checks the competency data layer against a stubbed SQL Server. Saving sends one procedure call
 * per self-rated competency. Reading turns flat result rows into competencies, each holding its
 * proficiency levels. Rows come from Rows.One, so any column not named takes its type default,
 * which is why IsAgreed reads "True" below.
 */
using Galravia.API.DataAccessLayer.Competency;
using Galravia.API.Entity.Competency;
using SqlServerStub;
using static Galravia.API.Tests.Course.Rows;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Course
{
    public class LearnerCompetencyTests
    {
        private readonly CompetencyDataAccessLayer dal = Create<CompetencyDataAccessLayer>();

        /// <summary>
        /// Distinct fixed Guids let the expected competency order and the sent parameters be
        /// compared by value.
        /// </summary>
        private static readonly Guid C1 = new Guid("00000000-0000-0000-0000-0000000000c1"), C2 = new Guid("00000000-0000-0000-0000-0000000000c2"), P1 = new Guid("00000000-0000-0000-0000-0000000000a1");

        [Fact]
        public async Task RatingsAreSavedForSelfRatedCompetenciesAndListed()
        {
            Answer("API.AddModifyUserCompetencyProficiency", Scalar("SAVED"));
            var ratings = new ClsUserCompetencies
            {
                Ref_Domain_ID = 3, UCMM_Code = Code, Comments = "ok",
                Competencies = new() { new ClsUserCompetency { Competency_Code = C1, Self_Proficiency_Code = P1, IsAgreed = "True" }, new ClsUserCompetency { Competency_Code = C2 } },
            };
            Assert.Equal("SAVED", await dal.AddModifyUserCompetencyProficiency("u1", ratings));
            // Only C1 has a self proficiency, so exactly one call is expected. C2, which has none,
            // must produce no call, and the manager proficiency goes out as DBNull.
            var sent = Assert.Single(Db.Calls).Parameters;
            Assert.Equal((C1, P1, Code, "ok", "True", (object)DBNull.Value), ((Guid)sent["@CompetencyCode"], (Guid)sent["@SelfProficiencyCode"], (Guid)sent["@UCMMCode"], (string)sent["@Comments"], (string)sent["@IsAgreed"], sent["@ManagerProficiencyCode"]));

            const string columns = "Competency_Code:uniqueidentifier, Type_Code:uniqueidentifier, Color:nvarchar, Name:nvarchar, Self_Proficiency_Code:uniqueidentifier, Manager_Proficiency_Code:uniqueidentifier, Expected_Proficiency_Code:uniqueidentifier, Feedback:nvarchar, IsBreak:bigint, IsAgreed:bit, Is_Rejected:bit, TotalObjects:int, " +
                "Proficiency_Code:uniqueidentifier, Proficiency_Name:nvarchar, Definition:nvarchar, Image:nvarchar, Sequence:bigint, Comment:nvarchar, Is_User_Submit:bit, Is_Manager_Submit:bit, Is_Attempt_All_User:bit, Is_Attempt_All_Manager:bit, Is_Current_Role:bit, Is_Most_Suited_Role:bit, ManagerFeedback:nvarchar";
            var table = Table(columns);
            // C1 spans two rows and C2 one. The test expects one competency per code, in
            // first-seen order. IsBreak is 1 on each competency's first row and 0 on the row that
            // adds Expert to C1.
            table.Rows.Add(One(columns, ("Competency_Code", C1), ("IsBreak", 1L), ("Proficiency_Name", "Novice"), ("Self_Proficiency_Code", null), ("Comment", "keep going"), ("Is_Manager_Submit", false)).Rows[0]);
            table.Rows.Add(One(columns, ("Competency_Code", C1), ("IsBreak", 0L), ("Proficiency_Name", "Expert")).Rows[0]);
            table.Rows.Add(One(columns, ("Competency_Code", C2), ("IsBreak", 1L), ("Proficiency_Name", "Other")).Rows[0]);
            Db.SetAnswer("API.GetUserCompetencyProficiencyList", new StubAnswer().Add(table).Add(Table("Competency_Type_Code:uniqueidentifier, Competency_Type:nvarchar, color:nvarchar", new object[] { null, "Technical", "#f00" })));
            // Drops any earlier calls from the log, so the Sent lookup at the end finds the list
            // call's parameters.
            Db.ClearCalls();
            var list = await dal.GetUserCompetencyProficiencyList(3, "u1", Code);
            Assert.Equal(new[] { C1, C2 }, list.Competencies.Select(c => c.Competency_Code));
            Assert.Equal(new[] { "Novice", "Expert" }, list.Competencies[0].Proficiencies.Select(p => p.Name));
            // IsAgreed is a bit column defaulting to true and is expected back as the string
            // "True". The Self_Proficiency_Code set explicitly to null must stay null rather than
            // take a default.
            Assert.Equal(("True", (Guid?)null), (list.Competencies[0].IsAgreed, list.Competencies[0].Self_Proficiency_Code));
            // Comments and Is_Manager_Submit are expected from the first row's Comment and
            // Is_Manager_Submit. The type row's null code must map to a null Guid?.
            Assert.Equal(("keep going", false, "Technical", (Guid?)null), (list.Comments, list.Is_Manager_Submit, list.Competency_Types.Single().Type, list.Competency_Types[0].Competency_Type_Code));
            Assert.Equal(Code, Sent("API.GetUserCompetencyProficiencyList")["@UCMMCode"]);
        }
    }
}
