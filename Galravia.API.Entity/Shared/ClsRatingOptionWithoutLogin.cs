/*
 * Plain property bag with no logic: two text fields, one long id and two ints, each null or zero
 * until set.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsRatingOptionWithoutLogin
    {
        public string Rating { get; set; }
        public long RatingOptionID { get; set; }
        public string RatingOption { get; set; }
        public int RatingOptionValue { get; set; }
        public int RatingOptionSequence { get; set; }
    }
}
