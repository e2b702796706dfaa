/*
 * Carries one domain, a training batch ID, user and manager status strings, a user code and a
 * Response string set alongside them.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsTrainingsAndUers
    {
        public long DomainID { get; set; }
        public string TrainingBatchID { get; set; }
        public string UserStatus { get; set; }
        public string ManagerStatus { get; set; }
        public string UserCode { get; set; }
        public string Response { get; set; }
    }
}
