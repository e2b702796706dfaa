namespace Galravia.API.Entity.Feedback
{
    public class ClsUserPendingRating
    {
        public string ratingID { get; set; }
        public string moduleID { get; set; }
        public string moduleName { get; set; }
        public string moduleType { get; set; }
        public string isMandatory { get; set; }
        public string RatingOption { get; set; }
    }
}
