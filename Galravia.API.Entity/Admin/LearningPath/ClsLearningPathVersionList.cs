/*
 * One learning path version list row with topic, training, category and level names, IDs, version
 * number, step count, dates as strings, flags, active state, and who created and updated the
 * version and when.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathVersionList
    {
        public long ID { get; set; }
        public string TopicName { get; set; }
        public string TrainingName { get; set; }
        public string CategoryName { get; set; }
        public string LevelName { get; set; }
        public string LearningPathID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// An int here, while the version filter takes its bounds as strings.
        /// </summary>
        public int VersionNo { get; set; }
        public int NoOfSteps { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsCertificate { get; set; }
        public bool VisibleInCatelogue { get; set; }
        public int Active_Flag { get; set; }
        public string CreatedBy { get; set; }
        public string UpdatedBy { get; set; }
        public string VersionCreatedDate { get; set; }
        public string VersionUpdatedDate { get; set; }
    }
}
