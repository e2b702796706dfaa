/*
 * Carries a domain, a course ID string, a flag and status values; IsActive here is a long, not a
 * bool.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class clsCourseStatus
    {
        public long Ref_DomainID { get; set; }
        public string Ref_CourseID { get; set; }
        public string Flag { get; set; }
        public long IsActive { get; set; }
        public string CourseStatus { get; set; }
        public string CourseDelete { get; set; }
    }
}
