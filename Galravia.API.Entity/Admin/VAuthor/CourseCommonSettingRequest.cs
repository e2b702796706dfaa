/*
 * Wraps one CourseCommonSetting with the course language code, domain and user.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseCommonSettingRequest
    {
        public string CourseLanguageCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public CourseCommonSetting objCourseCommonSetting { get; set; }
    }
}
