/*
 * Names a domain and one string of assignment IDs to act on together.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsUnlockCourse
    {
        public long DomainID { get; set; }
        public string AssignmentIDs { get; set; }
    }
}
