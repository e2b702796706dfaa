/*
 * One survey assigned to a user, keyed by user and assignment IDs, with assignment, due, expiry
 * and last-attempt dates held as strings.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUserAssignedSurvey
    {
        public long Ref_User_ID { get; set; }
        public long Ref_Assignment_ID { get; set; }
        public string SurveyName { get; set; }
        public string AssignmentDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string LastAttemptDate { get; set; }
    }
}
