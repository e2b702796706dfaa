/*
 * Holds a course's shared presentation settings: logo and audio paths, switches for the header
 * band, disclaimer, headset, orientation, menu, colour scheme and auto-advance, a resume option
 * id, statements with their audio, colours, and optional intro and explore screens.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseCommonSetting
    {
        public Guid CommonSettingCode { get; set; }
        public string CommonSettingName { get; set; }
        public string CourseLogoPath { get; set; }
        public string CourseAudioPath { get; set; }
        public bool HeaderBand { get; set; }
        /// <summary>
        /// Each Is...Required flag goes with statement, image or audio fields below. The flags and
        /// texts are set independently, so a text may be filled while its flag is false.
        /// </summary>
        public bool IsDisclaimerRequired { get; set; }
        public string ProvideClosingStatement { get; set; }
        public bool IsHeadsetRequired { get; set; }
        public bool Orientation { get; set; }
        public bool ShowMenu { get; set; }
        public bool IsColorSchemeRequired { get; set; }
        public bool AudioEndNext { get; set; }
        public bool PageAutoNext { get; set; }
        /// <summary>
        /// No link to CourseResumeOption is enforced, and that class's Option_Id is a long while
        /// this id is an int.
        /// </summary>
        public int CourseResumeOptionId { get; set; }
        public string HeadsetStatement { get; set; }
        public string DisclaimerStatement { get; set; }
        public string HeadsetTxtAudio { get; set; }
        public string DisclaimerAudio { get; set; }
        /// <summary>
        /// Statement audio is held both as a string and as a Guid code; the Guids default to
        /// Guid.Empty when not set.
        /// </summary>
        public Guid HeadsetTxtAudioCode { get; set; }
        public Guid DisclaimerAudioCode { get; set; }
        public string NavigationBgColor { get; set; }
        public string NavigationBtnColor { get; set; }
        public string CourseBackgroundColor { get; set; }
        public bool UseDefaultCourseLogo { get; set; }
        public bool IsIntroScreenRequired { get; set; }
        public string IntroScreenStatement { get; set; }
        public string IntroScreenImage { get; set; }
        public string IntroScreenAudio { get; set; }
        public bool IsExploreScreenRequired { get; set; }
        public string ExploreScreenStatement { get; set; }
        public string ExploreScreenImage { get; set; }
        public string ExploreScreenAudio { get; set; }
        public string LanguageCode { get; set; }
    }
}
