/*
 * Records a clean-up activity in a domain: the object type, object and user ids as strings, a file
 * clean-up flag and a status.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainCleanUpActivity
    {
        public long DomainID { get; set; }
        public long ActivityID { get; set; }
        public string ObjectType { get; set; }
        public string ObjectIDs { get; set; }
        public string UserIDs { get; set; }
        public bool FileCleanUp { get; set; }
        public string Status { get; set; }
        public string DomainName { get; set; }
    }
}
