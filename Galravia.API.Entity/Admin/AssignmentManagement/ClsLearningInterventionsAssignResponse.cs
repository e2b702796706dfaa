/*
 * Per-user result of an assignment: a user code and a response string.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLearningInterventionsAssignResponse
    {
        public string UserCode { get; set; }
        public string Response { get; set; }
    }
}
