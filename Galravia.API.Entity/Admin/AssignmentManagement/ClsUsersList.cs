/*
 * Basic profile of one user in the assignment lists: code, email, name parts, user type, joining
 * date as a string and an active flag that defaults to false.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsUsersList
    {
        public long Ref_User_ID { get; set; }
        public string UserCode { get; set; }
        public string UserEmail { get; set; }
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string UserType { get; set; }
        public string DateOfJoining { get; set; }
        public bool Active { get; set; }
    }
}
