namespace Galravia.API.Entity.Feedback
{
    public class ClsAvgRatingOption
    {
        public string Option { get; set; }
        public string OptionShape { get; set; }
        public string OptionIconCode { get; set; }
        public string OptionValue { get; set; }
        public string OptionSequence { get; set; }
        public string UserCount { get; set; }
    }
}
