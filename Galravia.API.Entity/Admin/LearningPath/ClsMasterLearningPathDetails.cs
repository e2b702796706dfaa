/*
 * Describes one learning path in full: long keys for category, training, topic, level, rating,
 * feedback, template, language and more, display and feedback flags, and nested lists. stepDetails
 * carries the steps as ClsMasterLearningPathStepDetails objects, each with its own competency,
 * equivalence, documents, managerFeedBack and multilingual lists beside the path-level ones. Every
 * list starts null, so code reading a list that was never assigned must check for null.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsMasterLearningPathDetails
    {
        public long id { get; set; }
        public long categoryID { get; set; }
        public long trainingID { get; set; }
        public long topicID { get; set; }
        public long levelID { get; set; }
        public long ratingID { get; set; }
        public long feedbackID { get; set; }
        public long templateID { get; set; }
        public long languageID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string imagePath { get; set; }
        public string imageName { get; set; }
        public bool isCertificate { get; set; }
        /// <summary>
        /// expiryDate and dueDate are strings, not DateTime, so any date comparison needs a parse
        /// and the text format is not checked here.
        /// </summary>
        public string expiryDate { get; set; }
        public string displayType { get; set; }
        /// <summary>
        /// manDays is decimal, so a fractional value such as 1.5 keeps its exact value.
        /// </summary>
        public decimal manDays { get; set; }
        public bool isFeedbackMandatory { get; set; }
        public bool feedbackAppearInPopUp { get; set; }
        public bool visibleInCatelogue { get; set; }
        public bool isAutoPlayOn { get; set; }
        public bool isDirectLaunch { get; set; }
        /// <summary>
        /// isAssign is a string, unlike the bool flags around it, so it can hold more than two
        /// values.
        /// </summary>
        public string isAssign { get; set; }
        public bool IsRatingMandatory { get; set; }
        public bool RatingAppearInPopUp { get; set; }
        public string keywords { get; set; }
        public string userCode { get; set; }
        public long domainID { get; set; }
        public string learningPathType { get; set; }
        /// <summary>
        /// managerFeedBackIDs and managerFeedBackPeriods are plain strings beside the
        /// managerFeedBack list; nothing here keeps the two forms in step.
        /// </summary>
        public string managerFeedBackIDs { get; set; }
        public string managerFeedBackPeriods { get; set; }
        public long pageTemplateID { get; set; }
        public long contentTypeID { get; set; }
        public long certificateID { get; set; }
        /// <summary>
        /// pathID is a string, while id is the long key.
        /// </summary>
        public string pathID { get; set; }
        public string dueDate { get; set; }
        public bool displayVersion { get; set; }
        public bool isActiveVersion { get; set; }
        public bool IsAskToExpert { get; set; }
        public string ExpertType { get; set; }
        public string ExpertEmailIds { get; set; }
        public List<ClsLearningPathCompetency> competency { get; set; }
        public List<ClsLearningPathEquivalence> equivalence { get; set; }
        public List<ClsLearningPathDocuments> documents { get; set; }
        public List<ClsManagerFeedBack> managerFeedBack { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
        public ClsLearningPathAssignStatus assignStatus { get; set; }
        public List<ClsObjectParametersDataList> parametersMapping { get; set; }
        public List<ClsObjectTemplateList> templateMapping { get; set; }
        public List<ClsMasterLearningPathStepDetails> stepDetails { get; set; }
        public List<ClsLearningObjectImages> multiImages { get; set; }
    }
}
