/*
 * Audio settings for one course language, identified by a Guid: engine, provider, voice name,
 * gender, sample rate, text and media types, pitch and a setting name. Every field except the code
 * and the long pitch is a string.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseAudioSettingInfo
    {
        public Guid AudioSettingCode { get; set; }
        public string CourseLanguageCode { get; set; }
        public string Engine { get; set; }
        public string LanguageCode { get; set; }
        public string MediaType { get; set; }
        public string Provider { get; set; }
        public string SampleRate { get; set; }
        public string TextType { get; set; }
        public string VoiceName { get; set; }
        public string Gender { get; set; }
        public long Pitch { get; set; }
        public string SettingName { get; set; }
    }
}
