/*
 * Forum report filters: audience, user field code and value, forum names, course name, involvement
 * space, posted and answered dates, hashtag or like text, and From/To bounds for replies, likes
 * and flags.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsForumReportFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string ForumNames { get; set; }
        public string CourseName { get; set; }
        public string InvolvementSpace { get; set; }
        public string PostedDate { get; set; }
        public string Hashtag_Like { get; set; }
        /// <summary>
        /// The reply, like and flag bounds are strings, so this class does not reject an empty or
        /// non-numeric bound.
        /// </summary>
        public string NumberRepliesFrom { get; set; }
        public string NumberRepliesTo { get; set; }
        public string NumberLikesFrom { get; set; }
        public string NumberLikesTo { get; set; }
        public string NumberFlagsFrom { get; set; }
        public string NumberFlagsTo { get; set; }
        public string AnsweredDate { get; set; }
    }
}
