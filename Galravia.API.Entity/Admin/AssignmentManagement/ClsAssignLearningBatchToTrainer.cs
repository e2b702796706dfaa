/*
 * Assigns a learning batch to a trainer, with batch number, object type and id, a date range,
 * audience and user IDs, a trainer code and step plans. The dates and IsActive are strings, so
 * their format is left to sender and receiver.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsAssignLearningBatchToTrainer
    {
        public long DomainID { get; set; }
        public long LearningAssignmentID { get; set; }
        public long LearningTrainerID { get; set; }
        public string AssignmentName { get; set; }
        public int BatchNo { get; set; }
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public string AssignmentStartDate { get; set; }
        public string AssignmentEndDate { get; set; }
        public string AudienceMasterIDs { get; set; }
        public string UserIDs { get; set; }
        public string TrainerCode { get; set; }
        public string IsActive { get; set; }
        public List<AssignmentPlan> assignmentPlan { get; set; }
    }
}
