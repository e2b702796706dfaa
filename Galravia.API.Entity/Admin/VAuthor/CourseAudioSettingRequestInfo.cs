/*
 * Wraps one CourseAudioSettingInfo with the domain, the user and the course language code it
 * targets.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseAudioSettingRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public string CourseLanguageCode { get; set; }
        public CourseAudioSettingInfo objCourseAudioSettingInfo { get; set; }
    }
}
