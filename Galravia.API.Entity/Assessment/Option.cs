/*
 * Carries a selected option's question and option ids, free other text, and WPM, accuracy and
 * time-taken values as 16-bit shorts.
 */
namespace Galravia.API.Entity.Assessment
{
    public class Option
    {
        public long questionId { get; set; }
        public long id { get; set; }
        public string otherValue { get; set; }
        public short WPM { get; set; }
        public short accuracy { get; set; }
        public short timeTaken { get; set; }
    }
}
