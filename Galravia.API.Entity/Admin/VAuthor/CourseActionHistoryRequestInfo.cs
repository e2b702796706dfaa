/*
 * Identifies a course, domain and user for an action history lookup.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseActionHistoryRequestInfo
    {
        public Guid CourseCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
    }
}
