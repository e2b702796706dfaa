/*
 * Holds one supplied value for a named data element, tied to a domain, a course and a user.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsUserMissingData
    {
        public long Ref_Domain_ID { get; set; }
        public string Ref_CourseID { get; set; }
        public string Ref_User_ID { get; set; }
        public string DataElement { get; set; }
        public string InputValue { get; set; }
    }
}
