/*
 * Carries a forum post's content and its forum, domain and author IDs, plus an attached file path
 * and image name.
 */
namespace Galravia.API.Entity.Forum
{
    public class ForumPostModel
    {
        public long Ref_Post_ID { get; set; }
        public string PostTitle { get; set; }
        public string Description { get; set; }
        public string Hashtags { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// objectType and objectValues mirror the same pair on ForumModel.
        /// </summary>
        public string objectType { get; set; }
        public string objectValues { get; set; }
        public long Ref_Domain_ID { get; set; }
        public long Created_By { get; set; }
        public string ImageName { get; set; }
        public long Ref_Forum_ID { get; set; }
    }
}
