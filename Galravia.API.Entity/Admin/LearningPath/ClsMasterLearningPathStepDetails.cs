/*
 * Describes one step of a learning path: its number, the object or training session it points to,
 * lock and skip rules, visibility timing, status images and nested lists. A step object sits in
 * ClsMasterLearningPathDetails.stepDetails and repeats several list types that the path level also
 * carries.
 */
using Galravia.API.Entity.Admin.Shared;
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsMasterLearningPathStepDetails
    {
        /// <summary>
        /// stepNo is an int and step a string; they are 0 and null when left unset.
        /// </summary>
        public int stepNo { get; set; }
        public string step { get; set; }
        public string condition { get; set; }
        public long topicID { get; set; }
        public long objectID { get; set; }
        public long trainigSessionID { get; set; }
        public string stepObjectCode { get; set; }
        public string stepObjectVersionCode { get; set; }
        public string stepWorkflowVersionCode { get; set; }
        public bool isLinear { get; set; }
        public bool isTemporaryLock { get; set; }
        public bool aboveAllCompleted { get; set; }
        public bool skip_If_Expire { get; set; }
        public bool skip_If_Locked { get; set; }
        public bool addSkipStepPercentage { get; set; }
        /// <summary>
        /// stepVisibleDate is nullable, so null stands for no date given, while
        /// stepVisibleAfterDays is 0 when unset; both sit beside stepVisibleCondition as separate
        /// values.
        /// </summary>
        public DateTime? stepVisibleDate { get; set; }
        public int stepVisibleAfterDays { get; set; }
        public string stepVisibleCondition { get; set; }
        public string stepNotStartedImage { get; set; }
        public string stepInProgressImage { get; set; }
        public string stepCompletedImage { get; set; }
        public long ref_Step_Id { get; set; }
        public bool isActive { get; set; }
        public bool isMandatory { get; set; }
        public bool trainerStatusConsider { get; set; }
        public string visibleTo { get; set; }
        public string actionBy { get; set; }
        public List<ClsManagerFeedBack> managerFeedBack { get; set; }
        public List<ClsLearningPathEquivalence> equivalence { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
        public List<ClsLearningPathCompetency> competency { get; set; }
        public List<ClsLearningPathDocuments> documents { get; set; }
        public List<ClsLearningPathAssessment> assessment { get; set; }
        /// <summary>
        /// isAssessment, isQuiz and isChapter are separate bools, so nothing here stops more than
        /// one from being true at once.
        /// </summary>
        public bool isAssessment { get; set; }
        public bool isQuiz { get; set; }
        public bool isChapter { get; set; }
        public string assessCategory { get; set; }
        public bool isPrint { get; set; }
    }
}
