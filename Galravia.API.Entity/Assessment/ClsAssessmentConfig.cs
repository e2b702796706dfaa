/*
 * Holds the delivery settings for an assessment: timing and paging, navigation rules, shuffling,
 * result and report display, feedback text, camera capture, marking type with an optional
 * deduction, and lists of categories, complexities and attempt history. Every list starts null,
 * since no property has an initializer.
 */
using Galravia.API.Entity.Admin.Master;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentConfig
    {
        /// <summary>
        /// duration and pageSize are ints here, while ClsAssessment keeps its duration as a string;
        /// passingScore below is a string while totalScore is an int.
        /// </summary>
        public int duration { get; set; }
        public int pageSize { get; set; }
        public string passingScore { get; set; }
        public int totalScore { get; set; }
        public bool allowBack { get; set; }
        public bool allowReview { get; set; }
        public bool autoMove { get; set; }
        public bool requiredAll { get; set; }
        public bool shuffleQuestions { get; set; }
        public bool shuffleOptions { get; set; }
        public bool showClock { get; set; }
        public bool showPager { get; set; }
        public bool assessmentActive { get; set; }
        public string template { get; set; }
        public bool isShowReport { get; set; }
        public string displayShowReport { get; set; }
        public string scoreDisplayType { get; set; }
        public string scoreCalculationType { get; set; }
        public string assessmentPassFeedBack { get; set; }
        public string assessmentFailFeedBack { get; set; }
        public string assessmenttype { get; set; }
        public string displayResultType { get; set; }
        public string resultDateAndTime { get; set; }
        public long assessmentQuestiontime { get; set; }
        public string TimeBaseAssessment { get; set; }
        public bool IsResume { get; set; }
        public bool LinearMode { get; set; }
        public bool skipQuestions { get; set; }
        public bool categoryGrouping { get; set; }
        public bool showCategory { get; set; }
        public bool showComplexity { get; set; }
        public bool showCategoryCutOff { get; set; }
        /// <summary>
        /// The camera group pairs cameraEnable and captureContinuous flags with a captureType
        /// string and integer timing, interval and resolution values; this class fixes no units for
        /// them.
        /// </summary>
        public bool cameraEnable { get; set; }
        public bool captureContinuous { get; set; }
        public string captureType { get; set; }
        public int captureTiming { get; set; }
        public int imageCaptureInterval { get; set; }
        public int videoCaptureInterval { get; set; }
        public int resolutionValue { get; set; }
        public bool showRank { get; set; }
        public bool isMailSend { get; set; }
        public string instruction { get; set; }
        public string MarkingType { get; set; }
        /// <summary>
        /// Nullable decimal, so an unset deduction stays distinct from a zero one.
        /// </summary>
        public decimal? Deduction { get; set; }
        /// <summary>
        /// Uses ClsCategoryAndComplexity, which holds both kinds in one list told apart by its
        /// categoryOrComplexity string, while category and complexity keep separate ClsCategory and
        /// Complexity lists.
        /// </summary>
        public List<ClsCategoryAndComplexity> categories { get; set; }
        public List<ClsAssessmentAttemptHistory> attemptHistory { get; set; }
        public List<ClsCategory> category { get; set; }
        public List<Complexity> complexity { get; set; }
        public int selection { get; set; }
        public string condition { get; set; }
        public string leftCondition { get; set; }
    }
}
