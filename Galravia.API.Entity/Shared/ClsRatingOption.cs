/*
 * One rating option for an object: shape, label, icon code, value and sequence, the rating and
 * option IDs, the object type and a user option ID.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsRatingOption
    {
        /// <summary>
        /// Rating is a string here, unlike the int Rating on ClsModuleRating.
        /// </summary>
        public string Rating { get; set; }
        public string RatingShape { get; set; }
        public long RatingOptionID { get; set; }
        public string RatingOption { get; set; }
        public string RatingIconCode { get; set; }
        public int RatingOptionValue { get; set; }
        public int RatingOptionSequence { get; set; }
        public long RatingID { get; set; }
        public string ObjectType { get; set; }
        public long UserOptionID { get; set; }
    }
}
