/*
 * One forum post hit in a global search: title, text, hashtags, poster and photo, post time, reply
 * count, like and flag state, type and course link flag.
 */
using System;

namespace Galravia.API.Entity.Shared
{
    public class ClsPostObjects
    {
        public long Ref_Post_ID { get; set; }
        public string PostTitle { get; set; }
        public string Description { get; set; }
        public string Hashtags { get; set; }
        /// <summary>
        /// Posted_by is a string here, unlike the long Posted_by on ForumPostRequestModel.
        /// </summary>
        public string Posted_by { get; set; }
        public DateTime Posted_On { get; set; }
        public int TotalReply { get; set; }
        public bool IsLiked { get; set; }
        public bool IsFlagged { get; set; }
        public string UserPhoto { get; set; }
        public string PostType { get; set; }
        public bool IsCourseAffiliated { get; set; }
    }
}
