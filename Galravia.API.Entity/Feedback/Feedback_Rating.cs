namespace Galravia.API.Entity.Feedback
{
    public class Feedback_Rating
    {
        public string Ref_FQ_ID { get; set; }
        public string Ref_Rating_ID { get; set; }
        public string Ref_RatingOption_ID { get; set; }
        public string RatingShape { get; set; }
        public string RatingOption { get; set; }
        public string RatingIconCode { get; set; }
        public string RatingOptionSequence { get; set; }
    }
}
