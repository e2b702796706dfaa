/*
 * One e-learning course hit in a global search result. It holds the course's numeric and string
 * IDs, topic, level, type, provider, author and display details.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsElearnObjects
    {
        public long AssignmentID { get; set; }
        public int AssignmentVersionNo { get; set; }
        public long Ref_Course_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string Topic_Name { get; set; }
        public string CourseLevel { get; set; }
        public string Course_Type { get; set; }
        public string Course_ID { get; set; }
        public string Course_Name { get; set; }
        public string providerName { get; set; }
        public string authorName { get; set; }
        public string ThumbnailURL { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// IsCatalogue and IsEnroll use the same names on the assessment and learning path search
        /// objects.
        /// </summary>
        public bool IsCatalogue { get; set; }
        public bool IsEnroll { get; set; }
    }
}
