/*
 * Gathers one assessment into a single object: ids and assignment links, schedule and status text,
 * delivery rules such as randomizing, resuming, repeating and locking, category and complexity
 * display, learner result fields, and nested topics, questions and config entries. Many
 * numeric-looking values, such as price, duration, passingPercentage and percentage, are kept as
 * strings.
 */
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessment
    {
        /// <summary>
        /// Some ids appear twice under different names, id beside assessID and Topic_ID beside
        /// topicID; each is its own property and nothing here copies one into the other.
        /// </summary>
        public long id { get; set; }
        public long Topic_ID { get; set; }
        public long AssignmentID { get; set; }
        public int AssignmentOrder { get; set; }
        public int AssignmentVersionNo { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string sequence { get; set; }
        public string status { get; set; }
        public string duration { get; set; }
        public string certificate { get; set; }
        public string thumbnailURL { get; set; }
        public string scoreDisplayType { get; set; }
        public bool isMandatory { get; set; }
        public string availability { get; set; }
        /// <summary>
        /// Strings rather than bools, so they hold whatever text is assigned to them.
        /// </summary>
        public string isLiked { get; set; }
        public string isBookmarked { get; set; }
        public long feedbackID { get; set; }
        public string type { get; set; }
        public string price { get; set; }
        public string passingPercentage { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        /// <summary>
        /// An int kept beside noOfAttempt and assessementAttempts; this class does not relate the
        /// three.
        /// </summary>
        public int lockOnAttempts { get; set; }
        public string displayResultType { get; set; }
        public string ResultDateAndtime { get; set; }
        public string TimeBaseAssessment { get; set; }
        public long AssessmentQuestiontime { get; set; }
        public string Instructions { get; set; }
        public bool IsFeedbackMandatory { get; set; }
        public bool IsFeedBackInPopUp { get; set; }
        public bool IsResume { get; set; }
        public bool IsRepeatAllowed { get; set; }
        public bool IsQuesRandomize { get; set; }
        public bool IsRandomizeOptions { get; set; }
        public bool LockAfterPassed { get; set; }
        public bool SkipQuestions { get; set; }
        /// <summary>
        /// C# is case-sensitive, so IsPreview and isPreview, IsRepeatAllowed and isRepeatAllowed,
        /// and IsCompetencyBasedQuestion and isCompetencyBasedQuestion are separate pairs; setting
        /// one leaves its partner unchanged.
        /// </summary>
        public bool IsPreview { get; set; }
        public bool IsCategorize { get; set; }
        public bool CategoryGrouping { get; set; }
        public bool ShowCategory { get; set; }
        public bool ShowComplexity { get; set; }
        public bool ShowCategoryCutOff { get; set; }
        public bool IsCompetencyBasedQuestion { get; set; }
        public List<ClsTopicList> topics { get; set; }
        public long LPAssignmentID { get; set; }
        public string AddToCart { get; set; }
        /// <summary>
        /// An int, while percentage and passingPercentage are strings, so comparing them takes a
        /// parse of the string side first.
        /// </summary>
        public int score { get; set; }
        public string feedBack { get; set; }
        public string reviewStatus { get; set; }
        public string percentage { get; set; }
        public string IsEnrolled { get; set; }
        public string certificateURL { get; set; }
        public string totalDuration { get; set; }
        public string dueDateTime { get; set; }
        public string Date { get; set; }
        public int assessementAttempts { get; set; }
        public string expiry_Comment { get; set; }
        public long assessID { get; set; }
        public long topicID { get; set; }
        public string condition { get; set; }
        public string imagePath { get; set; }
        public string imageName { get; set; }
        public int noOfQuestions { get; set; }
        public int passignScore { get; set; }
        public int noOfAttempt { get; set; }
        public bool isPreview { get; set; }
        public bool isShowReport { get; set; }
        public bool isRepeatAllowed { get; set; }
        public string passFeedback { get; set; }
        public string failFeedback { get; set; }
        public string questionBankName { get; set; }
        public bool isCertificate { get; set; }
        public bool isCompetencyBasedQuestion { get; set; }
        public string report { get; set; }
        /// <summary>
        /// Like topics, these lists have no initializer and stay null until assigned.
        /// </summary>
        public List<Question> questions { get; set; }
        public List<ClsAssessmentConfig> assessmentConfig { get; set; }
    }
}
