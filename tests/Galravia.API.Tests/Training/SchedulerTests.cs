/*
 * Tests the scheduler data access layer against queued procedure answers. One procedure supplies
 * the lookup data as seven result sets. A second procedure runs the whole scheduler life cycle,
 * selected by a @Task code, and a third stores and deletes condition templates. Each step checks
 * the mapped result together with the parameters of the latest call.
 */
using Galravia.API.DataAccessLayer.Admin.Scheduler;
using Galravia.API.Entity.Admin.Scheduler;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Communication schedulers: lookup data, schedulers and their condition templates.
    /// </summary>
    public class SchedulerTests
    {
        private readonly SchedulerDataAccessLayer dal = Create<SchedulerDataAccessLayer>();

        private const string Manage = "Scheduler.USP_ManageScheduler";

        [Fact]
        public async Task LookupDataComesFromSevenResultSetsAndNothingElse()
        {
            // The seven sets come in fixed order: frequencies, parameters, reference points,
            // events, modes, templates and activities.
            var sets = new[]
            {
                One("Identifier, Name", ("Identifier", "DAILY")), One("ScheduleParameterCode:uniqueidentifier, Name"), One("ReferencePoint_Code:uniqueidentifier, Name"),
                One("Event_Code:uniqueidentifier, Identifier", ("Identifier", "ENROL")), One("Mode_Code:uniqueidentifier, Name", ("Name", "Email")),
                One("Event_Code:uniqueidentifier, Mode_Code:uniqueidentifier, Template_Code:uniqueidentifier, Identifier", ("Template_Code", G(9))),
                One("Activity_Code:uniqueidentifier, Module_Name, Activity_Name", ("Activity_Name", "Completed")),
            };
            Answer("Scheduler.USP_GetRequiredData", sets);
            var data = await dal.GetRequiredData(3);
            Assert.Equal(("DAILY", "ENROL", "Email", G(9), "Completed"), (Assert.Single(data.frequencies).identifier, Assert.Single(data.events).identifier, Assert.Single(data.modes).name, Assert.Single(data.templates).code, Assert.Single(data.activities).name));
            // The parameter row fills no code, and the test expects that code to read as G(1).
            Assert.Equal(G(1), Assert.Single(data.parameters).code);
            Assert.Single(data.referencePoints);
            Assert.Equal(3L, Sent("Scheduler.USP_GetRequiredData")["@Ref_Domain_ID"]);

            // With the seventh set dropped, frequencies comes back null even though its own set is
            // still first, so a short answer is not mapped piecemeal.
            Answer("Scheduler.USP_GetRequiredData", sets.Take(6).ToArray());
            Assert.Null((await dal.GetRequiredData(3)).frequencies);
        }

        [Fact]
        public async Task SchedulersAreAddedUpdatedListedReadSwitchedAndDeleted()
        {
            var scheduler = new SchedulerParameter { identifier = "REMIND", name = "Reminder", eventCode = G(2), frequency = "DAILY", schedules = "09:00", isActive = true, schedulerCode = G(5) };
            Answer(Manage, Table("Code:nvarchar", new object[] { "ADDED" }));
            Assert.Equal("ADDED", await dal.AddScheduler(3, "admin", scheduler));
            // Insert sends @Task "I", forwards the identifier, event code and schedule, and sends
            // the caller as @ActionBy.
            Assert.Equal(("I", "REMIND", G(2), "09:00", "admin"), (Sent(Manage)["@Task"], Sent(Manage)["@Identifier"], Sent(Manage)["@EventCode"], Sent(Manage)["@Schedule"], Sent(Manage)["@ActionBy"]));
            // On insert @SchedulerCode is left out of the parameters altogether, rather than being
            // sent as DBNull.
            Assert.False(Sent(Manage).ContainsKey("@SchedulerCode"));

            Answer(Manage, Table("Code:int", new object[] { 1 }));
            // The procedure answers an int Code of 1, and the method returns it as the string "1".
            Assert.Equal("1", await dal.UpdateScheduler(3, "admin", scheduler));
            Assert.Equal(("U", G(5)), (Sent(Manage)["@Task"], Sent(Manage)["@SchedulerCode"]));

            Answer(Manage, One("SchedulerCode:uniqueidentifier, Identifier, Name, Description, IsActive:bit", ("Name", "Reminder")));
            var listed = Assert.Single(await dal.GetSchedulers(3));
            Assert.Equal((G(1), "Reminder"), (listed.schedulerCode, listed.name));
            // Listing uses the task code "SA".
            Assert.Equal("SA", Sent(Manage)["@Task"]);

            const string template = "ScheduleCommunicationTemplateModeMappingCode:uniqueidentifier, Identifier, Module_Name, Activity, BasedOn, ComparisionType, Value, To, CC, BCC";
            // Reading takes two sets, the scheduler row and then its condition templates, and each
            // template's To column becomes the to property.
            Answer(Manage, One("SchedulerCode:uniqueidentifier, Identifier, Name, Description, IsActive:bit, EventCode:uniqueidentifier, Frequency, Schedule, AudienceCodes, ObjectType, ObjectID", ("Schedule", "09:00")),
                Many(template, Fill(template, ("To", "a@x")), Fill(template, ("To", "b@x"))));
            var read = await dal.GetSchedulerData(3, G(5));
            Assert.Equal("09:00", read.schedules);
            Assert.Equal(new[] { "a@x", "b@x" }, read.schedulerTemplates.Select(t => t.to));
            Assert.Equal(("S", G(5)), (Sent(Manage)["@Task"], Sent(Manage)["@SchedulerCode"]));

            // The three switches share one shape: each takes an array of codes, sent comma-joined
            // as @SchedulerCodes (["a","b"] becomes "a,b") under its own task code.
            foreach (var (task, run) in new (string, Func<string[], Task<string>>)[] { ("ACTIVATE", c => dal.ActivateScheduler(3, "admin", c)), ("DE-ACTIVATE", c => dal.DeActivateScheduler(3, "admin", c)), ("D", c => dal.DeleteScheduler(3, "admin", c)) })
            {
                Answer(Manage, Table("Code:nvarchar", new object[] { task + "D" }));
                Assert.Equal(task + "D", await run(new[] { "a", "b" }));
                Assert.Equal((task, "a,b"), (Sent(Manage)["@Task"], Sent(Manage)["@SchedulerCodes"]));
            }
        }

        [Fact]
        public async Task AConditionTemplateIsAddedAndDeleted()
        {
            // No result sets are queued, since only the parameters sent are checked for these
            // calls.
            Answer("Scheduler.USP_ManageSchedulerConditions");
            await dal.AddSchedulerCondition(3, "admin", new SchedulerTemplateParameter { schedulerCode = G(5), modeCode = G(6), templateCode = G(7), to = "a@x", isConditionBased = true, comparisionType = "BETWEEN", fromValue = 2, toValue = 5 });
            var sent = Sent("Scheduler.USP_ManageSchedulerConditions");
            // @ConitionBased keeps its spelling, and the BETWEEN bounds 2 and 5 are forwarded as
            // ints.
            Assert.Equal(("I", G(7), true, "BETWEEN", 2, 5), (sent["@Task"], sent["@TemplateCode"], sent["@ConitionBased"], sent["@ComparisionType"], sent["@FromValue"], sent["@ToValue"]));

            Answer("Scheduler.USP_ManageSchedulerConditions");
            await dal.DeleteSchedulerTemplate(3, "admin", G(8));
            sent = Sent("Scheduler.USP_ManageSchedulerConditions");
            // Delete sends @Task "D", the mapping code, and the domain as the long 3L.
            Assert.Equal(("D", G(8), 3L), (sent["@Task"], sent["@ScheduleCommunicationTemplateModeMappingCode"], sent["@Ref_Domain_ID"]));
        }
    }
}
