/*
 * One rating option with ID, label, code, integer value and display order.
 */
namespace Galravia.API.Entity.Admin.Feedback
{
    public class AdminClsRatingOption
    {
        public long ID { get; set; }
        public string Option { get; set; }
        public string Code { get; set; }
        public int Value { get; set; }
        public int Sequence { get; set; }
    }
}
