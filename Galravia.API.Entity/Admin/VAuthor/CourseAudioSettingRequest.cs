/*
 * Identifies an audio setting by course, language and setting code.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseAudioSettingRequest
    {
        public string LanguageCode { get; set; }
        public Guid CourseCode { get; set; }
        public Guid AudioSettingCode { get; set; }
    }
}
