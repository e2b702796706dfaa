/*
 * Describes one course entry: a numeric id and topicId, a text Course_ID, an ordering number,
 * display texts, and the provider and author names.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class CourseInfo
    {
        public long id { get; set; }
        public long topicId { get; set; }
        public int AssignmentOrder { get; set; }
        public string type { get; set; }
        public string Course_ID { get; set; }
        public string name { get; set; }
        public string thumbnailURL { get; set; }
        public string Course_Time { get; set; }
        public string courseLevel { get; set; }
        public string providerName { get; set; }
        public string authorName { get; set; }
        public string longDescription { get; set; }
        public string courseStatus { get; set; }
        /// <summary>
        /// The price, cart, like and bookmark values are strings, so any comparison on them is a
        /// text comparison.
        /// </summary>
        public string price { get; set; }
        public string AddToCart { get; set; }
        public string isLiked { get; set; }
        public string isBookmarked { get; set; }
    }
}
