/*
 * Holds one ranked person: current RankNo and LastRank, total points, name, picture, and a rating
 * with its ID. The change in rank is not computed here.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsRanker
    {
        public long Id { get; set; }
        public int RankNo { get; set; }
        public int LastRank { get; set; }
        public int Total_Point { get; set; }
        public string full_name { get; set; }
        public string profile_picture { get; set; }
        public long ratingId { get; set; }
        public int rating { get; set; }
    }
}
