/*
 * One learning path list row; Active_Flag is an int here, while IsMandatory is a bool.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningPathList
    {
        public long ID { get; set; }
        /// <summary>
        /// Text, kept beside the numeric ID.
        /// </summary>
        public string LearningPathID { get; set; }
        public string Name { get; set; }
        public int NoOfSteps { get; set; }
        public bool IsMandatory { get; set; }
        public string ExpiryDate { get; set; }
        public int Active_Flag { get; set; }
        public string LearningPathType { get; set; }
    }
}
