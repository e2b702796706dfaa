/*
 * Action request for a trainer on a learning assignment in a domain, with the user IDs and step
 * IDs each packed into one string.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsManageLearningAssignmentTrainer
    {
        public long DomainID { get; set; }
        public long LearningAssignmentID { get; set; }
        public long LearningTrainerID { get; set; }
        public string UserIDs { get; set; }
        public string StepIDs { get; set; }
        public string Action { get; set; }
    }
}
