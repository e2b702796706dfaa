/*
 * Holds one learning path entry with both a numeric REF_LP_ID and a text LearningPathID. The
 * price, AddToCart, isLiked and isBookmarked values are strings, so they compare as text.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsLearningPath
    {
        public long REF_LP_ID { get; set; }
        public int AssignmentOrder { get; set; }
        public string LearningPathID { get; set; }
        public string LearningPath_Name { get; set; }
        public string Description { get; set; }
        public string thumbnailURL { get; set; }
        public decimal percentage { get; set; }
        public string price { get; set; }
        public string AddToCart { get; set; }
        public string isLiked { get; set; }
        public string isBookmarked { get; set; }
    }
}
