/*
 * A language given by code, name and local name.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageOtherFormContent
    {
        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
        public string LocalLanguage { get; set; }
    }
}
