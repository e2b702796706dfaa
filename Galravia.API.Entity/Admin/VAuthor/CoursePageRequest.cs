/*
 * A page request for a course, language and section, with user, roles, an initial user and the
 * page itself.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageRequest
    {
        public Guid CourseCode { get; set; }
        public Guid Ref_Domain_Id { get; set; }
        public string LanguageCode { get; set; }
        public Guid PageCode { get; set; }
        public long SectionId { get; set; }
        /// <summary>
        /// Ref_Domain_Id is a Guid and Ref_Domain_ID a long; they differ only in case and are set
        /// separately.
        /// </summary>
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string RoleCodes { get; set; }
        public string InitUserCode { get; set; }
        public CoursePage objCoursePage { get; set; }
    }
}
