/*
 * One key and value string pair tied to a step id, listed in
 * ClsAssignLearningBatchToTrainer.assignmentPlan.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class AssignmentPlan
    {
        public long StepID { get; set; }
        public string BatchPlanKey { get; set; }
        public string BatchPlanValue { get; set; }
    }
}
