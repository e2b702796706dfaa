/*
 * Learning path card data: topic, level, names, descriptions, progress percentage, thumbnail,
 * rating figures, view count, expiry, recommendation and bookmark state.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class ClsLearningPathWithoutLogin
    {
        public long REF_LP_ID { get; set; }
        public string TopicName { get; set; }
        public string LevelName { get; set; }
        public string LearningPath_Name { get; set; }
        public string Description { get; set; }
        public string LPDescription { get; set; }
        public decimal percentage { get; set; }
        public string thumbnailURL { get; set; }
        public string objectType { get; set; }
        /// <summary>
        /// The rating, average and rater count are all ints, so the average carries no fraction.
        /// </summary>
        public int Rating { get; set; }
        public int avgRating { get; set; }
        public int usersRated { get; set; }
        public int viewCount { get; set; }
        public string ExpiryDate { get; set; }
        public bool isRecommended { get; set; }
        /// <summary>
        /// isBookmarked is a string, while isRecommended above is a bool.
        /// </summary>
        public string isBookmarked { get; set; }
        public string topicThumbnail { get; set; }
        public long Ref_Topic_ID { get; set; }
        public List<ClsRatingOptionWithoutLogin> RatingOption { get; set; }
    }
}
