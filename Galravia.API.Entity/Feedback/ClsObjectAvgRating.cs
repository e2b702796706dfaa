namespace Galravia.API.Entity.Feedback
{
    public class ClsObjectAvgRating
    {
        public string AvgRating { get; set; }
        public string RatingOption { get; set; }
    }
}
