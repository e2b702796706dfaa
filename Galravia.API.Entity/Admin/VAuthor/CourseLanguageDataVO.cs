/*
 * Course name and statement texts for one language code of a course in a domain;
 * CourseCommonSetting holds the same three statements.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLanguageDataVO
    {
        public Guid CourseCode { get; set; }
        public string CourseName { get; set; }
        public string HeadsetStatement { get; set; }
        public string ProvideClosingStatement { get; set; }
        public string DisclaimerStatement { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string LanguageCode { get; set; }
    }
}
