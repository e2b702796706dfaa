/*
 * Has the same rating option fields as FeedbackRating but lacks RatingOptionValue, so it carries
 * no numeric score for the option.
 */
namespace Galravia.API.Entity.Feedback
{
    public class Feedback_Rating
    {
        public long Ref_FQ_ID { get; set; }
        public long Ref_Rating_ID { get; set; }
        public long Ref_RatingOption_ID { get; set; }
        public string RatingShape { get; set; }
        public string RatingOption { get; set; }
        public string RatingIconCode { get; set; }
        public int RatingOptionSequence { get; set; }
    }
}
