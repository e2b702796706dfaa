/*
 * Holds the full editable definition of a course in a domain. This covers classification ids,
 * content location and launch size, visibility and delivery flags, rating and feedback settings,
 * assessments, points and badges, and lists of linked competencies, equivalences, parameters,
 * templates, questions, files and manager feedback. Some yes-or-no settings are ints (isScorm,
 * isRating, isFeedback, courseMandatory) while others are bools, so the int ones accept any
 * integer rather than just two states. Dates are plain strings, and this class does not fix their
 * format.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourse
    {
        public string courseName { get; set; }
        public string courseID { get; set; }
        public long domainID { get; set; }
        /// <summary>
        /// A numeric internal id, kept apart from the string courseID above.
        /// </summary>
        public long ref_CourseID { get; set; }
        public long courseTypeID { get; set; }
        public long categoryID { get; set; }
        public long trainingID { get; set; }
        public long topicID { get; set; }
        public long ref_FF_ID { get; set; }
        public long ratingId { get; set; }
        public long courseLevelID { get; set; }
        public long languageID { get; set; }
        public long microlearningCourseID { get; set; }
        public long ref_Author_ID { get; set; }
        public long providerID { get; set; }
        public long certificateID { get; set; }
        public long contentTypeID { get; set; }
        public string externalID { get; set; }
        public string coursePath { get; set; }
        public string courseStartFile { get; set; }
        public string courseDescription { get; set; }
        public string shortDescription { get; set; }
        public string bigImage { get; set; }
        public string thumbImage { get; set; }
        public string demoVideo { get; set; }
        public string toolName { get; set; }
        public string singleCourseFilePath { get; set; }
        public int courseWidth { get; set; }
        public int courseHeight { get; set; }
        public string courseKeyword { get; set; }
        public bool courseActive { get; set; }
        public string courseStartDate { get; set; }
        public string courseEndDate { get; set; }
        public int isScorm { get; set; }
        public long scormItemID { get; set; }
        public string userCourseExpiryDate { get; set; }
        public string userCourseDueDate { get; set; }
        /// <summary>
        /// A float, while manDays below is a decimal, so the two round differently.
        /// </summary>
        public float courseTime { get; set; }
        public long forumToUser { get; set; }
        public bool isActive { get; set; }
        public bool isVisible { get; set; }
        public bool isCatalogue { get; set; }
        public bool isMobile { get; set; }
        public bool isOffline { get; set; }
        public bool isCertificate { get; set; }
        /// <summary>
        /// An int here but a bool in the detail list class, so copying between them needs a
        /// conversion.
        /// </summary>
        public int courseMandatory { get; set; }
        public int workPlace { get; set; }
        public int courseOrientation { get; set; }
        public decimal manDays { get; set; }
        public int isRating { get; set; }
        public bool isRatingMandatory { get; set; }
        public bool ratingAppearInPopUp { get; set; }
        public int isFeedback { get; set; }
        public bool isFeedBackInPopUp { get; set; }
        public bool isFeedBackMandatory { get; set; }
        /// <summary>
        /// Manager feedback ids and periods are plain strings here, while the structured form is
        /// the ManagerFeedBack list at the end; nothing keeps the two in step.
        /// </summary>
        public string managerFeedBackIDs { get; set; }
        public string managerFeedBackPeriods { get; set; }
        public bool isPackageUpdate { get; set; }
        public bool isModifyReset { get; set; }
        /// <summary>
        /// Pre, mid and post assessments are referenced by id, and each reads 0 when unset.
        /// </summary>
        public long preAssessmentID { get; set; }
        public long midAssessmentID { get; set; }
        public long postAssessmentID { get; set; }
        public int CompletionPoint { get; set; }
        public bool PointSendByCourse { get; set; }
        public bool BadgeSendByCourse { get; set; }
        public bool ShowLeaderboard { get; set; }
        public bool IsFeatured { get; set; }
        public bool isLaunchInNewWindow { get; set; }
        public bool isSuggestionRequired { get; set; }
        public bool LockAfterCompleted { get; set; }
        public int MandatoryAttempts { get; set; }
        /// <summary>
        /// Several expert email ids share this one string.
        /// </summary>
        public string ExpertEmailIds { get; set; }
        public int assignedUserCount { get; set; }
        public bool isParentCourse { get; set; }
        public bool IsAskToExpert { get; set; }
        /// <summary>
        /// Each list from here down is null until assigned, so code that walks them must check for
        /// null first.
        /// </summary>
        public List<ClsObjectCompetency> ModuleCompetency { get; set; }
        public List<ClsObjectEquivalence> equivalence { get; set; }
        public List<ClsObjectParametersDataList> parametersMapping { get; set; }
        public List<ClsObjectTemplateList> templateMapping { get; set; }
        public List<ClsCourseQuestionMapping> questionMapping { get; set; }
        public List<ClsObjectFileList> fileMapping { get; set; }
        public List<ClsManagerFeedBack> ManagerFeedBack { get; set; }
    }
}
