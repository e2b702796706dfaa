/*
 * Pairs an integer average rating with a list of rating option entries.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Feedback
{
    public class ClsObjectAvgRating
    {
        public int AvgRating { get; set; }
        public List<ClsAvgRatingOption> RatingOption { get; set; }
    }
}
