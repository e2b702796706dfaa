/*
 * Carries every filter for a learning path version search; each criterion, even the yes/no ones
 * and the version number bounds, is a string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathVersionFilter
    {
        public long DomainID { get; set; }
        public string LearningPathIDs { get; set; }
        public string Level { get; set; }
        public string TopicIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string IsFeedback { get; set; }
        public string IsManagerFeedback { get; set; }
        public string IsMandatory { get; set; }
        public string IsRating { get; set; }
        /// <summary>
        /// VersionNoForm and VersionNoTo are not compared or parsed here, so a lower bound above
        /// the upper one passes through unchanged.
        /// </summary>
        public string VersionNoForm { get; set; }
        public string VersionNoTo { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public string CatalougeAvailable { get; set; }
        public string CertificateAvailable { get; set; }
        public string LearningPathStatus { get; set; }
    }
}
