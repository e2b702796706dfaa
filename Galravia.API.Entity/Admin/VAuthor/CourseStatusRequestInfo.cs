/*
 * Names a course, a status and an event by identifier strings, with the user and domain.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseStatusRequestInfo
    {
        public Guid CourseCode { get; set; }
        public string Status_Identifier { get; set; }
        public string Event_Identifier { get; set; }
        public string UserCode { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
