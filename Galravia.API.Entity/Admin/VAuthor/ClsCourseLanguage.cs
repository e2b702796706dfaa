/*
 * Links a course to language codes held in one string, with a default flag, domain and user.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsCourseLanguage
    {
        public Guid CourseCode { get; set; }
        public string LanguageCodes { get; set; }
        public bool IsDefault { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
    }
}
