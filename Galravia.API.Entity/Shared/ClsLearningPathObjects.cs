/*
 * One learning path hit in a global search: assignment, numeric and string IDs, name, expiry,
 * display text, step info and count, and catalogue and enroll flags.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsLearningPathObjects
    {
        public long AssignmentID { get; set; }
        public long REF_LP_ID { get; set; }
        public string LearningPathID { get; set; }
        public string LearningPath_Name { get; set; }
        public string ExpiryDate { get; set; }
        public string ThumbnailURL { get; set; }
        public string Description { get; set; }
        public string StepInfo { get; set; }
        public bool IsCatalogue { get; set; }
        public bool IsEnroll { get; set; }
        public int NoOfSteps { get; set; }
    }
}
