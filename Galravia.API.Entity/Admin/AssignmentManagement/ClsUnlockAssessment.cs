/*
 * Pairs a domain ID with several assessment assignment IDs packed into one string rather than a
 * list.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUnlockAssessment
    {
        public long DomainID { get; set; }
        public string AssessmentAssignIDs { get; set; }
    }
}
