/*
 * Holds one rating option with its shape and icon code, its value, its display sequence and an
 * integer UserCount.
 */
namespace Galravia.API.Entity.Feedback
{
    public class ClsAvgRatingOption
    {
        public string Option { get; set; }
        public string OptionShape { get; set; }
        public string OptionIconCode { get; set; }
        public int OptionValue { get; set; }
        public int OptionSequence { get; set; }
        public int UserCount { get; set; }
    }
}
