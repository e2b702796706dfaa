/*
 * Describes a whole learning path: its IDs and links to category, training, topic, level, rating,
 * feedback, template, certificate and language, its text and image, display, launch, rating and
 * feedback options, and nested lists for steps, manager feedback, equivalences, competencies,
 * documents, retain-and-reset rules, language entries, parameter and template mappings, and
 * images. Every list is null until assigned and every ID defaults to 0, so a fresh object carries
 * no links.
 */
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Training;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathDetails
    {
        public long id { get; set; }
        public long categoryID { get; set; }
        public long trainingID { get; set; }
        public long topicID { get; set; }
        public long levelID { get; set; }
        public long ratingID { get; set; }
        public long feedbackID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string imagePath { get; set; }
        public string imageName { get; set; }
        public bool isCertificate { get; set; }
        /// <summary>
        /// expiryDate and dueDate are strings, so this class does no date parsing or ordering
        /// check.
        /// </summary>
        public string expiryDate { get; set; }
        /// <summary>
        /// A decimal, so fractional day counts keep their exact value.
        /// </summary>
        public decimal manDays { get; set; }
        public bool isFeedbackMandatory { get; set; }
        public bool feedbackAppearInPopUp { get; set; }
        public bool visibleInCatelogue { get; set; }
        public bool isDirectLaunch { get; set; }
        public string isAssign { get; set; }
        public bool IsRatingMandatory { get; set; }
        public bool RatingAppearInPopUp { get; set; }
        public string keywords { get; set; }
        public long domainID { get; set; }
        public string userCode { get; set; }
        public long templateID { get; set; }
        public long pageTemplateID { get; set; }
        public long contentTypeID { get; set; }
        public long certificateID { get; set; }
        public long languageID { get; set; }
        public string pathID { get; set; }
        public string dueDate { get; set; }
        public string displayType { get; set; }
        public string learningPathType { get; set; }
        /// <summary>
        /// Manager feedback IDs and periods come as two separate strings as well as the
        /// managerFeedBack list; nothing here keeps them in step.
        /// </summary>
        public string managerFeedBackIDs { get; set; }
        public string managerFeedBackPeriods { get; set; }
        public bool isAutoPlayOn { get; set; }
        public string allowVersion { get; set; }
        public bool displayVersion { get; set; }
        public string adminMessage { get; set; }
        public string isMailSend { get; set; }
        public string ExpertEmailIds { get; set; }
        public string ExpertType { get; set; }
        public List<ClsLearningPathStepDetails> stepDetails { get; set; }
        public List<ClsManagerFeedBack> managerFeedBack { get; set; }
        public List<ClsObjectEquivalence> equivalence { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so if never set it holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime activityTime { get; set; }
        public List<Competency> competency { get; set; }
        public List<ClsDocument> documents { get; set; }
        public List<RetainAndReset> retainAndReset { get; set; }
        public List<Multilingual> multilingual { get; set; }
        public List<ParametersMapping> parametersMapping { get; set; }
        public List<TemplateMapping> templateMapping { get; set; }
        public List<MultiImage> multiImages { get; set; }
    }
}
