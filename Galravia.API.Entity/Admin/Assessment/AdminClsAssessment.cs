/*
 * Holds one assessment's full set-up: its identity and linked ids, scoring, timing, attempts,
 * feedback, camera capture and visibility flags. It also holds child lists for questions,
 * competencies, equivalences, manager feedback, images, parameter and template mappings, question
 * configs and translations. Questions are ClsAssessmentQuestion items, competencies are
 * ClsAssessmentCompetency items, and equivalences are ClsAssessmentEquivalence items. Every list
 * is null until a caller assigns it and every bool starts false, so a newly built instance has all
 * options off. ClsAdminAssessment carries a similar set, but with int assessID and QuestionTime
 * where this class uses long.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class AdminClsAssessment
    {
        public long domainID { get; set; }
        public string name { get; set; }
        /// <summary>
        /// This id is a long, but ClsAdminAssessment holds the same id as int, so ids above
        /// int.MaxValue (2,147,483,647) do not fit there.
        /// </summary>
        public long assessID { get; set; }
        public long topicID { get; set; }
        public long categoryID { get; set; }
        public long trainingID { get; set; }
        public long templateID { get; set; }
        public long certificateID { get; set; }
        public long feedbackID { get; set; }
        public long authorID { get; set; }
        public string level { get; set; }
        public string imagePath { get; set; }
        public string imageName { get; set; }
        public string description { get; set; }
        public string scoreDisplayType { get; set; }
        public string scoreCalculationType { get; set; }
        public int passignScore { get; set; }
        public int duration { get; set; }
        /// <summary>
        /// This field is decimal, so fractional values such as 1.5 days are kept exactly.
        /// </summary>
        public decimal manDays { get; set; }
        /// <summary>
        /// Start and end are strings, and comparing them as text orders them correctly only if
        /// their format puts the largest unit first.
        /// </summary>
        public string startDateTime { get; set; }
        public string endDateTime { get; set; }
        public int noOfAttempt { get; set; }
        public string report { get; set; }
        public string passFeedback { get; set; }
        public string failFeedback { get; set; }
        public int noOfQuestions { get; set; }
        public string questionSelectionStrategy { get; set; }
        /// <summary>
        /// This field holds its ids in one string rather than in a list.
        /// </summary>
        public string userMasterDataIDs { get; set; }
        public string instructions { get; set; }
        public string displayResultType { get; set; }
        public string resultDateAndTime { get; set; }
        public string TimeBaseAssessment { get; set; }
        /// <summary>
        /// QuestionTime is a long here but an int on ClsAdminAssessment.
        /// </summary>
        public long QuestionTime { get; set; }
        public bool isPreview { get; set; }
        public bool isShowReport { get; set; }
        public bool isRepeatAllowed { get; set; }
        public bool isQuestionRandomize { get; set; }
        public bool isOptionsRandomize { get; set; }
        public bool isCertificate { get; set; }
        public bool isMandatory { get; set; }
        public bool isVisibleInCatalogue { get; set; }
        public bool isLinearMode { get; set; }
        public bool isCompetencyBasedQuestion { get; set; }
        public bool categoryGrouping { get; set; }
        public bool showCategory { get; set; }
        public bool showComplexity { get; set; }
        public bool showCategoryCutOff { get; set; }
        public bool lockAfterPassed { get; set; }
        public int coolingPeriod { get; set; }
        public bool skipQuestions { get; set; }
        public bool isResume { get; set; }
        public bool cameraEnable { get; set; }
        public bool captureContinuous { get; set; }
        public string captureType { get; set; }
        public int captureTiming { get; set; }
        public int resolutionValue { get; set; }
        public int imageCaptureInterval { get; set; }
        public int videoCaptureInterval { get; set; }
        public bool isFeedBackInPopUp { get; set; }
        public bool isFeedBackMandatory { get; set; }
        /// <summary>
        /// Both feedback members are single strings kept apart from the ManagerFeedBack list, and
        /// the class does not keep them in step.
        /// </summary>
        public string managerFeedBackIDs { get; set; }
        public string managerFeedBackPeriods { get; set; }
        public bool isMailSend { get; set; }
        public bool isVisible { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// This count does not exist on ClsAdminAssessment.
        /// </summary>
        public int assignedUserCount { get; set; }
        public bool isShowRank { get; set; }
        public List<ClsObjectParametersDataList> parametersMapping { get; set; }
        public List<ClsObjectTemplateList> templateMapping { get; set; }
        public List<ClsAssessmentQuestion> questions { get; set; }
        public List<ClsAssessmentCompetency> assessmentCompetency { get; set; }
        public List<ClsAssessmentEquivalence> equivalence { get; set; }
        public List<ClsManagerFeedBackOnAssessment> ManagerFeedBack { get; set; }
        public List<ClsLearningObjectImages> multiImages { get; set; }
        public List<ClsQuestionsConfig> questionsConfig { get; set; }
        public string questionBankName { get; set; }
        public List<Multilingual> multilingual { get; set; }
    }
}
